using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace App.Board
{
    /// <summary>
    /// A horizontal ruler of the given size: a tick every 10 units along the top edge, twice as
    /// long every 50.
    /// </summary>
    internal class RulerPanel : Canvas
    {
        public RulerPanel(Size size)
        {
            Width = size.Width;
            Height = size.Height;
            for (double x = 0; x <= size.Width; x += 10)
            {
                Line tick = new Line();
                tick.X1 = x;
                tick.X2 = x;
                tick.Y1 = 0;
                tick.Y2 = x % 50 == 0 ? 10 : 5;
                tick.Stroke = Brushes.Gray;
                tick.StrokeThickness = 1;
                Children.Add(tick);
            }
        }
    }
}
