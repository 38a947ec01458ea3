using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Hosting
{
    /// <summary>
    /// The sequencer's lane canvas beside the row tree. Each segment and block row has a bar here,
    /// and each clip row brings its own; the sequencer moves them to the height of their row.
    /// </summary>
    internal class ItemHost : Canvas
    {
        private Brush barBrush;

        public ItemHost(Size size, Brush bar)
        {
            Width = size.Width;
            Height = size.Height;
            ClipToBounds = true;
            barBrush = bar;
        }

        /// <summary>
        /// Makes the bar for an item's row and shows it. A bar of a nested row (with a parent) is
        /// indented by 8, like the row itself.
        /// </summary>
        public UIElement CreateNode(object item, object parent)
        {
            Border bar = new Border();
            bar.Height = 18;
            bar.Width = parent == null ? Width : Width - 8;
            bar.Background = barBrush;
            bar.Opacity = parent == null ? 0.8 : 0.5;
            bar.Tag = item;
            Canvas.SetLeft(bar, parent == null ? 0 : 8);
            Pcjr8BndI(bar);
            return bar;
        }

        /// <summary>
        /// Takes a bar off the lanes.
        /// </summary>
        public void CBp7BW81m(UIElement element)
        {
            if (Children.Contains(element))
                Children.Remove(element);
        }

        /// <summary>
        /// Puts a bar (back) on the lanes; one already there stays as it is.
        /// </summary>
        public void Pcjr8BndI(UIElement element)
        {
            if (element != null && !Children.Contains(element))
                Children.Add(element);
        }
    }
}
