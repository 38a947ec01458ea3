using System.Windows;
using AnimatedLayout;

namespace PanelViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ImageStrip : EffectHostBase
    {
        public ImageStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
