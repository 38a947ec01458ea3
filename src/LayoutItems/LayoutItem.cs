using System.Windows;
using Playback;

namespace LayoutItems
{
    /// <summary>
    /// A layout file placed by a label or a column: its grid, its items and the animation that
    /// shows it.
    /// </summary>
    internal partial class LayoutItem : PlayerItem
    {
        public int Index;
        public Size Grid;
        public ElementNodes.ItemBase Schedule;

        public ElementNodes.ItemBase Node { get { return Schedule; } set { Schedule = value; } }
    }
}
