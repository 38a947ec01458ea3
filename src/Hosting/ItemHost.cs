namespace Hosting
{
    internal class ItemHost
    {
    }
}
