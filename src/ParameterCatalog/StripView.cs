using System.Windows;
using System.Windows.Controls;

namespace ParameterCatalog
{
    /// <summary>
    /// The property strip on the left of a parameter surface. Edits made in it are reported
    /// through PropertyValueChanged.
    /// </summary>
    internal class StripView : StackPanel
    {
        public event BoardLayout.ClipControl.ClipChangedHandler PropertyValueChanged;

        public StripView(Size size)
        {
            Width = size.Width;
            Height = size.Height;
        }

        /// <summary>
        /// Links the strip to the factory whose values it shows.
        /// </summary>
        public void Attach(ParameterFactory factory)
        {
        }
    }
}
