namespace External
{
    /// <summary>
    /// Tells listeners in the editor that an item was updated from outside.
    /// </summary>
    internal static class Dispatcher
    {
        public delegate void ItemEventHandler(ItemEventArgs args);

        public static event ItemEventHandler ItemUpdated;
    }
}
