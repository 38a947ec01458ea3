using System.Windows;
using AnimatedLayout;

namespace ButtonViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class ButtonView : EffectHostBase
    {
        public ButtonView(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
