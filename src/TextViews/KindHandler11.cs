using System.Windows;
using AnimatedLayout;

namespace TextViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class KindHandler11 : EffectHostBase
    {
        public KindHandler11(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
