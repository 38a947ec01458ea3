using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;
using Playback;

namespace Oss0XHpkgAooblGnFAa
{
    /// <summary>
    /// A layout file placed by a label or a column: its grid, its items and the animation that
    /// shows it.
    /// </summary>
    internal partial class LayoutItem
    {
        public string File;
        public string Id;
        public string Name;
        public int Index;
        public Rect PNZA6MwlZ;
        public Size Grid;
        public bool IsHidden;
        public bool IsSelected;
        public bool IsLoop;
        public Storyboard Animation;
        public Timeline AlternateAnimation;
        public PlaybackClock Clock;
        public int AnimationDuration;
        public ItemKind.ItemKind3 AnimationKind;
        public TimeSpan AnimationDelay;
        public Ellnl9pC8TrwFEC2mGo.ItemBase Schedule;
        public List<string> Items = new List<string>();
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();

        public bool HasMarkers { get { return Bookmarks.Count > 0; } }
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Markers { get { return Bookmarks; } set { Bookmarks = value; } }
        public Ellnl9pC8TrwFEC2mGo.ItemBase Node { get { return Schedule; } set { Schedule = value; } }

        // The schedule panel's names for the same values.
        public ItemKind.ItemKind3 RunMode { get { return AnimationKind; } set { AnimationKind = value; } }
        public TimeSpan RemainTime { get { return AnimationDelay; } set { AnimationDelay = value; } }
        public int WaitTime { get { return AnimationDuration; } set { AnimationDuration = value; } }
    }
}
