using System.Windows;
using AnimatedLayout;

namespace GroupViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class GroupView : EffectHostBase
    {
        public GroupView(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
