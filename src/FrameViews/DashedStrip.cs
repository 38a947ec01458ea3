using System.Windows;
using AnimatedLayout;

namespace FrameViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class DashedStrip : EffectHostBase
    {
        public DashedStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
