using System.Windows;
using AnimatedLayout;

namespace TooltipViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ElementKindSix : EffectHostBase
    {
        public ElementKindSix(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
