using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Markers
{
    internal partial class ElementItem
    {
        public bool dkKj2iX6b;
        public bool JvlywPcAP;
        public TextBlock TextControl;

        public UIElement Root { get { return Visual; } set { Visual = value; } }
        public TextBlock Source { get { return TextControl; } set { TextControl = value; } }

        /// <summary>
        /// The element's whole text, its runs joined. Setting it replaces the runs with one run of
        /// the new text in the element's font.
        /// </summary>
        public string Text
        {
            get
            {
                // Runs are joined in order with no separator, and with no runs the text is empty.
                string text = "";
                foreach (Run run in Runs)
                    text += run.Text;
                return text;
            }
            set
            {
                // The old runs are dropped along with their own fonts, sizes and weights. Only the
                // element font carries over to the new run.
                Runs.Clear();
                Run run = new Run(value);
                if (FontFamily != null) run.FontFamily = new FontFamily(FontFamily);
                Runs.Add(run);
                if (TextControl != null)
                {
                    TextControl.Inlines.Clear();
                    // This run carries no font of its own, so it takes whatever font the block
                    // has.
                    TextControl.Inlines.Add(new Run(value));
                }
            }
        }

        /// <summary>
        /// Builds the element's text block from its runs, font, colour and bounds.
        /// </summary>
        public override void CreateVisual()
        {
            TextBlock block = new TextBlock();
            // Each run is copied because a WPF inline can sit in only one inline collection, and
            // Runs must stay usable after the block is built.
            foreach (Run run in Runs)
                block.Inlines.Add(new Run(run.Text) { FontFamily = run.FontFamily, FontSize = run.FontSize, FontWeight = run.FontWeight });
            if (FontFamily != null) block.FontFamily = new FontFamily(FontFamily);
            if (FontSize != null) block.FontSize = AnimationTimelines.LayoutHelper.ParseNumber(FontSize);
            // Enum.Parse is case-sensitive and throws on a name that is not a TextAlignment
            // member.
            if (TextAlignment != null) block.TextAlignment = (System.Windows.TextAlignment)System.Enum.Parse(typeof(System.Windows.TextAlignment), TextAlignment);
            block.Foreground = new SolidColorBrush(TextColor);
            block.Background = Background;
            PlaceVisual(block, true);
            // TextControl points at the new block only after it has been placed. Release clears it
            // again.
            TextControl = block;
        }

        public void Release()
        {
            ReleaseVisual();
            TextControl = null;
        }
    }
}
