using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;
using ElementModels;

namespace LabelItems
{
    internal partial class LabelItem
    {
        public bool IsEnabled = true;
        public bool IsHitTestVisible = true;
        public bool bit;
        public Storyboard IntroStoryboard { get { return MainStoryboard; } set { MainStoryboard = value; } }
        public List<AnimationBase> Animations = new List<AnimationBase>();
        public ScalableBlocks.ScalableItem Lane { get { return Track; } set { Track = value; } }
        public UIElement TextElement { get { return Target; } set { Target = value; } }

        /// <summary>
        /// Sets the label up for showing: its card, and its clock from the start.
        /// </summary>
        public void Initialize()
        {
            Prepare();
            if (Clock != null)
                Clock.Restart();
        }

        /// <summary>
        /// The label's flag for a setting: whether it shows its text.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection setting)
        {
            return Text;
        }

        /// <summary>
        /// Writes the flag GetFlag reads.
        /// </summary>
        public void SetFlag(ItemKind.ClipDirection setting, bool flag)
        {
            Text = flag;
        }

        /// <summary>
        /// A copy with its own lists and no card.
        /// </summary>
        public LabelItem Clone()
        {
            LabelItem copy = (LabelItem)CopyCard();
            copy.AttachedItems = new List<ScheduleBookmarks.Bookmark>(AttachedItems);
            copy.Animations = new List<AnimationBase>(Animations);
            return copy;
        }
    }
}
