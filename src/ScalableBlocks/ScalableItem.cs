using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App.Tree;

namespace ScalableBlocks
{
    /// <summary>
    /// A titled block: a 20-high header strip with the title, and under it the panel of rows
    /// (clip rows, nested blocks or any content). The sequencer tree and the property panels are
    /// stacks of these. Height is kept explicit so a parent can size its slot before layout runs.
    /// </summary>
    internal class ScalableItem : StackPanel
    {
        public delegate void BlockDroppedHandler(object sender, DragEventArgs e);

        /// <summary>
        /// Raised for a drop on the header strip; the drop then goes no further.
        /// </summary>
        public event BlockDroppedHandler BlockDropped;

        /// <summary>
        /// The row's bar on the sequencer's host canvas; null outside the sequencer.
        /// </summary>
        public UIElement beg;
        /// <summary>
        /// Collapsed: the rows panel is hidden and takes no height.
        /// </summary>
        public bool dfPxSnCR2;
        public StackPanel ContentPanel;
        /// <summary>
        /// The header strip.
        /// </summary>
        public FrameworkElement dkKj2iX6b;
        /// <summary>
        /// Margin above and below the header strip.
        /// </summary>
        public double PJwUrNX3y;
        public object Item;
        /// <summary>
        /// Width left for the rows once the indent is taken off.
        /// </summary>
        public double ContentWidth;
        private double indent;

        public ScalableItem(ItemKind.BlockKind kind, string title, double width, Color accent, Color fill)
        {
            Orientation = Orientation.Vertical;
            PJwUrNX3y = 0.3;
            indent = 8;
            TextBlock text = new TextBlock();
            text.Text = title;
            text.Foreground = Brushes.White;
            text.Margin = new Thickness(4, 2, 0, 0);
            Border header = new Border();
            header.Height = 20;
            header.Margin = new Thickness(0, PJwUrNX3y, 0, PJwUrNX3y);
            header.Background = new SolidColorBrush(accent);
            header.Child = text;
            header.AllowDrop = true;
            header.Drop += OnHeaderDrop;
            dkKj2iX6b = header;
            Children.Add(header);
            ContentPanel = new StackPanel();
            ContentPanel.Orientation = Orientation.Vertical;
            ContentPanel.Background = new SolidColorBrush(fill);
            Children.Add(ContentPanel);
            FPa8NIeP9(width);
            Refresh();
        }

        public double LaneWidth { get { return ContentWidth; } }
        public double TrackWidth { get { return ContentWidth; } }
        public double LayoutWidth { get { return ContentWidth; } }
        public StackPanel ClipPanel { get { return ContentPanel; } }

        /// <summary>
        /// Resizes the block to the width; the rows panel gets the width less the indent.
        /// </summary>
        public void FPa8NIeP9(double width)
        {
            Width = width;
            dkKj2iX6b.Width = width;
            ContentWidth = width - indent;
            ContentPanel.Width = ContentWidth;
            ContentPanel.Margin = new Thickness(indent, 0, 0, 0);
        }

        public void SetIndent(double value)
        {
            indent = value;
            FPa8NIeP9(Width);
        }

        /// <summary>
        /// Appends the element to the rows, sized to the given size.
        /// </summary>
        public void AddChild(UIElement element, Size size)
        {
            FT8wE6DTm(element, size, ContentPanel.Children.Count);
        }

        public void AddClip(UIElement element, Size size) { AddChild(element, size); }
        public void SetSlot(UIElement element, Size size) { AddChild(element, size); }
        public void SetContent(UIElement element, Size size) { AddChild(element, size); }
        public void AddElement(UIElement element, Size size) { AddChild(element, size); }

        /// <summary>
        /// Inserts the element into the rows at the index, sized to the given size.
        /// </summary>
        public void FT8wE6DTm(UIElement element, Size size, int index)
        {
            FrameworkElement frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.Width = size.Width;
                frameworkElement.Height = size.Height;
            }
            ContentPanel.Children.Insert(index, element);
            Refresh();
        }

        /// <summary>
        /// Takes the element out of the rows.
        /// </summary>
        public void bei(UIElement element)
        {
            ContentPanel.Children.Remove(element);
            Refresh();
        }

        /// <summary>
        /// Recomputes the height from the header and the rows (none while collapsed), then lets
        /// an enclosing block do the same.
        /// </summary>
        public void Refresh()
        {
            double height = 0;
            ContentPanel.Visibility = dfPxSnCR2 ? Visibility.Collapsed : Visibility.Visible;
            if (!dfPxSnCR2)
            {
                foreach (UIElement child in ContentPanel.Children)
                {
                    FrameworkElement frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Visibility != Visibility.Collapsed && !double.IsNaN(frameworkElement.Height))
                        height += frameworkElement.Height + frameworkElement.Margin.Top + frameworkElement.Margin.Bottom;
                }
            }
            ContentPanel.Height = height;
            Height = dkKj2iX6b.Height + 2 * PJwUrNX3y + height;
            ScalableItem owner = Owner;
            if (owner != null)
                owner.Refresh();
        }

        /// <summary>
        /// The block whose rows panel holds this block, or null.
        /// </summary>
        public ScalableItem Owner
        {
            get
            {
                FrameworkElement panel = Parent as FrameworkElement;
                if (panel != null && panel.Parent != null && panel.Parent.GetType() == typeof(ScalableItem))
                    return (ScalableItem)panel.Parent;
                return null;
            }
        }

        public void Relayout() { Refresh(); }

        private void OnHeaderDrop(object sender, DragEventArgs e)
        {
            if (BlockDropped != null)
            {
                BlockDropped(this, e);
                e.Handled = true;
            }
        }
    }
}
