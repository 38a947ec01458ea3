/*
 * Pairs a pen with a brush, optionally tagging each brush with a kind label, and supports copying
 * and comparing the pair. Clone and CopyTo duplicate only the pen and brush, and MatchesDescriptor
 * compares only those two, so the kind labels are derived once at construction and are not carried
 * along.
 */
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using App.Strings;
using Rulers;

namespace Rendering.PenStyles
{
    class PenDescriptor
    {
        public Pen Pen;
        public Brush Brush;
        public string Label;
        public string BrushKind;
        public string PenBrushKind;

        public PenDescriptor () {}
        public PenDescriptor (Pen a, Brush b)
        {
            Pen = a;
            Brush = b;
        }

        /// <summary>
        /// Sorts each brush into one of three kinds: solid and linear gradient brushes get their
        /// own labels, and every other brush type, radial gradients included, falls into the third;
        /// a null brush or pen brush leaves its label null.
        /// </summary>
        public PenDescriptor (Pen a, Brush b, string[] e)
        {
            Pen = a;
            Brush = b;

            if (b != null)
            {
                if (b.GetType() == typeof(SolidColorBrush)) BrushKind = AttributeNames.Ol9ejiV04I;
                else if (b.GetType() == typeof(LinearGradientBrush)) BrushKind = AttributeNames.KBjlIr4l6K;
                else BrushKind = AttributeNames.sIOlv6j4Aa;
            }

            if (a != null && a.Brush != null)
            {
                if (a.Brush.GetType() == typeof(SolidColorBrush)) PenBrushKind = AttributeNames.Ol9ejiV04I;
                else if (a.Brush.GetType() == typeof(LinearGradientBrush)) PenBrushKind = AttributeNames.KBjlIr4l6K;
                else PenBrushKind = AttributeNames.sIOlv6j4Aa;
            }
        }

        public PenDescriptor Clone ()
        {
            PenDescriptor a = new PenDescriptor();
            if (Pen != null) a.Pen = Pen.Clone();
            if (Brush != null) a.Brush = Brush.Clone();
            return a;
        }

        /// <summary>
        /// Only non-null source fields overwrite the target, so a null Pen or Brush here keeps
        /// whatever the target already holds.
        /// </summary>
        public void CopyTo (PenDescriptor a)
        {
            if (Pen != null) a.Pen = Pen.Clone();
            if (Brush != null) a.Brush = Brush.Clone();
        }

        /// <summary>
        /// Dereferences a, so a null argument throws.
        /// </summary>
        public bool MatchesDescriptor (PenDescriptor a)
        {
            if (EqualityHelper.nfJMcXm9Q(Pen, a.Pen) == false) return false;
            if (EqualityHelper.e9BzYSTKA(Brush, a.Brush) == false) return false;
            return true;
        }
    }
}
