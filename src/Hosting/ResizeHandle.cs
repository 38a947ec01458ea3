namespace Hosting
{
    /// <summary>
    /// Raised by the sequencer when an item is added, moved or changed.
    /// </summary>
    internal delegate void ResizeHandle(object sender, ItemChanges.ItemChangeArgs e);
}
