using System.Windows;
using AnimatedLayout;

namespace StatusViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class KindHandler24 : EffectHostBase
    {
        public KindHandler24(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
