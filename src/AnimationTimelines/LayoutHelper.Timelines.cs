/*
 * Works out target objects and timing for WPF key-frame animations used by the layout helpers.
 * CloneWithResolvedTarget copies a timeline and points the copy at the matching object on another
 * element, registering that object through ChartItem. The lookup methods find which timeline in a
 * list owns a given key frame and which dependency property it animates. The timing methods scan
 * key times to find the earliest key time, the latest key time, or the latest end time once a
 * timeline's BeginTime is added. Every type test uses exact GetType() equality, so subclasses of
 * the listed animation, key-frame and element types are not matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using AnimatedLayout;
using PhotoSlideshow;
using App.Tree;
using static App.Tree.ItemKind;
using LabelItems;
using AnimationTargets;
using Bitmaps;
using NameRegistry;
using FrameItems;
using ShapeEntries;
using TextEntries;
using Albums;

namespace AnimationTimelines
{
    internal partial class LayoutHelper
    {
        /// <summary>
        /// Returns a clone of source whose Storyboard.TargetName points at the matching object
        /// inside targetElement. It returns the original source unchanged if any argument is null,
        /// if the clone's current target name has no ChartItem, or if a gradient stop or brush
        /// branch finds nothing. Other timeline types, and double animations whose property can't
        /// be read from targetElement, come back as the clone with its copied target name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Timeline CloneWithResolvedTarget(Timeline source, object sourceElement, object targetElement)
        {
            if (sourceElement == null || targetElement == null || source == null) return source;
            // The target name is read from the clone, not from source, so the Storyboard attached
            // properties set on source must carry over into the copy.
            var clone = source.Clone();
            var targetName = Storyboard.GetTargetName(clone);
            var chartItem = ChartItem.FindByName(targetName);
            if (chartItem == null) return source;
            // This default is used when sourceElement is neither entry type. Its State then
            // decides which color and gradient-offset branches fall back to returning source.
            AnimationTarget target = new AnimationTarget();
            if (sourceElement.GetType() == typeof(FourthGroupEntry))
                target = ((FourthGroupEntry)sourceElement).ResolveTarget(chartItem);
            else if (sourceElement.GetType() == typeof(FifthGroupEntry))
                target = ((FifthGroupEntry)sourceElement).ResolveTarget(chartItem);
            // Double animations split on the first path parameter. GradientStop.OffsetProperty
            // must resolve to a gradient stop; any other property is read from targetElement
            // directly.
            if (clone.GetType() == typeof(DoubleAnimationUsingKeyFrames))
            {
                var path = Storyboard.GetTargetProperty(clone);
                var property = (DependencyProperty)path.PathParameters[0];
                if (property == GradientStop.OffsetProperty)
                {
                    // An offset animation is kept only when the resolved target is a gradient
                    // stop. Any other state returns source, because there is no stop to retarget.
                    if (target.State == ResolveState.GradientStop)
                    {
                        GradientStop stop = null;
                        // The branch is chosen from sourceElement's type but the cast is applied
                        // to targetElement, so both are expected to be the same entry type;
                        // otherwise the cast throws InvalidCastException.
                        if (sourceElement.GetType() == typeof(FourthGroupEntry))
                            stop = ((FourthGroupEntry)targetElement).FindGradientStop(target);
                        else if (sourceElement.GetType() == typeof(FifthGroupEntry))
                            stop = ((FifthGroupEntry)targetElement).FindGradientStop(target);
                        if (stop != null)
                        {
                            // The object is wrapped in a new ChartItem only if it has no
                            // registered name yet. The name is then read again, so an object seen
                            // before reuses its existing entry instead of adding a duplicate.
                            if (ChartItem.GetRegisteredName(stop) == null) ChartItem.bft.Add(new ChartItem(stop));
                            var registeredName = ChartItem.GetRegisteredName(stop);
                            // If the name is still null after adding, the clone keeps the target
                            // name it copied from source.
                            if (registeredName != null) Storyboard.SetTargetName(clone, registeredName);
                        }
                        else return source;
                    }
                    else return source;
                }
                else
                {
                    // These tests are separate ifs rather than else-ifs, but exact type equality
                    // lets at most one of them match. Each reader receives the dependency property
                    // taken from the path.
                    object animated = null;
                    if (targetElement.GetType() == typeof(PhotoSlide))
                        animated = ((PhotoSlide)targetElement).ReadProperty(property);
                    if (targetElement.GetType() == typeof(EffectHostBase))
                        animated = ((EffectHostBase)targetElement).ResolveVisibility(property);
                    if (targetElement.GetType() == typeof(FrameItem))
                        animated = ((FrameItem)targetElement).ReadProperty(property);
                    if (targetElement.GetType() == typeof(LabelItem))
                        animated = ((LabelItem)targetElement).ReadProperty(property);
                    if (targetElement.GetType() == typeof(PhotoAlbum))
                        animated = ((PhotoAlbum)targetElement).ReadProperty(property);
                    if (targetElement.GetType() == typeof(BitmapItem))
                        animated = ((BitmapItem)targetElement).ReadProperty(property);
                    if (targetElement.GetType() == typeof(FourthGroupEntry))
                        animated = ((FourthGroupEntry)targetElement).ReadProperty(property);
                    if (targetElement.GetType() == typeof(FifthGroupEntry))
                        animated = ((FifthGroupEntry)targetElement).ReadProperty(property);
                    // When no reader matched or the reader returned null, the clone is returned
                    // with its original target name.
                    if (animated != null)
                    {
                        if (ChartItem.GetRegisteredName(animated) == null) ChartItem.bft.Add(new ChartItem(animated));
                        var registeredName = ChartItem.GetRegisteredName(animated);
                        if (registeredName != null) Storyboard.SetTargetName(clone, registeredName);
                    }
                }
            }
            else if (clone.GetType() == typeof(ColorAnimationUsingKeyFrames))
            {
                // Color animations map the resolved state to an object: Foreground reads
                // GetBrush(true), Background reads GetBrush(false), and GradientStop looks up the
                // stop. Any other state returns source.
                if (target.State == ResolveState.Foreground)
                {
                    Brush brush = null;
                    if (sourceElement.GetType() == typeof(FourthGroupEntry))
                        brush = ((FourthGroupEntry)targetElement).GetBrush(true);
                    else if (sourceElement.GetType() == typeof(FifthGroupEntry))
                        brush = ((FifthGroupEntry)targetElement).GetBrush(true);
                    if (brush != null)
                    {
                        if (ChartItem.GetRegisteredName(brush) == null) ChartItem.bft.Add(new ChartItem(brush));
                        var registeredName = ChartItem.GetRegisteredName(brush);
                        if (registeredName != null) Storyboard.SetTargetName(clone, registeredName);
                    }
                    else return source;
                }
                else if (target.State == ResolveState.Background)
                {
                    Brush brush = null;
                    if (sourceElement.GetType() == typeof(FourthGroupEntry))
                        brush = ((FourthGroupEntry)targetElement).GetBrush(false);
                    else if (sourceElement.GetType() == typeof(FifthGroupEntry))
                        brush = ((FifthGroupEntry)targetElement).GetBrush(false);
                    if (brush != null)
                    {
                        if (ChartItem.GetRegisteredName(brush) == null) ChartItem.bft.Add(new ChartItem(brush));
                        var registeredName = ChartItem.GetRegisteredName(brush);
                        if (registeredName != null) Storyboard.SetTargetName(clone, registeredName);
                    }
                    else return source;
                }
                else if (target.State == ResolveState.GradientStop)
                {
                    GradientStop stop = null;
                    if (sourceElement.GetType() == typeof(FourthGroupEntry))
                        stop = ((FourthGroupEntry)targetElement).FindGradientStop(target);
                    else if (sourceElement.GetType() == typeof(FifthGroupEntry))
                        stop = ((FifthGroupEntry)targetElement).FindGradientStop(target);
                    if (stop != null)
                    {
                        if (ChartItem.GetRegisteredName(stop) == null) ChartItem.bft.Add(new ChartItem(stop));
                        var registeredName = ChartItem.GetRegisteredName(stop);
                        if (registeredName != null) Storyboard.SetTargetName(clone, registeredName);
                    }
                    else return source;
                }
                else return source;
            }
            // Reached after a successful retarget, after a double animation whose object couldn't
            // be read, or for any timeline that is neither a double nor a color key-frame
            // animation.
            return clone;
        }

        /// <summary>
        /// Returns the string form of the dependency property animated by the first timeline whose
        /// key frames contain keyFrame, or null if no timeline does. Only spline and easing double
        /// and color key frames are matched; linear and discrete frames always give null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindConflictingPropertyName(List<Timeline> timelines, object keyFrame)
        {
            foreach (var timeline in timelines)
            {
                // Both the timeline kind and the key-frame kind must agree, so a double key frame
                // is never searched for in a color animation.
                if (timeline.GetType() == typeof(DoubleAnimationUsingKeyFrames) && (keyFrame.GetType() == typeof(SplineDoubleKeyFrame) || keyFrame.GetType() == typeof(EasingDoubleKeyFrame)))
                {
                    var animation = (DoubleAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Contains((DoubleKeyFrame)keyFrame))
                    {
                        var path = Storyboard.GetTargetProperty(timeline);
                        // Only the first path parameter is used, so a multi-step property path
                        // reports just its first property.
                        var property = (DependencyProperty)path.PathParameters[0];
                        return property.ToString();
                    }
                }
                else if (timeline.GetType() == typeof(ColorAnimationUsingKeyFrames) && (keyFrame.GetType() == typeof(SplineColorKeyFrame) || keyFrame.GetType() == typeof(EasingColorKeyFrame)))
                {
                    var animation = (ColorAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Contains((ColorKeyFrame)keyFrame))
                    {
                        var path = Storyboard.GetTargetProperty(timeline);
                        var property = (DependencyProperty)path.PathParameters[0];
                        return property.ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the smallest key time in one timeline, ignoring BeginTime. For key times 2s,
        /// 0.5s and 1s the result is 0.5s. An empty timeline, or one that is not a double, color or
        /// object key-frame animation, gives TimeSpan.MaxValue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TimeSpan GetEarliestKeyTime(Timeline timeline)
        {
            var earliest = TimeSpan.MaxValue;
            if (timeline.GetType() == typeof(DoubleAnimationUsingKeyFrames))
            {
                var animation = (DoubleAnimationUsingKeyFrames)timeline;
                if (animation.KeyFrames.Count > 0)
                {
                    // The scan starts from the first frame rather than from MaxValue, so one frame
                    // is enough to produce a result. KeyTime.TimeSpan throws
                    // InvalidOperationException for uniform, paced or percent key times, so every
                    // frame must use a TimeSpan key time.
                    var first = animation.KeyFrames[0].KeyTime.TimeSpan;
                    for (int i = 1; i < animation.KeyFrames.Count; i++)
                    {
                        if (first > animation.KeyFrames[i].KeyTime.TimeSpan) first = animation.KeyFrames[i].KeyTime.TimeSpan;
                    }
                    // Because earliest still holds MaxValue here, this comparison takes first
                    // unless first is itself MaxValue.
                    if (earliest > first) earliest = first;
                }
            }
            if (timeline.GetType() == typeof(ColorAnimationUsingKeyFrames))
            {
                var animation = (ColorAnimationUsingKeyFrames)timeline;
                if (animation.KeyFrames.Count > 0)
                {
                    var first = animation.KeyFrames[0].KeyTime.TimeSpan;
                    for (int i = 1; i < animation.KeyFrames.Count; i++)
                    {
                        if (first > animation.KeyFrames[i].KeyTime.TimeSpan) first = animation.KeyFrames[i].KeyTime.TimeSpan;
                    }
                    if (earliest > first) earliest = first;
                }
            }
            if (timeline.GetType() == typeof(ObjectAnimationUsingKeyFrames))
            {
                var animation = (ObjectAnimationUsingKeyFrames)timeline;
                if (animation.KeyFrames.Count > 0)
                {
                    var first = animation.KeyFrames[0].KeyTime.TimeSpan;
                    for (int i = 1; i < animation.KeyFrames.Count; i++)
                    {
                        if (first > animation.KeyFrames[i].KeyTime.TimeSpan) first = animation.KeyFrames[i].KeyTime.TimeSpan;
                    }
                    if (earliest > first) earliest = first;
                }
            }
            // Exact type equality lets at most one of the three blocks run, so this is the minimum
            // of that block's frames.
            return earliest;
        }

        /// <summary>
        /// Returns the minimum of GetEarliestKeyTime over all timelines. Timelines with no key
        /// frames contribute MaxValue and never lower the result. An empty list gives
        /// TimeSpan.MaxValue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TimeSpan GetEarliestTimelineTime(List<Timeline> timelines)
        {
            var earliest = TimeSpan.MaxValue;
            foreach (var timeline in timelines)
            {
                var time = GetEarliestKeyTime(timeline);
                if (earliest > time) earliest = time;
            }
            return earliest;
        }

        /// <summary>
        /// Returns the latest point at which any key-frame timeline ends, measured as its largest
        /// key time plus its BeginTime. For key times 1s and 3s with BeginTime 2s, the timeline
        /// ends at 5s. Timelines with no frames, or of other types, are skipped, and an empty list
        /// gives TimeSpan.MinValue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TimeSpan GetLatestEndTime(List<Timeline> timelines)
        {
            var latest = TimeSpan.MinValue;
            foreach (var timeline in timelines)
            {
                if (timeline.GetType() == typeof(DoubleAnimationUsingKeyFrames))
                {
                    var animation = (DoubleAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Count > 0)
                    {
                        var last = animation.KeyFrames[0].KeyTime.TimeSpan;
                        for (int i = 1; i < animation.KeyFrames.Count; i++)
                        {
                            if (last < animation.KeyFrames[i].KeyTime.TimeSpan) last = animation.KeyFrames[i].KeyTime.TimeSpan;
                        }
                        // BeginTime is a nullable TimeSpan and .Value throws
                        // InvalidOperationException when it is null, so every key-frame timeline
                        // with frames must have a begin time set. This offset is what separates
                        // this result from GetLatestKeyTime.
                        last += animation.BeginTime.Value;
                        if (latest < last) latest = last;
                    }
                }
                if (timeline.GetType() == typeof(ColorAnimationUsingKeyFrames))
                {
                    var animation = (ColorAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Count > 0)
                    {
                        var last = animation.KeyFrames[0].KeyTime.TimeSpan;
                        for (int i = 1; i < animation.KeyFrames.Count; i++)
                        {
                            if (last < animation.KeyFrames[i].KeyTime.TimeSpan) last = animation.KeyFrames[i].KeyTime.TimeSpan;
                        }
                        last += animation.BeginTime.Value;
                        if (latest < last) latest = last;
                    }
                }
                if (timeline.GetType() == typeof(ObjectAnimationUsingKeyFrames))
                {
                    var animation = (ObjectAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Count > 0)
                    {
                        var last = animation.KeyFrames[0].KeyTime.TimeSpan;
                        for (int i = 1; i < animation.KeyFrames.Count; i++)
                        {
                            if (last < animation.KeyFrames[i].KeyTime.TimeSpan) last = animation.KeyFrames[i].KeyTime.TimeSpan;
                        }
                        last += animation.BeginTime.Value;
                        if (latest < last) latest = last;
                    }
                }
            }
            // Callers get TimeSpan.MinValue when nothing contributed, which is smaller than any
            // real end time.
            return latest;
        }

        /// <summary>
        /// Returns the first timeline whose key-frame collection contains keyFrame, or null. Unlike
        /// FindConflictingPropertyName, it also matches DiscreteObjectKeyFrame inside object
        /// animations and returns null for null arguments. Linear and discrete double or color
        /// frames are still not found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Timeline FindTimelineForKeyFrame(List<Timeline> timelines, object keyFrame)
        {
            if (keyFrame == null || timelines == null) return null;
            foreach (var timeline in timelines)
            {
                // The key frame is cast only after both types match, so the Contains call never
                // receives a frame of the wrong collection type.
                if ((keyFrame.GetType() == typeof(SplineDoubleKeyFrame) || keyFrame.GetType() == typeof(EasingDoubleKeyFrame)) && timeline.GetType() == typeof(DoubleAnimationUsingKeyFrames))
                {
                    var animation = (DoubleAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Contains((DoubleKeyFrame)keyFrame))
                        return timeline;
                }
                else if ((keyFrame.GetType() == typeof(SplineColorKeyFrame) || keyFrame.GetType() == typeof(EasingColorKeyFrame)) && timeline.GetType() == typeof(ColorAnimationUsingKeyFrames))
                {
                    var animation = (ColorAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Contains((ColorKeyFrame)keyFrame))
                        return timeline;
                }
                else if (keyFrame.GetType() == typeof(DiscreteObjectKeyFrame) && timeline.GetType() == typeof(ObjectAnimationUsingKeyFrames))
                {
                    var animation = (ObjectAnimationUsingKeyFrames)timeline;
                    if (animation.KeyFrames.Contains((DiscreteObjectKeyFrame)keyFrame))
                        return timeline;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the largest key time in one timeline without adding BeginTime. The scan starts
        /// from TimeSpan.Zero, so an empty timeline or an unhandled type gives zero. For key times
        /// 0.2s and 1.5s it returns 1.5s.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TimeSpan GetLatestKeyTime(Timeline timeline)
        {
            var latest = TimeSpan.Zero;
            if (timeline.GetType() == typeof(DoubleAnimationUsingKeyFrames))
            {
                var animation = (DoubleAnimationUsingKeyFrames)timeline;
                foreach (DoubleKeyFrame frame in animation.KeyFrames)
                {
                    if (frame.KeyTime.TimeSpan > latest) latest = frame.KeyTime.TimeSpan;
                }
            }
            if (timeline.GetType() == typeof(ColorAnimationUsingKeyFrames))
            {
                var animation = (ColorAnimationUsingKeyFrames)timeline;
                foreach (ColorKeyFrame frame in animation.KeyFrames)
                {
                    if (frame.KeyTime.TimeSpan > latest) latest = frame.KeyTime.TimeSpan;
                }
            }
            if (timeline.GetType() == typeof(ObjectAnimationUsingKeyFrames))
            {
                var animation = (ObjectAnimationUsingKeyFrames)timeline;
                // The foreach casts each frame to DiscreteObjectKeyFrame, so any other
                // ObjectKeyFrame subclass in the collection throws InvalidCastException.
                foreach (DiscreteObjectKeyFrame frame in animation.KeyFrames)
                {
                    if (frame.KeyTime.TimeSpan > latest) latest = frame.KeyTime.TimeSpan;
                }
            }
            return latest;
        }

        /// <summary>
        /// Returns the first dependency property in the timeline's Storyboard.TargetProperty path,
        /// or null when the path has no parameters. A first parameter that is not a
        /// DependencyProperty makes the cast throw InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DependencyProperty GetTargetDependencyProperty(Timeline timeline)
        {
            var path = Storyboard.GetTargetProperty(timeline);
            if (path.PathParameters.Count < 1) return null;
            return (DependencyProperty)path.PathParameters[0];
        }
    }
}
