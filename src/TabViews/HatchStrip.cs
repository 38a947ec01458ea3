using System.Windows;
using AnimatedLayout;

namespace TabViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class HatchStrip : EffectHostBase
    {
        public HatchStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
