using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pickers
{
    /// <summary>
    /// A picker panel in the given brush. It tells its listeners when it is shown or hidden.
    /// </summary>
    internal class TimePicker : Canvas
    {
        public delegate void VisibilityChangedHandler(object sender, EventArgs e);

        public event VisibilityChangedHandler VisibilityChanged;

        public TimePicker(Brush background)
        {
            Background = background;
            IsVisibleChanged += (sender, e) => VisibilityChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
