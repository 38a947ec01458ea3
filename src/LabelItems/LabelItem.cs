using System.Collections.Generic;
using System.Windows.Media.Animation;
using Playback;

namespace LabelItems
{
    /// <summary>
    /// A label on a slide group or in a box: a picture source shown in a rectangle, with its
    /// animation, schedule and the layout items it holds.
    /// </summary>
    internal partial class LabelItem : CardItem
    {
        public bool Text;
        public bool Style;
        public string SourceFolder;
        public string SourceFile;
        public Storyboard Animation;
        public Timeline AlternateAnimation;
        // The exporter's name for the label's storyboard, which it hands to each layout group.
        public Storyboard Layout { get { return Animation; } set { Animation = value; } }
        public List<ScheduleBookmarks.Bookmark> AttachedItems = new List<ScheduleBookmarks.Bookmark>();

        // The package reader's names for the same values.
    }
}
