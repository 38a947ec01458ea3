using System.Windows;
using AnimatedLayout;

namespace CardViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class CardView : EffectHostBase
    {
        public CardView(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
