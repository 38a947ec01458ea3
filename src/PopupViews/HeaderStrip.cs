using System.Windows;
using AnimatedLayout;

namespace PopupViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class HeaderStrip : EffectHostBase
    {
        public HeaderStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
