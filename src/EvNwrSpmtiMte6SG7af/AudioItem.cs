using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;
using Playback;

namespace EvNwrSpmtiMte6SG7af
{
    /// <summary>
    /// An audio file played by a frame or a column, with the animation that times it.
    /// </summary>
    internal partial class AudioItem
    {
        public string File;
        public string Id;
        public string Name;
        public Rect Bounds;
        public bool IsHidden;
        public bool IsSelected;
        public bool IsLoop;
        public Storyboard Animation;
        public Timeline AlternateAnimation;
        public PlaybackClock Clock;
        public PlaybackClock Timing;
        public int AnimationDuration;
        public ItemKind.ItemKind3 AnimationKind;
        public TimeSpan AnimationDelay;
        public List<string> Items = new List<string>();
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();

        public bool HasMarkers { get { return Bookmarks.Count > 0; } }
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Markers { get { return Bookmarks; } set { Bookmarks = value; } }

        // The schedule panel's names for the same values.
        public ItemKind.ItemKind3 RunMode { get { return AnimationKind; } set { AnimationKind = value; } }
        public TimeSpan RemainTime { get { return AnimationDelay; } set { AnimationDelay = value; } }
        public int WaitTime { get { return AnimationDuration; } set { AnimationDuration = value; } }
    }
}
