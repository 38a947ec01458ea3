using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnimationTargets;
using ElementSnapshots;

namespace ShapeEntries
{
    internal partial class FourthGroupEntry
    {
        public Point Position;
        public System.Windows.Shapes.Path CachedPath;

        public Brush Fill { get { return Background; } set { Background = value; } }
        public Geometry Outline { get { return Geometry; } set { Geometry = value; } }
        public UIElement View { get { return Visual; } set { Visual = value; } }
        public UIElement ShapeElement { get { return Visual; } set { Visual = value; } }
        public UIElement LinePath { get { return Visual; } set { Visual = value; } }

        public FourthGroupEntry()
        {
        }

        /// <summary>
        /// The shape entry a drawn path becomes: its geometry, fill and stroke, at the path's place
        /// on the canvas.
        /// </summary>
        public FourthGroupEntry(PathEditor.PathNode node)
        {
            Geometry = node.PathData;
            if (node.Shape != null)
            {
                Background = node.Shape.Fill;
                if (node.Shape.Stroke != null)
                    Pen = new Pen(node.Shape.Stroke, node.Shape.StrokeThickness);
                double left = Canvas.GetLeft(node.Shape);
                double top = Canvas.GetTop(node.Shape);
                Position = new Point(double.IsNaN(left) ? 0 : left, double.IsNaN(top) ? 0 : top);
            }
            Bounds = new Rect(Position, GetSize());
        }

        public FrameworkElement NPmoF9a8v()
        {
            return Visual as FrameworkElement;
        }

        public Rect GetBounds()
        {
            return new Rect(Position, GetSize());
        }

        public Point GetOffset()
        {
            return Position;
        }

        public Size GetSize()
        {
            return Geometry != null && !Geometry.Bounds.IsEmpty ? Geometry.Bounds.Size : Bounds.Size;
        }

        /// <summary>
        /// A copy with its own lists and no visual; geometry, brushes and pen are shared.
        /// </summary>
        public FourthGroupEntry Clone()
        {
            FourthGroupEntry copy = (FourthGroupEntry)CopyWithLists();
            copy.PathShape = null;
            return copy;
        }

        public FourthGroupEntry CreateCopy()
        {
            return Clone();
        }

        /// <summary>
        /// Gives the copy this entry's placement and a visual of its own.
        /// </summary>
        public void mpDliSgGZ(FourthGroupEntry copy)
        {
            copy.Position = Position;
            copy.Bounds = Bounds;
            copy.Opacity = Opacity;
            copy.CreateVisual();
        }

        /// <summary>
        /// The fill (foreground) or the stroke (background) brush of the entry.
        /// </summary>
        public Brush GetBrush(bool foreground)
        {
            if (foreground)
                return Background;
            return Pen == null ? null : Pen.Brush;
        }

        /// <summary>
        /// Which of the entry's brushes the target is: the fill, the stroke, or a gradient stop of
        /// the fill.
        /// </summary>
        public AnimationTarget ResolveTarget(object target)
        {
            return AnimationTarget.Resolve(target, GetBrush(true), GetBrush(false));
        }

        /// <summary>
        /// The gradient stop of the fill at the target's place, when the target names a stop and
        /// the fill is a gradient.
        /// </summary>
        public GradientStop FindGradientStop(AnimationTarget target)
        {
            return target.FindStop(Background);
        }

        public double GetValue(DependencyProperty property)
        {
            return GetPropertyValue(property);
        }
    }
}
