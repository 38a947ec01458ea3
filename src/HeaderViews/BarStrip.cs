using System.Windows;
using AnimatedLayout;

namespace HeaderViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class BarStrip : EffectHostBase
    {
        public BarStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
