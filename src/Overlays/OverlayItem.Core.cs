using System.Windows;
using System.Windows.Media;

namespace Overlays
{
    internal partial class OverlayItem
    {
        public bool OCeGu53uW;
        public bool YMnO4YDxK;
        public Geometry Geometry;
        public Pen Pen;
        public System.Windows.Shapes.Path PathShape;

        public bool IsLocked { get { return Locked; } set { Locked = value; } }
        public Geometry Source { get { return Geometry; } set { Geometry = value; } }

        /// <summary>
        /// Builds the overlay's shape: its geometry (or its bounds) filled with its background and
        /// stroked with its pen.
        /// </summary>
        public override void CreateVisual()
        {
            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
            // Without a geometry the shape is a rectangle from 0,0 with the bounds' width and
            // height. The position of the bounds is not used here.
            path.Data = Geometry != null ? Geometry : new RectangleGeometry(new Rect(0, 0, Bounds.Width, Bounds.Height));
            path.Fill = Background;
            // With no pen the shape is only filled and has no outline.
            if (Pen != null)
            {
                path.Stroke = Pen.Brush;
                path.StrokeThickness = Pen.Thickness;
            }
            PlaceVisual(path, false);
            PathShape = path;
        }

        public void Release()
        {
            ReleaseVisual();
            // PathShape is cleared after the visual is released so it does not keep the released
            // shape.
            PathShape = null;
        }
    }
}
