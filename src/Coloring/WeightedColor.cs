using System.Windows.Media;

namespace Coloring
{
    /// <summary>
    /// A colour with the weight it carries in a transition's colour mix.
    /// </summary>
    internal class WeightedColor
    {
        public WeightedColor(Color color, int weight)
        {
        }
    }
}
