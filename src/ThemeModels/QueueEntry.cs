namespace ThemeModels
{
    internal class QueueEntry
    {
    }
}
