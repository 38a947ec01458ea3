using System.Windows;
using AnimatedLayout;

namespace ProgressViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ElementKindThree : EffectHostBase
    {
        public ElementKindThree(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
