namespace Exporting
{
    internal class ExportMode
    {
    }
}
