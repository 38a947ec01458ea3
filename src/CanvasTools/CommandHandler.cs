using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using App.Tree;
using PathElements;
using PathEditor;
using PointerSource = PointerTools.PointerTool.PointerSource;

namespace CanvasTools
{
    /// <summary>
    /// The path drawing tool: each press on the canvas starts a stroke, the pointer adds its
    /// points while the button is held, and the release completes the stroke. Preview shows the
    /// strokes drawn so far; GetPath hands them over as one PathNode.
    /// </summary>
    internal class CommandHandler
    {
        public Path Preview;

        private readonly PathGeometry geometry;
        private PolyLineSegment stroke;

        public CommandHandler(PointerSource tool)
        {
            geometry = new PathGeometry();
            Preview = new Path();
            Preview.Data = geometry;
            Preview.Stroke = new SolidColorBrush(ItemKind.IconColor);
            Preview.StrokeThickness = 2d;
        }

        /// <summary>
        /// Starts a new stroke at the point.
        /// </summary>
        public void Begin(Point point)
        {
            PathFigure figure = new PathFigure();
            figure.StartPoint = point;
            stroke = new PolyLineSegment();
            figure.Segments.Add(stroke);
            geometry.Figures.Add(figure);
        }

        /// <summary>
        /// Adds the point to the stroke being drawn.
        /// </summary>
        public void AddPoint(Point point)
        {
            if (stroke != null) stroke.Points.Add(point);
        }

        /// <summary>
        /// Ends the stroke being drawn; a click without movement leaves no empty figure behind.
        /// </summary>
        public void Complete()
        {
            if (stroke != null && stroke.Points.Count == 0)
                geometry.Figures.RemoveAt(geometry.Figures.Count - 1);
            stroke = null;
        }

        /// <summary>
        /// The drawn strokes as a polyline PathNode; with nothing drawn the node is degenerate.
        /// </summary>
        public PathNode GetPath()
        {
            Complete();
            Preview.Data = null;
            Path path = new Path();
            path.Data = geometry;
            // The points are canvas coordinates, as for Preview at the canvas origin.
            System.Windows.Controls.Canvas.SetLeft(path, 0d);
            System.Windows.Controls.Canvas.SetTop(path, 0d);
            return new PathNode(PathElement.ReportField.Polyline, path);
        }
    }
}
