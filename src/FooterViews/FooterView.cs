using System.Windows;
using AnimatedLayout;

namespace FooterViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class FooterView : EffectHostBase
    {
        public FooterView(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
