using System.Windows;
using AnimatedLayout;

namespace GridViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ArcStrip : EffectHostBase
    {
        public ArcStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
