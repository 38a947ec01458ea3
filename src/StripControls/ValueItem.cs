using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ItemChanges;

namespace StripControls
{
    /// <summary>
    /// A meter: a bar filled to Value percent of its width. A click sets Value from the clicked
    /// position and raises MeterChanged with it.
    /// </summary>
    internal class ValueItem : Canvas
    {
        public delegate void MeterHandler(object sender, ItemChangeArgs e);

        public event MeterHandler MeterChanged;

        /// <summary>
        /// The filled share, 0 to 100.
        /// </summary>
        public double Value;

        private readonly Rectangle frame;
        private readonly Rectangle bar;

        public ValueItem(Size size, Brush fill, Brush outline)
        {
            Width = size.Width;
            Height = size.Height;
            Background = Brushes.Transparent;
            bar = new Rectangle();
            bar.Fill = fill;
            bar.Height = size.Height;
            Children.Add(bar);
            frame = new Rectangle();
            frame.Stroke = outline;
            frame.Width = size.Width;
            frame.Height = size.Height;
            Children.Add(frame);
            MouseLeftButtonUp += OnMeterClick;
            ShowValue();
        }

        /// <summary>
        /// Takes the width; the bar keeps its share.
        /// </summary>
        public void XbuHHLI1P(double width)
        {
            Width = width;
            frame.Width = width;
            ShowValue();
        }

        private void ShowValue()
        {
            bar.Width = Width * Value / 100;
        }

        private void OnMeterClick(object sender, MouseButtonEventArgs e)
        {
            Value = Math.Max(0, Math.Min(100, e.GetPosition(this).X * 100 / Width));
            ShowValue();
            if (MeterChanged != null) MeterChanged(this, new ItemChangeArgs(Value));
        }
    }
}
