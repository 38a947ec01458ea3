using System.Windows;

namespace Shapes
{
    /// <summary>
    /// One named straight segment of a transition path, from Start to End in unit coordinates.
    /// </summary>
    internal class PathSegment2
    {
        public PathSegment2(string name, Point start, Point end)
        {
        }
    }
}
