using System.Windows;
using System.Windows.Controls;

namespace AnimationTimelines
{
    internal partial class LayoutHelper
    {
        /// <summary>
        /// Adds the element to the canvas with its top-left corner at the point.
        /// </summary>
        public static void PlaceAt(Canvas canvas, UIElement element, Point position)
        {
            Canvas.SetLeft(element, position.X);
            Canvas.SetTop(element, position.Y);
            canvas.Children.Add(element);
        }
    }
}
