using System.Windows;
using AnimatedLayout;

namespace CanvasViews
{
    /// <summary>
    /// An effect kind played by the host's overlay and storyboards.
    /// </summary>
    internal class CanvasView : EffectHostBase
    {
        public CanvasView(bool createModel, Rect bounds)
            : base(createModel, bounds)
        {
        }
    }
}
