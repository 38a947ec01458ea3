using System.Collections.Generic;
using System.Windows;
using ElementModels;

namespace Overlays
{
    /// <summary>
    /// A drawn overlay (fill, font, foreground and text style) with its own storyboard and
    /// triggers: the editing form kept by the manifest loader in edit mode, and the base of the
    /// playable FourthGroupEntry.
    /// </summary>
    internal partial class OverlayItem : StoryboardItem
    {
        public bool Locked;
        public List<object> Triggers;

        // Names the package reader and the layout helpers use for the same values.
    }
}
