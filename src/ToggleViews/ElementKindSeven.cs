using System.Windows;
using AnimatedLayout;

namespace ToggleViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ElementKindSeven : EffectHostBase
    {
        public ElementKindSeven(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
