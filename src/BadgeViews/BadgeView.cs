using System.Windows;
using AnimatedLayout;

namespace BadgeViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class BadgeView : EffectHostBase
    {
        public BadgeView(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
