/*
 * Holds one item's placement for grouped display: the item, its context, its element and
 * container, and its row and column.
 */
namespace Rendering.Context
{
    using System.Windows;
    using Bootstrap;

    internal class GroupItem
    {
        public object Context;

        public object Item;

        public UIElement Element;

        public UIElement Container;

        public int Row;

        public int Column;

        /// <summary>
        /// The constructor leaves this at 0, so callers must set it themselves.
        /// </summary>
        public int Depth;

        public GroupItem(object context, object item, UIElement element, UIElement container, int row, int column)
        {
            AppBootstrapper.Initialize();
            Context = context;
            Item = item;
            Element = element;
            Container = container;
            Row = row;
            Column = column;
        }
    }
}
