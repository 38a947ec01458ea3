using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using App.Tree;

namespace PathElements
{
    /// <summary>
    /// A drawn path: its geometry, end style, stroke, fill and points. The editing form kept by
    /// the manifest loader in edit mode, and the base of the editor's PathNode.
    /// </summary>
    internal class PathElement
    {
        public enum ReportField
        {
            Line,
            Polyline,
            Polygon,
            Rectangle,
            Ellipse,
            Arc,
            Curve,
            manual,
            center_screen,
            center_owner,
            center_desktop,
            center_application,
        }
    
        public PathGeometry PathData;
        public Rect Bounds;
        public string Fill;
        public string Effect;
        public Color StrokeColor;
        public bool Locked;
        public ItemKind.ItemMode EndStyle;
        public string Data;
        public List<Point> Points = new List<Point>();
        public ItemKind.ItemMode DisplayMode;
        public int Order;
        public string Title;
        public bool IsClosed;
        public ItemKind.NdJMyDJkl7el8jkll0S IcP4PjQaq;

        public ReportField Kind;
        public string Key;
        public string StyleKey;
        public string TransformXaml;
        public string Caption;
        public string Category;
        public string Group;
        public string Notes;
        public Point Position;
        public Point PivotPoint;
        public Point LocusPoint;
        public Point OriginPoint;
        public Point ExtentPoint;
        public int SampleCount;
        public int RowCount;
        public int ColumnCount;
        public int LayerIndex;
        public int GroupIndex;
        public double Angle1;
        public double Angle2;
        public double Angle1Variance;
        public double Angle2Variance;
        public double Angle1Override;
        public double Angle2Override;
        public bool HasAngleOverride;
        public double Radius;
        public double RadiusX;
        public double RadiusY;
        public double Red;
        public double Blue;
        public double Calibration;
        public double ReducedOrder;
        public double Smoothing;
        public double Inset;
        public ItemKind.ItemMode LineMode;
        public ItemKind.FillMode FillStyle;
        public List<SegmentRecord> Segments = new List<SegmentRecord>();

        /// <summary>
        /// One segment of the path as the shape was last built from it.
        /// </summary>
        internal class SegmentRecord
        {
        }

        public PathGeometry Geometry { get { return PathData; } set { PathData = value; } }
        public ReportField Field { get { return Kind; } set { Kind = value; } }

        /// <summary>
        /// Drops the segments recorded by the last build, before the shape is built again.
        /// </summary>
        public void ResetParameters()
        {
            Segments.Clear();
        }

        // The package reader's names for the values ClusterExporter.WriteCanvasItem writes: the
        // geometry as XAML, the shape's transform as XAML (applied by BuildShape), the bounds
        // (canvas position and size), order, closed flag and title.
        public string feyZwptUe { get { return PathData == null ? null : System.Windows.Markup.XamlWriter.Save(PathData); } set { PathData = System.Windows.Markup.XamlReader.Parse(value) as PathGeometry ?? PathData; } }
        public Rect MK33YB52p0 { get { return Bounds; } set { Bounds = value; Position = value.Location; } }
    }
}
