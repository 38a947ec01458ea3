namespace UdWWXLOgObLt9bkXGTX
{
    internal class ErrorCatalog
    {
    }
}
