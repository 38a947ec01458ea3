using System.Windows;
using AnimatedLayout;

namespace SliderViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class DotStrip : EffectHostBase
    {
        public DotStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
