using System.Windows;
using System.Windows.Controls;

namespace BoardScenes
{
    /// <summary>
    /// The scene a board view shows: its canvas, with overlays placed on it, and the range and
    /// current value of the view's scale (for Zoom, in percent).
    /// </summary>
    internal class DataSourceInfo
    {
        public enum SceneMode
        {
            Zoom,
        }

        public Canvas Scene;

        public DataSourceInfo(SceneMode mode, double minimum, double maximum, double value)
        {
        }

        public void SetCanvas(Canvas canvas)
        {
            Scene = canvas;
        }

        /// <summary>
        /// Places the element on the scene canvas at the point.
        /// </summary>
        public void AddOverlay(UIElement element, Point position)
        {
            Canvas.SetLeft(element, position.X);
            Canvas.SetTop(element, position.Y);
            Scene.Children.Add(element);
        }
    }
}
