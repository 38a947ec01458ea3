namespace TaskScheduling
{
    internal class ImageItem
    {
    }
}
