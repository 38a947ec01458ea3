/*
 * Pairs a geometry with its own copies of a brush and a pen, plus translate and rotate transforms
 * that position it.
 */
namespace Drawing.Transforms
{

    class TransformedShape
    {
        public System.Windows.Media.Geometry Path;
        public System.Windows.Media.Brush Background;
        public System.Windows.Media.Pen Stroke;
        public System.Windows.Media.TranslateTransform Translation;
        public System.Windows.Media.RotateTransform Rotate;

        public TransformedShape()
        {
            Path = null;
            Background = null;
            Stroke = null;
            Translation = new System.Windows.Media.TranslateTransform();
            Rotate = new System.Windows.Media.RotateTransform();
        }

        /// <summary>
        /// The geometry is kept as the given reference, but the brush and pen are cloned so later
        /// changes to the caller's objects don't reach this shape; a null brush or pen leaves
        /// Background or Stroke null.
        /// </summary>
        public TransformedShape(System.Windows.Media.Geometry geometry, System.Windows.Media.Brush brush, System.Windows.Media.Pen pen)
        {
            Path = geometry;
            if (brush != null)
            {
                Background = brush.Clone();
            }
            if (pen != null)
            {
                Stroke = pen.Clone();
            }
            Translation = new System.Windows.Media.TranslateTransform();
            Rotate = new System.Windows.Media.RotateTransform();
        }
    }
}
