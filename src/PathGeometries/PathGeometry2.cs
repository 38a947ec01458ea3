using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PathGeometries
{
    /// <summary>
    /// Samples a path node's geometry into evenly spaced points, and interpolates between two
    /// points.
    /// </summary>
    internal class PathGeometry2
    {
        public List<Point> SampledPoints;

        /// <summary>
        /// Takes SampleCount points along the node's PathData, from its start to its end, spaced
        /// by length. A single sample is the start point.
        /// </summary>
        public PathGeometry2(PathEditor.PathNode node)
        {
            SampledPoints = new List<Point>();
            PathGeometry geometry = node.PathData;
            for (int i = 0; i < node.SampleCount; i++)
            {
                double fraction = node.SampleCount > 1 ? (double)i / (node.SampleCount - 1) : 0.0;
                Point point;
                Point tangent;
                geometry.GetPointAtFractionLength(fraction, out point, out tangent);
                SampledPoints.Add(point);
            }
        }

        /// <summary>
        /// The point the given percentage of the way from the first point to the second: 0 gives
        /// the first point, 100 the second.
        /// </summary>
        public static Point PointAt(double percent, Point from, Point to)
        {
            return new Point(from.X + (to.X - from.X) * percent / 100.0, from.Y + (to.Y - from.Y) * percent / 100.0);
        }
    }
}
