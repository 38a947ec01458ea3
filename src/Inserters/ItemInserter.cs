namespace Inserters
{
    internal class ItemInserter
    {
    }
}
