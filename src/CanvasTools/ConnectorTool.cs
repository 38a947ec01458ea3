using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using App.Tree;

namespace CanvasTools
{
    /// <summary>
    /// The gradient handle: for an element filled with a linear gradient it shows a line from the
    /// gradient's start point to its end point over the element's bounds. The editor puts Handle
    /// on the canvas of the element.
    /// </summary>
    internal class ConnectorTool
    {
        public UIElement Handle;

        private readonly Canvas handle;
        private readonly Line axis;
        private readonly Ellipse startThumb, endThumb;
        private double scale = 1d;

        public ConnectorTool()
        {
            handle = new Canvas();
            handle.IsHitTestVisible = false;
            axis = new Line();
            axis.Stroke = new SolidColorBrush(ItemKind.AccentColor);
            startThumb = NewThumb();
            endThumb = NewThumb();
            handle.Children.Add(axis);
            handle.Children.Add(startThumb);
            handle.Children.Add(endThumb);
            Handle = handle;
        }

        /// <summary>
        /// Lays the handle over the bounds (in the canvas of the element) for the brush; a brush
        /// that is not a linear gradient gives a handle across the middle.
        /// </summary>
        public void Apply(UIElement element, Brush brush, Rect bounds, double canvasScale)
        {
            scale = canvasScale > 0d ? canvasScale : 1d;
            Point start = new Point(0d, 0.5d), end = new Point(1d, 0.5d);
            LinearGradientBrush gradient = brush as LinearGradientBrush;
            if (gradient != null)
            {
                start = gradient.StartPoint;
                end = gradient.EndPoint;
            }
            double left = double.IsNaN(bounds.X) ? 0d : bounds.X;
            double top = double.IsNaN(bounds.Y) ? 0d : bounds.Y;
            axis.StrokeThickness = 1d / scale;
            axis.X1 = left + start.X * bounds.Width;
            axis.Y1 = top + start.Y * bounds.Height;
            axis.X2 = left + end.X * bounds.Width;
            axis.Y2 = top + end.Y * bounds.Height;
            PlaceThumb(startThumb, axis.X1, axis.Y1);
            PlaceThumb(endThumb, axis.X2, axis.Y2);
        }

        /// <summary>
        /// Lays the handle again over a path that has moved.
        /// </summary>
        public void Attach(Path path)
        {
            Apply(path, path.Fill, new Rect(Canvas.GetLeft(path), Canvas.GetTop(path), path.Width, path.Height), scale);
        }

        private Ellipse NewThumb()
        {
            Ellipse thumb = new Ellipse();
            thumb.Width = 8d;
            thumb.Height = 8d;
            thumb.Fill = new SolidColorBrush(ItemKind.AccentColor);
            return thumb;
        }

        private void PlaceThumb(Ellipse thumb, double x, double y)
        {
            thumb.Width = 8d / scale;
            thumb.Height = 8d / scale;
            Canvas.SetLeft(thumb, x - thumb.Width / 2d);
            Canvas.SetTop(thumb, y - thumb.Height / 2d);
        }
    }
}
