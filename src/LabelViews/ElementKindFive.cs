using System.Windows;
using AnimatedLayout;

namespace LabelViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ElementKindFive : EffectHostBase
    {
        public ElementKindFive(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
