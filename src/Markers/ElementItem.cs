using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using AnimatedLayout;
using ElementModels;

namespace Markers
{
    /// <summary>
    /// A text element made of runs, with its font settings and storyboard: the editing form kept
    /// by the manifest loader in edit mode, and the base of the playable FifthGroupEntry.
    /// </summary>
    internal partial class ElementItem
    {
        public string Name;
        public string Id;
        public string ElementType;
        public string FontFamily;
        public string FontSize;
        public string TextAlignment;
        public Color TextColor;
        public Rect Bounds;
        public Brush Background;
        public double Opacity = 1;
        public double TransitionDuration;
        public bool Visible = true;
        public bool AutoPlay;
        public bool IsHidden;
        public bool IsExcluded;
        public string Border;
        public string Effect;
        public List<string> Decorations = new List<string>();
        public List<XmlNode> StoryboardNodes = new List<XmlNode>();
        public Storyboard Storyboard;
        public FrameworkElement Host;
        public List<Run> Runs = new List<Run>();
        public List<AnimationBase> Animations = new List<AnimationBase>();
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();
        public Ellnl9pC8TrwFEC2mGo.ItemBase Schedule;
        public App.Layout.AnimationController Transition;
        public UIElement Visual;

        // Names the package reader and the layout helpers use for the same values.
        public Ellnl9pC8TrwFEC2mGo.ItemBase MnmKm5DXy { get { return Schedule; } set { Schedule = value; } }
        public List<string> dfPxSnCR2 { get { return Decorations; } set { Decorations = value; } }
        public Storyboard BcJThHtcl { get { return Storyboard; } set { Storyboard = value; } }
        public FrameworkElement i0HbgI3J0 { get { return Host; } set { Host = value; } }
        public string ojJCxcUsn { get { return Effect; } set { Effect = value; } }
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bo2GswjBq { get { return Bookmarks; } set { Bookmarks = value; } }
        public string hE1RF4PGs { get { return Name; } set { Name = value; } }
        public string tT3sDY6jO { get { return ElementType; } set { ElementType = value; } }
        public string jweel02eI { get { return FontSize; } set { FontSize = value; } }
        public string YEyuaYdqm { get { return TextAlignment; } set { TextAlignment = value; } }
        public Rect AZcNHCtkG { get { return Bounds; } set { Bounds = value; } }
        public Brush vGDrYoc8S { get { return Background; } set { Background = value; } }
        public double G8KIcihOV { get { return Opacity; } set { Opacity = value; } }

        /// <summary>
        /// The longest run among the element's storyboard and animations.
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
        /// Begins the storyboard on the element's visual and points the animations at it.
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
