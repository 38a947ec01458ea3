using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;
using Playback;

namespace FjtKB3prTFIk0D7mdWW
{
    /// <summary>
    /// A label on a slide group or in a box: a picture source shown in a rectangle, with its
    /// animation, schedule and the layout items it holds.
    /// </summary>
    internal partial class LabelItem
    {
        public string Name;
        public Rect Bounds;
        public bool Text;
        public bool Style;
        public string SourceFolder;
        public string SourceFile;
        public string StoryboardXaml;
        public bool IsHidden;
        public bool IsSelected;
        public bool IsLoop;
        public Storyboard Animation;
        public Timeline AlternateAnimation;
        public PlaybackClock Clock;
        public Storyboard Layout;
        public int AnimationDuration;
        public ItemKind.ItemKind3 AnimationKind;
        public TimeSpan AnimationDelay;
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> AttachedItems = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();
        public List<ak.Annotation> Annotations = new List<ak.Annotation>();
        public List<object> Children = new List<object>();

        public bool HasMarkers { get { return Bookmarks.Count > 0; } }
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Markers { get { return Bookmarks; } set { Bookmarks = value; } }

        // The schedule panel's names for the same values.
        public ItemKind.ItemKind3 RunMode { get { return AnimationKind; } set { AnimationKind = value; } }
        public TimeSpan RemainTime { get { return AnimationDelay; } set { AnimationDelay = value; } }
        public int WaitTime { get { return AnimationDuration; } set { AnimationDuration = value; } }

        // The package reader's names for the same values.
        public string N0qRbw28t { get { return StoryboardXaml; } set { StoryboardXaml = value; } }
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> UcWqAii7q { get { return AttachedItems; } set { AttachedItems = value; } }
        public List<object> lV5pRW9rP { get { return Children; } set { Children = value; } }
        public Rect drs5y3v0Z { get { return Bounds; } set { Bounds = value; } }
        public string BqqUuAPO8 { get { return Name; } set { Name = value; } }
        public bool VvrHGfBnY { get { return Text; } set { Text = value; } }
        public bool i0R8HtknT { get { return Style; } set { Style = value; } }
        public string VHZt1XHjj { get { return SourceFolder; } set { SourceFolder = value; } }
        public string jMoX1YcTR { get { return SourceFile; } set { SourceFile = value; } }
    }
}
