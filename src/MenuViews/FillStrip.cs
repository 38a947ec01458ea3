using System.Windows;
using AnimatedLayout;

namespace MenuViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class FillStrip : EffectHostBase
    {
        public FillStrip(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
