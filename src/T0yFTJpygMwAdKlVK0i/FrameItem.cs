using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using App.Tree;
using Playback;

namespace T0yFTJpygMwAdKlVK0i
{
    /// <summary>
    /// A frame on a slide group or in a box: a document shown in a rectangle, with its clock,
    /// schedule and the audio items it holds.
    /// </summary>
    internal partial class FrameItem
    {
        public string Name;
        public Rect Bounds;
        public bool IsHitTestVisible;
        public bool IsEnabled;
        public string DocumentTitle;
        public string DocumentPath;
        public PhotoSlideshow.SlideDescriptor Descriptor = new PhotoSlideshow.SlideDescriptor();
        public string StoryboardXaml;
        public string GiQK26DTN;
        public bool IsLoaded;
        public bool HasFailed;
        public bool IsReady;
        public bool IsSelected;
        public bool IsLoop;
        public Timeline OpacityAnimation;
        public PlaybackClock Clock;
        public PlaybackClock Timing;
        public int RepeatCount;
        public ItemKind.ItemKind3 PageSource;
        public TimeSpan ElapsedTime;
        public Image PreviewImage;
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>();
        public List<ak.Annotation> Annotations = new List<ak.Annotation>();
        public List<object> Children = new List<object>();

        // The schedule panel's names for the same values.
        public ItemKind.ItemKind3 RunMode { get { return PageSource; } set { PageSource = value; } }
        public TimeSpan RemainTime { get { return ElapsedTime; } set { ElapsedTime = value; } }
        public int WaitTime { get { return RepeatCount; } set { RepeatCount = value; } }

        // The package reader's names for the same values.
        public string N0qRbw28t { get { return StoryboardXaml; } set { StoryboardXaml = value; } }
        public List<aWxYNZ3p4hHY1i4wbrF.Bookmark> UcWqAii7q { get { return Bookmarks; } set { Bookmarks = value; } }
        public List<object> lV5pRW9rP { get { return Children; } set { Children = value; } }
        public Rect drs5y3v0Z { get { return Bounds; } set { Bounds = value; } }
        public string BqqUuAPO8 { get { return Name; } set { Name = value; } }
        public bool jMoX1YcTR { get { return IsHitTestVisible; } set { IsHitTestVisible = value; } }
        public bool VvrHGfBnY { get { return IsEnabled; } set { IsEnabled = value; } }
        public string VHZt1XHjj { get { return DocumentPath; } set { DocumentPath = value; } }
        public string uJqs2BcjC { get { return DocumentTitle; } set { DocumentTitle = value; } }
    }
}
