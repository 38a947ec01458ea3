using System.Windows;
using System.Windows.Media;

namespace ElementNodes
{
    /// <summary>
    /// The node of an element: the item it stands for, its id, caption, text, place and width, its
    /// source, the text formatting, link and tool tip, and as a page entry its parent and kind
    /// names and whether it is switched on and was changed in the last update.
    /// </summary>
    internal class ItemBase
    {
        public bool LastUpdated;
        public string Parent;
        public bool State;
        public string Kind;
        public object tj9mUIJYC;
        public object MmH0CebPN;
        /// <summary>
        /// The item this node stands for.
        /// </summary>
        public object SxDwVQEWP;
        public string Id;
        public string Caption;
        public string Text;
        public double Left;
        public double Top;
        public double Width;
        public string Source;
        public TextAlignment TextAlignment;
        // The package writer stores this with ToString(), so it is never null.
        public string TextFont = string.Empty;
        public string FontName;
        public double FontSize;
        public FontWeight FontWeight;
        public FontStyle FontStyle;
        public Color FontColor;
        public string Link;
        public string Tooltip;
    }
}
