using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using App.Tree;
using Playback;

namespace FrameItems
{
    /// <summary>
    /// A frame on a slide group or in a box: a document shown in a rectangle, with its clock,
    /// schedule and the audio items it holds.
    /// </summary>
    internal partial class FrameItem : CardItem
    {
        public bool IsHitTestVisible;
        public bool IsEnabled;
        public string DocumentTitle;
        public string DocumentPath;
        public PhotoSlideshow.SlideDescriptor Descriptor = new PhotoSlideshow.SlideDescriptor();
        public string GiQK26DTN;
        public bool IsReady;
        public Timeline OpacityAnimation;
        public PlaybackClock Timing;

        // The package's names for the schedule values.
        public int RepeatCount { get { return AnimationDuration; } set { AnimationDuration = value; } }
        public ItemKind.ItemKind3 PageSource { get { return AnimationKind; } set { AnimationKind = value; } }
        public TimeSpan ElapsedTime { get { return AnimationDelay; } set { AnimationDelay = value; } }

        // The package reader's names for the same values.
    }
}
