using System.Windows;
using AnimatedLayout;

namespace MenuBarViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ClipStrip : EffectHostBase
    {
        public ClipStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
