/*
 * Holds one brush-related rendering value: a clip direction with optional thickness, a fill brush,
 * a gradient stop, or the brush taken from a pen, leaving every other field at its default.
 */
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using App.Tree;
using App.Strings;

namespace Rendering.Brushes
{
    class BrushHolder
    {
        public ItemKind.ClipDirection Element;
        public Brush Fill;
        public Brush StrokeBrush;
        public GradientStop Stop;
        public double Thickness;
        public double Top;
        public double Scale;
        public double Angle;
        public double Radius;
        public double Spacing;
        public double Tolerance;

        public BrushHolder (ItemKind.ClipDirection a) {Element = a; Thickness = 0;}
        public BrushHolder (ItemKind.ClipDirection a, double b) {Element = a; Thickness = b;}
        public BrushHolder (Brush a) {Fill = a;}
        public BrushHolder (GradientStop a) {Stop = a;}
        /// <summary>
        /// Matches the exact runtime type, so subclasses of these types and any other object, like
        /// null, leave all fields unset; a Pen contributes only its Brush, stored as StrokeBrush
        /// rather than Fill.
        /// </summary>
        public BrushHolder (object a)
        {
            if (a == null) return;
            if (a.GetType() == typeof(SolidColorBrush)) Fill = (SolidColorBrush)a;
            if (a.GetType() == typeof(LinearGradientBrush)) Fill = (LinearGradientBrush)a;
            if (a.GetType() == typeof(RadialGradientBrush)) Fill = (RadialGradientBrush)a;
            if (a.GetType() == typeof(GradientStop)) Stop = (GradientStop)a;
            if (a.GetType() == typeof(Pen)) StrokeBrush = ((Pen)a).Brush;
        }
    }
}
