using System.Windows;
using System.Windows.Controls;

namespace App.Board
{
    /// <summary>
    /// One layer of the board's element tree: a canvas whose children are the visuals of the
    /// elements under it, with the element it stands for (Item), that element's own visual, an
    /// optional overlay panel, and whether it is shown or linked.
    /// </summary>
    internal class ItemDescriptor : Canvas
    {
        public object Item;
        public UIElement Visual;
        public Panel Overlay;
        public bool IsShown;
        public bool IsLinked;
    }
}
