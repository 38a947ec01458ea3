using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ElementModels;

namespace Markers
{
    internal partial class ElementItem
    {
        public bool IsPrepared;
        public bool IsReleased;
        public bool IsRemoved;
        public bool IsStopped;
        public bool IsTransient;
        public bool dkKj2iX6b;
        public bool JvlywPcAP;
        public TextBlock TextControl;
        public UIElement rKUMUoEnD;
        public System.Collections.Generic.List<tabvQ9B2GaYpm88kNZv.ElementSnapshot> VisibilityEntries;

        public Storyboard MainStoryboard { get { return Storyboard; } set { Storyboard = value; } }
        public UIElement Element { get { return Visual; } set { Visual = value; } }
        public UIElement Root { get { return Visual; } set { Visual = value; } }
        public TextBlock Source { get { return TextControl; } set { TextControl = value; } }
        public ReportExport.ExportOptions Options = new ReportExport.ExportOptions();

        /// <summary>
        /// The element's whole text, its runs joined. Setting it replaces the runs with one run of
        /// the new text in the element's font.
        /// </summary>
        public string Text
        {
            get
            {
                string text = "";
                foreach (Run run in Runs)
                    text += run.Text;
                return text;
            }
            set
            {
                Runs.Clear();
                Run run = new Run(value);
                if (FontFamily != null) run.FontFamily = new FontFamily(FontFamily);
                Runs.Add(run);
                if (TextControl != null)
                {
                    TextControl.Inlines.Clear();
                    TextControl.Inlines.Add(new Run(value));
                }
            }
        }

        /// <summary>
        /// Builds the element's text block from its runs, font, colour and bounds.
        /// </summary>
        public void CreateVisual()
        {
            TextBlock block = new TextBlock();
            foreach (Run run in Runs)
                block.Inlines.Add(new Run(run.Text) { FontFamily = run.FontFamily, FontSize = run.FontSize, FontWeight = run.FontWeight });
            if (FontFamily != null) block.FontFamily = new FontFamily(FontFamily);
            if (FontSize != null) block.FontSize = AnimationTimelines.LayoutHelper.ParseNumber(FontSize);
            if (TextAlignment != null) block.TextAlignment = (System.Windows.TextAlignment)System.Enum.Parse(typeof(System.Windows.TextAlignment), TextAlignment);
            block.Foreground = new SolidColorBrush(TextColor);
            block.Background = Background;
            if (!Bounds.IsEmpty)
            {
                block.Width = Bounds.Width;
                block.Height = Bounds.Height;
                Canvas.SetLeft(block, Bounds.X);
                Canvas.SetTop(block, Bounds.Y);
            }
            block.Opacity = Opacity;
            block.Visibility = Visible ? Visibility.Visible : Visibility.Hidden;
            block.Tag = this;
            TextControl = block;
            rKUMUoEnD = block;
            Visual = block;
        }

        public void Prepare()
        {
            if (Visual == null)
                CreateVisual();
            IsPrepared = true;
        }

        public void Advance()
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null)
                    animation.Step++;
            }
        }

        public void Stop()
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (Storyboard != null && element != null)
                Storyboard.Stop(element);
            IsStopped = true;
        }

        public void Release()
        {
            Panel parent = Visual == null ? null : VisualTreeHelper.GetParent(Visual) as Panel;
            if (parent != null)
                parent.Children.Remove(Visual);
            Visual = null;
            TextControl = null;
            rKUMUoEnD = null;
            IsReleased = true;
        }
    }
}
