using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using AnimationTargets;
using ElementSnapshots;

namespace TextEntries
{
    internal partial class FifthGroupEntry
    {
        public bool IsLocked;
        public TextBox Editor;

        public List<ElementSnapshot> ptPaaFauQ { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public UIElement View { get { return Visual; } set { Visual = value; } }

        public FrameworkElement rKUMUoEnD()
        {
            return Visual as FrameworkElement;
        }

        public Point GetPosition()
        {
            // Rect.Empty has infinite coordinates, so an empty Bounds yields the origin instead.
            return Bounds.IsEmpty ? new Point() : Bounds.TopLeft;
        }

        public Rect GetBounds()
        {
            return Bounds;
        }

        /// <summary>
        /// The element's text laid out in its font, size and colour, for drawing.
        /// </summary>
        public FormattedText CreateFormattedText()
        {
            string text = Text;
            if (text == null) return null;
            // Falls back to 12 when no font size is set.
            double size = FontSize != null ? AnimationTimelines.LayoutHelper.ParseNumber(FontSize) : 12;
            Typeface face = new Typeface(FontFamily != null ? FontFamily : "Segoe UI");
            FormattedText formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, face, size, new SolidColorBrush(TextColor));
            // Text wraps at the element's width only when Bounds is set and wider than 0.
            // Otherwise each paragraph stays on one line.
            if (!Bounds.IsEmpty && Bounds.Width > 0)
                formatted.MaxTextWidth = Bounds.Width;
            return formatted;
        }

        /// <summary>
        /// The element's text drawn into an image of its own size.
        /// </summary>
        public Image RenderImage()
        {
            // Text must not be null here, because CreateFormattedText returns null in that case.
            FormattedText formatted = CreateFormattedText();
            // Rounds up and keeps at least 1 pixel, because the bitmap needs a positive size. A
            // width of 12.3 gives 13, and empty text gives 1.
            int width = (int)Math.Max(1, Math.Ceiling(formatted.WidthIncludingTrailingWhitespace));
            int height = (int)Math.Max(1, Math.Ceiling(formatted.Height));
            DrawingVisual drawing = new DrawingVisual();
            using (DrawingContext context = drawing.RenderOpen())
            {
                // The background fills the whole image first, so the text is drawn over it.
                if (Background != null)
                    context.DrawRectangle(Background, null, new Rect(0, 0, width, height));
                context.DrawText(formatted, new Point(0, 0));
            }
            // At 96 DPI, one pixel matches one device-independent unit of the layout.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(drawing);
            return ToImage(bitmap, width, height);
        }

        public Image CreateImage()
        {
            return RenderImage();
        }

        /// <summary>
        /// A copy with its own lists and no visual; runs are shared.
        /// </summary>
        public FifthGroupEntry Clone()
        {
            FifthGroupEntry copy = (FifthGroupEntry)CopyWithLists();
            // The copy gets no text block or editor, so it never shares the original's visual.
            copy.TextControl = null;
            copy.Editor = null;
            // A new list holding the same Run objects.
            copy.Runs = new List<Run>(Runs);
            return copy;
        }

        public FifthGroupEntry CreateCopy()
        {
            return Clone();
        }

        /// <summary>
        /// Gives the copy this element's placement and a visual of its own.
        /// </summary>
        public void IdKgSePnE(FifthGroupEntry copy)
        {
            copy.Bounds = Bounds;
            copy.Opacity = Opacity;
            // The visual is built only after the placement and opacity are copied.
            copy.CreateVisual();
        }

        /// <summary>
        /// The text colour brush (foreground) or the background brush of the element's text block.
        /// </summary>
        public Brush GetBrush(bool foreground)
        {
            if (TextControl == null) return null;
            return foreground ? TextControl.Foreground : TextControl.Background;
        }

        public AnimationTarget ResolveTarget(object target)
        {
            // An element without a text block gives an empty target.
            if (TextControl == null)
                return new AnimationTarget();
            return AnimationTarget.Resolve(target, TextControl.Foreground, TextControl.Background);
        }

        public GradientStop FindGradientStop(AnimationTarget target)
        {
            return target.FindStop(GetBrush(true));
        }
    }
}
