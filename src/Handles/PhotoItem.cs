using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using AnimatedLayout;
using ElementModels;

namespace Handles
{
    /// <summary>
    /// A picture on a column or in a group: the editing form kept by the manifest loader in edit
    /// mode, and the base of the playable BitmapItem.
    /// </summary>
    internal partial class PhotoItem
    {
        public string Name;
        public string Id;
        public Rect Bounds;
        public string File;
        public string OriginalFile;
        public string Folder;
        public Brush Background;
        public double Opacity = 1;
        public double TransitionDuration;
        public bool Visible = true;
        public bool AutoPlay;
        public bool IsHidden;
        public bool IsExcluded;
        public bool IsSkipped;
        public string Border;
        public string Effect;
        public List<XmlNode> AnimationNodes = new List<XmlNode>();
        public List<AnimationBase> Animations = new List<AnimationBase>();
        public Ellnl9pC8TrwFEC2mGo.ItemBase Schedule;
        public App.Layout.AnimationController Transition;
        public UIElement Visual;
        public bool x3Jnsa2Sc;
        public bool okfovB56O;

        // Names the package reader and the layout helpers use for the same values.
        public Ellnl9pC8TrwFEC2mGo.ItemBase bkb { get { return Schedule; } set { Schedule = value; } }
        public Ellnl9pC8TrwFEC2mGo.ItemBase Node { get { return Schedule; } set { Schedule = value; } }

        /// <summary>
        /// The longest run of the item's animations.
        /// </summary>
        public TimeSpan GetDuration()
        {
            TimeSpan longest = TimeSpan.Zero;
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null && animation.Timing.Duration > longest)
                    longest = animation.Timing.Duration;
            }
            return longest;
        }

        /// <summary>
        /// Points every animation at the item's visual and reads the visual's current values, so
        /// the animations start from where the item is drawn on the host's canvas.
        /// </summary>
        public void Start(PlaybackContext context)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation == null) continue;
                animation.TargetObject = Visual;
                AnimationBase.Refresh(animation);
            }
        }
    }
}
