using System.Windows;
using AnimatedLayout;

namespace ListItemViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class CaptionStrip : EffectHostBase
    {
        public CaptionStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
