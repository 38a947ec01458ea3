using System.Windows.Media;

namespace Rulers
{
    internal partial class EqualityHelper
    {
        /// <summary>
        /// Pens match when both are null, or when thickness, dashes and brush match.
        /// </summary>
        public static bool nfJMcXm9Q(Pen a, Pen b)
        {
            if (a == null || b == null) return a == b;
            if (a.Thickness != b.Thickness) return false;
            if (!DashesMatch(a.DashStyle, b.DashStyle)) return false;
            return e9BzYSTKA(a.Brush, b.Brush);
        }

        /// <summary>
        /// Brushes match when both are null, or when they are of one type with the same opacity
        /// and the same colour, or the same gradient. Other brush types match only themselves.
        /// </summary>
        public static bool e9BzYSTKA(Brush a, Brush b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            if (a.GetType() != b.GetType() || a.Opacity != b.Opacity) return false;
            if (a is SolidColorBrush)
            {
                return ((SolidColorBrush)a).Color == ((SolidColorBrush)b).Color;
            }
            if (a is LinearGradientBrush)
            {
                LinearGradientBrush la = (LinearGradientBrush)a, lb = (LinearGradientBrush)b;
                return la.StartPoint == lb.StartPoint && la.EndPoint == lb.EndPoint && StopsMatch(la, lb);
            }
            if (a is RadialGradientBrush)
            {
                RadialGradientBrush ra = (RadialGradientBrush)a, rb = (RadialGradientBrush)b;
                return ra.Center == rb.Center && ra.GradientOrigin == rb.GradientOrigin
                    && ra.RadiusX == rb.RadiusX && ra.RadiusY == rb.RadiusY && StopsMatch(ra, rb);
            }
            return false;
        }

        private static bool StopsMatch(GradientBrush a, GradientBrush b)
        {
            if (a.GradientStops.Count != b.GradientStops.Count) return false;
            for (int i = 0; i < a.GradientStops.Count; i++)
            {
                if (a.GradientStops[i].Color != b.GradientStops[i].Color || a.GradientStops[i].Offset != b.GradientStops[i].Offset) return false;
            }
            return true;
        }

        private static bool DashesMatch(DashStyle a, DashStyle b)
        {
            if (a == null || b == null) return a == b;
            if (a.Offset != b.Offset || a.Dashes.Count != b.Dashes.Count) return false;
            for (int i = 0; i < a.Dashes.Count; i++)
            {
                if (a.Dashes[i] != b.Dashes[i]) return false;
            }
            return true;
        }
    }
}
