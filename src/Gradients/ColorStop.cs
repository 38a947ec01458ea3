using System.Windows.Media;

namespace Gradients
{
    /// <summary>
    /// One colour swatch of a transition's gradient.
    /// </summary>
    internal class ColorStop
    {
        public ColorStop(Color color)
        {
        }
    }
}
