using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using AnimatedLayout;
using ElementModels;

namespace Effects2
{
    /// <summary>
    /// A drawn overlay (fill, font, foreground and text style) with its own storyboard and
    /// triggers: the editing form kept by the manifest loader in edit mode, and the base of the
    /// playable FourthGroupEntry.
    /// </summary>
    internal partial class OverlayItem
    {
        public string Name;
        public string Id;
        public Rect Bounds;
        public Brush Background;
        public double Opacity = 1;
        public bool Locked;
        public double TransitionDuration;
        public bool Visible = true;
        public bool AutoPlay;
        public bool IsHidden;
        public bool IsExcluded;
        public List<string> Decorations = new List<string>();
        public List<XmlNode> StoryboardNodes = new List<XmlNode>();
        public Storyboard Storyboard;
        public List<object> Triggers;
        public FrameworkElement Host;
        public List<AnimationBase> Animations = new List<AnimationBase>();
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();
        public Ellnl9pC8TrwFEC2mGo.ItemBase Schedule;
        public App.Layout.AnimationController Transition;
        public UIElement Visual;

        // Names the package reader and the layout helpers use for the same values.
        public Ellnl9pC8TrwFEC2mGo.ItemBase Zb5LWl4PG { get { return Schedule; } set { Schedule = value; } }
        public Rect cLtuJ1MMY { get { return Bounds; } set { Bounds = value; } }
        public double yOP7MoMDh { get { return Opacity; } set { Opacity = value; } }

        /// <summary>
        /// The longest run among the overlay's storyboard and animations.
        /// </summary>
        public TimeSpan GetDuration()
        {
            TimeSpan longest = TimeSpan.Zero;
            if (Storyboard != null && Storyboard.Duration.HasTimeSpan)
                longest = Storyboard.Duration.TimeSpan;
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null && animation.Timing.Duration > longest)
                    longest = animation.Timing.Duration;
            }
            return longest;
        }

        /// <summary>
        /// Begins the storyboard on the overlay's visual and points the animations at it.
        /// </summary>
        public void Start(PlaybackContext context)
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (Storyboard != null && element != null)
                Storyboard.Begin(element, true);
            foreach (AnimationBase animation in Animations)
            {
                if (animation == null) continue;
                animation.TargetObject = Visual;
                AnimationBase.Refresh(animation);
            }
        }
    }
}
