using System.Windows;
using AnimatedLayout;

namespace ImageViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ElementKindOne : EffectHostBase
    {
        public ElementKindOne(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
