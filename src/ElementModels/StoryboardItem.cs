using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using System.Xml;
using AnimatedLayout;

namespace ElementModels
{
    /// <summary>
    /// What overlays and text elements share: a storyboard of their own that plays along with
    /// their animations, and the decorations and bookmarks they carry.
    /// </summary>
    internal abstract class StoryboardItem : SceneItem
    {
        public bool AutoPlay;
        public List<string> Decorations = new List<string>();
        public List<XmlNode> StoryboardNodes = new List<XmlNode>();
        public Storyboard Storyboard;
        public FrameworkElement Host;
        public List<ScheduleBookmarks.Bookmark> Bookmarks = new List<ScheduleBookmarks.Bookmark>();

        public Storyboard MainStoryboard { get { return Storyboard; } set { Storyboard = value; } }

        /// <summary>
        /// Builds the item's visual at its bounds.
        /// </summary>
        public abstract void CreateVisual();

        public override void Prepare()
        {
            if (Visual == null)
                CreateVisual();
            IsPrepared = true;
        }

        /// <summary>
        /// The longest run among the item's storyboard and animations.
        /// </summary>
        public override TimeSpan GetDuration()
        {
            TimeSpan longest = base.GetDuration();
            if (Storyboard != null && Storyboard.Duration.HasTimeSpan && Storyboard.Duration.TimeSpan > longest)
                longest = Storyboard.Duration.TimeSpan;
            return longest;
        }

        /// <summary>
        /// Begins the storyboard on the item's visual and points the animations at it.
        /// </summary>
        public override void Start(PlaybackContext context)
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (Storyboard != null && element != null)
                Storyboard.Begin(element, true);
            base.Start(context);
        }

        /// <summary>
        /// A copy with its own lists and no visual.
        /// </summary>
        protected StoryboardItem CopyWithLists()
        {
            StoryboardItem copy = (StoryboardItem)MemberwiseClone();
            copy.Visual = null;
            copy.Decorations = new List<string>(Decorations);
            copy.StoryboardNodes = new List<XmlNode>(StoryboardNodes);
            copy.Animations = new List<AnimationBase>(Animations);
            copy.Bookmarks = new List<ScheduleBookmarks.Bookmark>(Bookmarks);
            copy.VisibilityEntries = null;
            return copy;
        }

        public override void Stop()
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (Storyboard != null && element != null)
                Storyboard.Stop(element);
            IsStopped = true;
        }
    }
}
