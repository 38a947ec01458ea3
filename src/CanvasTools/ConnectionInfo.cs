using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using App.Tree;
using AnimationTimelines;

namespace CanvasTools
{
    /// <summary>
    /// The connection handle of the editor: a dashed frame round the item it is attached to
    /// (Source) and a line from that item to the item it is connected with or to the pointer
    /// while a connection is dragged. The editor adds it to the canvas of the item.
    /// </summary>
    internal class ConnectionInfo : Canvas
    {
        public object Source;
        public bool IsActive;

        private readonly Rectangle frame;
        private readonly Line link;

        public ConnectionInfo()
        {
            IsHitTestVisible = false;
            frame = new Rectangle();
            frame.Stroke = new SolidColorBrush(ItemKind.AccentColor);
            frame.StrokeDashArray = new DoubleCollection(new double[] { 4d, 2d });
            link = new Line();
            link.Stroke = new SolidColorBrush(ItemKind.AccentColor);
            link.Visibility = Visibility.Collapsed;
            Children.Add(frame);
            Children.Add(link);
        }

        /// <summary>
        /// Frames the item's visual; the stroke is kept one screen pixel wide at the canvas scale.
        /// </summary>
        public void Attach(object item, double scale)
        {
            Source = item;
            IsActive = true;
            link.Visibility = Visibility.Collapsed;
            Rect bounds = BoundsOf(item);
            frame.StrokeThickness = scale > 0d ? 1d / scale : 1d;
            link.StrokeThickness = frame.StrokeThickness;
            frame.Width = bounds.Width;
            frame.Height = bounds.Height;
            SetLeft(this, bounds.X);
            SetTop(this, bounds.Y);
        }

        /// <summary>
        /// Joins the framed item with another item: the line runs between their centres.
        /// </summary>
        public void Connect(object item, double scale)
        {
            if (Source == null) return;
            Rect from = BoundsOf(Source);
            Rect to = BoundsOf(item);
            link.StrokeThickness = scale > 0d ? 1d / scale : 1d;
            SetLink(new Point(from.Width / 2d, from.Height / 2d), new Point(to.X + to.Width / 2d - from.X, to.Y + to.Height / 2d - from.Y));
        }

        /// <summary>
        /// Starts a connection line at the point (in the canvas of the item).
        /// </summary>
        public void BeginDrag(object item, Point point)
        {
            Source = item;
            Rect from = BoundsOf(item);
            SetLink(new Point(point.X - from.X, point.Y - from.Y), new Point(point.X - from.X, point.Y - from.Y));
        }

        /// <summary>
        /// Carries the end of the connection line to the pointer.
        /// </summary>
        public void DragTo(Point point)
        {
            link.X2 = point.X - GetLeft(this);
            link.Y2 = point.Y - GetTop(this);
        }

        /// <summary>
        /// Moves the frame with its item to the item's new top left.
        /// </summary>
        public void MoveTo(Point point)
        {
            SetLeft(this, point.X);
            SetTop(this, point.Y);
        }

        private void SetLink(Point start, Point end)
        {
            link.X1 = start.X;
            link.Y1 = start.Y;
            link.X2 = end.X;
            link.Y2 = end.Y;
            link.Visibility = Visibility.Visible;
        }

        private static Rect BoundsOf(object item)
        {
            FrameworkElement element = LayoutHelper.tkBQrxSqy(item) as FrameworkElement;
            if (item != null && item.GetType() == typeof(PathEditor.PathNode)) element = ((PathEditor.PathNode)item).Shape;
            return BoundsOf(element);
        }

        /// <summary>
        /// The element's place on its canvas (0 where none is set) and its drawn size; an empty
        /// rect for no element.
        /// </summary>
        internal static Rect BoundsOf(FrameworkElement element)
        {
            if (element == null) return new Rect();
            double left = GetLeft(element), top = GetTop(element);
            return new Rect(double.IsNaN(left) ? 0d : left, double.IsNaN(top) ? 0d : top, element.ActualWidth, element.ActualHeight);
        }
    }
}
