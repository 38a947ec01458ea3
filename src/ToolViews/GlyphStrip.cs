using System.Windows;
using AnimatedLayout;

namespace ToolViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class GlyphStrip : EffectHostBase
    {
        public GlyphStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
