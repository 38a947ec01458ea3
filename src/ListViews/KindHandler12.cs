using System.Windows;
using AnimatedLayout;

namespace ListViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class KindHandler12 : EffectHostBase
    {
        public KindHandler12(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
