using System.Windows;
using AnimatedLayout;

namespace IconViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class BorderStrip : EffectHostBase
    {
        public BorderStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
