/*
 * Holds named style settings for drawing shapes and has no behavior of its own; every numeric
 * field, Opacity included, starts at zero and every reference field starts at null.
 */
namespace Drawing.Styles
{
    class ShapeStyle
    {
        public string Key = null;
        public string Title = null;
        public string Comment = null;
        public double StrokeWidth, MiterLimit, Opacity, Radius, Padding;
        public System.Windows.Media.Brush FillBrush = null;
        public System.Windows.Media.Pen Pen = null;
        public System.Windows.Media.Geometry Clip = null;
        public string Source;

        public ShapeStyle()
        {
            Key = null;
            Title = null;
            Comment = null;
            StrokeWidth = 0; Padding = 0;
            Clip = null;
            Source = null;
        }
    }
}
