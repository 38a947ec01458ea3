using System;

namespace tJMCILB6fO28rExFroU
{
    /// <summary>
    /// Carries the item that was added, moved or changed to the listeners.
    /// </summary>
    internal class ItemChangeArgs : EventArgs
    {
        public object Item;

        public ItemChangeArgs(object item)
        {
            Item = item;
        }
    }
}
