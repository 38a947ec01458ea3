using System;
using App.Tree;

namespace ItemChanges
{
    /// <summary>
    /// Carries the item that was added, moved or changed to the listeners, and what happened to it.
    /// </summary>
    internal partial class ItemChangeArgs : EventArgs
    {
        public object Item;

        public ItemKind.ItemKind2 Kind;

        public ItemChangeArgs(object item)
        {
            Item = item;
        }
    }
}
