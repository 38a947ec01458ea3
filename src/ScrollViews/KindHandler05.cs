using System.Windows;
using AnimatedLayout;

namespace ScrollViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class KindHandler05 : EffectHostBase
    {
        public KindHandler05(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
