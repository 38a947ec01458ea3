namespace MediaViewer
{
    internal partial class BoxItem
    {
    }
}
