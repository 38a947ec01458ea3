/*
 * Turns one item object into a list of visibility snapshots, one per key frame, each holding the
 * item's target element, a visibility value, an offset and a time. BuildVisibilityEntries picks a
 * branch by the item's exact runtime type and reads key frames from that item's clock or timeline.
 * It then passes the storyboard's children and the same list to CollectTimelineEntries.
 * CollectVisibilityEntries passes one list to CollectAnimationFrames for every timeline a caller
 * supplies.
 */
using ElementSnapshots;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
namespace AnimationTimelines
{
    internal partial class LayoutHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ElementSnapshot> BuildVisibilityEntries(Storyboard a, object b)
        {
            // A null item yields null rather than an empty list, before the storyboard is looked
            // at.
            if (b == null) return null;
            List<ElementSnapshot> e = new List<ElementSnapshot>();
            // GetType() equality matches only the exact type, so a subclass of any listed type
            // falls through every branch. In these first branches Time is the key frame's own
            // time, and the clock offset is kept apart in Offset.
            if (b.GetType() == typeof(MediaViewer.BoxItem)) { var n = (MediaViewer.BoxItem)b; if (n.Timeline != null && n.Timeline.KeyFrames != null) foreach (var o in n.Timeline.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, n.Target, o.Value); s.Offset = n.Timeline.Offset; s.Time = o.Time; e.Add(s); } }
            if (b.GetType() == typeof(PhotoSlideshow.PhotoSlide)) { var by = (PhotoSlideshow.PhotoSlide)b; if (by.Clock != null && by.Clock.KeyFrames != null) foreach (var o in by.Clock.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, by.Target, o.Value); s.Offset = by.Clock.Offset; s.Time = o.Time; e.Add(s); } }
            if (b.GetType() == typeof(AnimatedLayout.EffectHostBase)) { var dd = (AnimatedLayout.EffectHostBase)b; if (dd.Clock != null && dd.Clock.KeyFrames != null) foreach (var o in dd.Clock.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, dd.Element, o.Value); s.Offset = dd.Clock.Offset; s.Time = o.Time; e.Add(s); } }
            if (b.GetType() == typeof(FrameItems.FrameItem)) { var @do = (FrameItems.FrameItem)b; if (@do.Clock != null && @do.Clock.KeyFrames != null) foreach (var o in @do.Clock.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, @do.Target, o.Value); s.Offset = @do.Clock.Offset; s.Time = o.Time; e.Add(s); } }
            if (b.GetType() == typeof(LabelItems.LabelItem)) { var @if = (LabelItems.LabelItem)b; if (@if.Clock != null && @if.Clock.KeyFrames != null) foreach (var o in @if.Clock.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, @if.Target, o.Value); s.Offset = @if.Clock.Offset; s.Time = o.Time; e.Add(s); } }
            // Unlike the branches above, Time includes the offset: with Clock.Offset 2s and a key
            // frame at 1s, Time is 3s and Offset is 2s.
            if (b.GetType() == typeof(AudioItems.AudioItem))
            {
                var @in = (AudioItems.AudioItem)b;
                // The else pairs with the null check, so the animation below is read only when the
                // clock or its key frames are missing.
                if (@in.Clock != null && @in.Clock.KeyFrames != null) foreach (var o in @in.Clock.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, @in.Target, o.Value); s.Offset = @in.Clock.Offset; s.Time = o.Time + @in.Clock.Offset; e.Add(s); } else
                {
                    // Frames whose value is not a boxed Visibility are skipped, Offset is left
                    // unset, and Time comes straight from the key time.
                    if (@in.VisibilityAnimation != null) foreach (DiscreteObjectKeyFrame @is in @in.VisibilityAnimation.KeyFrames) { if (@is.Value != null && @is.Value.GetType() == typeof(Visibility)) { var nb = (Visibility)@is.Value; var bin = @is.KeyTime; var on = bin.TimeSpan; var vbj = new ElementSnapshot(UIElement.VisibilityProperty, @in.Target, nb); vbj.Time = on; e.Add(vbj); } }
                }
            }
            // Same shape as the AudioItem branch, including the offset added into Time.
            if (b.GetType() == typeof(LayoutItems.LayoutItem))
            {
                var @or = (LayoutItems.LayoutItem)b;
                if (@or.Clock != null && @or.Clock.KeyFrames != null) foreach (var o in @or.Clock.KeyFrames) { var s = new ElementSnapshot(UIElement.VisibilityProperty, @or.Target, o.Value); s.Offset = @or.Clock.Offset; s.Time = o.Time + @or.Clock.Offset; e.Add(s); } else
                {
                    if (@or.VisibilityAnimation != null) foreach (DiscreteObjectKeyFrame @is in @or.VisibilityAnimation.KeyFrames) { if (@is.Value != null && @is.Value.GetType() == typeof(Visibility)) { var nb = (Visibility)@is.Value; var bin = @is.KeyTime; var on = bin.TimeSpan; var vbj = new ElementSnapshot(UIElement.VisibilityProperty, @or.Target, nb); vbj.Time = on; e.Add(vbj); } }
                }
            }
            // With no storyboard, an empty result becomes null. With a storyboard, the list is
            // returned even if it stays empty.
            if (a == null && e.Count < 1) return null;
            if (a == null) return e;
            CollectTimelineEntries(a.Children.ToList(), b, e);
            return e;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ElementSnapshot> CollectVisibilityEntries(List<Timeline> timelines, object a, object b)
        {
            // A null item or null timeline list gives null, while an empty timeline list gives an
            // empty list.
            if (a == null || timelines == null) return null;
            List<ElementSnapshot> e = new List<ElementSnapshot>();
            // Every call gets the same list, so whatever each timeline contributes ends up in one
            // result.
            foreach (var n in timelines) { CollectAnimationFrames(n, a, b, e); }
            return e;
        }

    }
}
