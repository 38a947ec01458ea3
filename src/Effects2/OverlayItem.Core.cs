using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ElementModels;

namespace Effects2
{
    internal partial class OverlayItem
    {
        public bool IsPrepared;
        public bool IsReleased;
        public bool IsRemoved;
        public bool IsStopped;
        public bool IsTransient;
        public bool OCeGu53uW;
        public bool YMnO4YDxK;
        public Geometry Geometry;
        public Pen Pen;
        public System.Windows.Shapes.Path PathShape;

        public bool IsLocked { get { return Locked; } set { Locked = value; } }
        public Storyboard MainStoryboard { get { return Storyboard; } set { Storyboard = value; } }
        public UIElement Element { get { return Visual; } set { Visual = value; } }
        public Geometry Source { get { return Geometry; } set { Geometry = value; } }
        public ReportExport.ExportOptions Options = new ReportExport.ExportOptions();

        /// <summary>
        /// Builds the overlay's shape: its geometry (or its bounds) filled with its background and
        /// stroked with its pen.
        /// </summary>
        public void CreateVisual()
        {
            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
            path.Data = Geometry != null ? Geometry : new RectangleGeometry(new Rect(0, 0, Bounds.Width, Bounds.Height));
            path.Fill = Background;
            if (Pen != null)
            {
                path.Stroke = Pen.Brush;
                path.StrokeThickness = Pen.Thickness;
            }
            if (!Bounds.IsEmpty)
            {
                Canvas.SetLeft(path, Bounds.X);
                Canvas.SetTop(path, Bounds.Y);
            }
            path.Opacity = Opacity;
            path.Visibility = Visible ? Visibility.Visible : Visibility.Hidden;
            path.Tag = this;
            PathShape = path;
            Visual = path;
        }

        public void Prepare()
        {
            if (Visual == null)
                CreateVisual();
            IsPrepared = true;
        }

        public void Advance()
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null)
                    animation.Step++;
            }
        }

        public void Stop()
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (Storyboard != null && element != null)
                Storyboard.Stop(element);
            IsStopped = true;
        }

        public void Release()
        {
            Panel parent = Visual == null ? null : VisualTreeHelper.GetParent(Visual) as Panel;
            if (parent != null)
                parent.Children.Remove(Visual);
            Visual = null;
            PathShape = null;
            IsReleased = true;
        }
    }
}
