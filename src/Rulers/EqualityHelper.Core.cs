using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using App.Tree;
using ItemChanges;

namespace Rulers
{
    /// <summary>
    /// The position ruler of the property panel: a scale of Maximum units across its width, with
    /// the span of the selected item marked on it. A click on the scale raises RulerChanged with
    /// the position clicked, in scale units.
    /// </summary>
    internal partial class EqualityHelper : Canvas
    {
        public delegate void RulerHandler(object sender, ItemChangeArgs e);

        public event RulerHandler RulerChanged;

        /// <summary>
        /// The units the whole width stands for.
        /// </summary>
        public double Maximum = 2000;

        private readonly Rectangle span;

        public EqualityHelper(Size size)
        {
            Width = size.Width;
            Height = size.Height;
            Background = Brushes.Transparent;
            Brush brush = new SolidColorBrush(ItemKind.ForegroundColor);
            for (int i = 0; i <= 20; i++)
            {
                Line tick = new Line();
                tick.X1 = tick.X2 = size.Width * i / 20;
                tick.Y1 = (i % 10 == 0) ? 0 : (i % 2 == 0 ? size.Height / 4 : size.Height / 2);
                tick.Y2 = size.Height;
                tick.Stroke = brush;
                Children.Add(tick);
            }
            span = new Rectangle();
            span.Height = size.Height / 3;
            span.Fill = new SolidColorBrush(ItemKind.AccentColor);
            span.Opacity = 0.5;
            SetTop(span, size.Height - span.Height);
            Children.Add(span);
            MouseLeftButtonUp += OnScaleClick;
        }

        /// <summary>
        /// Marks the span from start over length, in scale units.
        /// </summary>
        public void Show(double start, double length)
        {
            double scale = Width / Maximum;
            SetLeft(span, start * scale);
            span.Width = System.Math.Max(0, length * scale);
        }

        private void OnScaleClick(object sender, MouseButtonEventArgs e)
        {
            double value = e.GetPosition(this).X * Maximum / Width;
            if (RulerChanged != null)
            {
                RulerChanged(this, new ItemChangeArgs(value));
            }
        }
    }
}
