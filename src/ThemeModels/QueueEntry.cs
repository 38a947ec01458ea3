using System.Windows;

namespace ThemeModels
{
    /// <summary>
    /// One output area: its column and row counts and its rectangle on the screen.
    /// </summary>
    internal class QueueEntry
    {
        public int unU3xKsT4;
        public int VgDJpN1NL;
        public Rect R28d98nsP;
    }
}
