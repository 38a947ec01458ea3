/*
 * Turns WPF key-frame and path animations attached to layout items into flat lists of snapshots,
 * each pairing a dependency property, the object it acts on and a value. CollectAnimationFrames
 * branches on the timeline's exact runtime type, then on the exact type of the source or element,
 * to find that object through ReadProperty, ResolveVisibility, ResolveTarget, GetBrush or
 * FindGradientStop. GetTimeline and FindTimelinesForTarget fetch the timelines stored on an item,
 * FilterByProperties keeps those aimed at chosen properties, and GetAnimatableProperties lists the
 * properties an item type may animate. Most type tests compare GetType() for equality, so a
 * subclass of a listed type counts as unmatched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace AnimationTimelines
{
    partial class LayoutHelper
    {

        /// <summary>
        /// Appends snapshots for one timeline to list and never removes any. It returns without
        /// adding anything when an argument is null, the timeline is not one of the four handled
        /// animation types, or no target object resolves. Object and path animations read their
        /// target from source, double key-frame animations read it from element, and color
        /// animations resolve the name through source but take the brush or stop from element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static void CollectAnimationFrames(Timeline timeline, object source, object element, List<ElementSnapshots.ElementSnapshot> list) { if (source != null && element != null && timeline != null && list != null) {

                if (timeline.GetType() == typeof(ObjectAnimationUsingKeyFrames)) { ObjectAnimationUsingKeyFrames objectAnimation = (ObjectAnimationUsingKeyFrames)timeline; string targetName = Storyboard.GetTargetName(objectAnimation);

                    PropertyPath propertyPath = Storyboard.GetTargetProperty(objectAnimation);

                    // Requires the target path's first parameter to be a DependencyProperty. An
                    // empty parameter list or another object type makes the index or the cast
                    // throw.
                    DependencyProperty property = (DependencyProperty)propertyPath.PathParameters[0];

                    object target = null;

                    // Only one branch can match because each test is an exact type comparison.
                    // EffectHostBase answers through ResolveVisibility, and every other listed
                    // type answers through ReadProperty.
                    if (source.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                    { target = ((PhotoSlideshow.PhotoSlide)source).ReadProperty(property); } else
    if (source.GetType() == typeof(AnimatedLayout.EffectHostBase))
                    { target = ((AnimatedLayout.EffectHostBase)source).ResolveVisibility(property); } else
    if (source.GetType() == typeof(FrameItems.FrameItem))
                    { target = ((FrameItems.FrameItem)source).ReadProperty(property); } else
    if (source.GetType() == typeof(LabelItems.LabelItem))
                    { target = ((LabelItems.LabelItem)source).ReadProperty(property); } else
    if (source.GetType() == typeof(LayoutItems.LayoutItem))
                    { target = ((LayoutItems.LayoutItem)source).ReadProperty(property); } else
    if (source.GetType() == typeof(AudioItems.AudioItem))
                    { target = ((AudioItems.AudioItem)source).ReadProperty(property); } else
    if (source.GetType() == typeof(Albums.PhotoAlbum))
                    { target = ((Albums.PhotoAlbum)source).ReadProperty(property); } else
    if (source.GetType() == typeof(Bitmaps.BitmapItem))
                    { target = ((Bitmaps.BitmapItem)source).ReadProperty(property); } else
    if (source.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                    { target = ((ShapeEntries.FourthGroupEntry)source).ReadProperty(property); } else
    if (source.GetType() == typeof(TextEntries.FifthGroupEntry))
                    { target = ((TextEntries.FifthGroupEntry)source).ReadProperty(property); }

                    // Either an unlisted source type or a null result from the lookup ends up
                    // here, and in both cases nothing is added.
                    if (target == null) { return; }

                    // Adds one snapshot per key frame in collection order. This branch sets
                    // neither time nor easing on the snapshot.
                    foreach (ObjectKeyFrame keyFrame in objectAnimation.KeyFrames)
                    { ElementSnapshots.ElementSnapshot snapshot = new ElementSnapshots.ElementSnapshot(property, target, keyFrame.Value);

                        // Only Visibility values set IsVisible. Visible gives true, and both
                        // Hidden and Collapsed give false. Any other value type leaves IsVisible
                        // at its default.
                        if (keyFrame.Value.GetType() == typeof(Visibility))
                        {
                            Visibility enumVisibility = (Visibility)keyFrame.Value;
                            if (enumVisibility == Visibility.Visible)
                            {
                                snapshot.IsVisible = true;
                            }
                            else
                            {
                                snapshot.IsVisible = false;
                            }
                        }


                        list.Add(snapshot); }
                } else
                    if (timeline.GetType() == typeof(ColorAnimationUsingKeyFrames)) { ColorAnimationUsingKeyFrames colorAnimation = (ColorAnimationUsingKeyFrames)timeline;

                    // Color animations locate their part by name. A name that
                    // NameRegistry.ChartItem cannot resolve ends the call before the property path
                    // is read.
                    string targetName = Storyboard.GetTargetName(colorAnimation);

                    object namedElement = NameRegistry.ChartItem.FindByName(targetName);

                    if (namedElement == null) { return; }



                    PropertyPath propertyPath = Storyboard.GetTargetProperty(colorAnimation);

                    DependencyProperty property = (DependencyProperty)propertyPath.PathParameters[0];

                    object target = null;

                    // If source is neither entry type, this freshly built target is kept
                    // unchanged, and its State alone decides which branch below runs.
                    AnimationTargets.AnimationTarget animationTarget = new AnimationTargets.AnimationTarget();

                    if (source.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                    { animationTarget = ((ShapeEntries.FourthGroupEntry)source).ResolveTarget(namedElement); } else
    if (source.GetType() == typeof(TextEntries.FifthGroupEntry))
                    { animationTarget = ((TextEntries.FifthGroupEntry)source).ResolveTarget(namedElement); }

                    // None means the named element maps to no paintable part of the source, so no
                    // snapshots are made.
                    if (animationTarget.State == App.Tree.ItemKind.ResolveState.None)
                    { return; }

                    // A foreground target is the brush the element currently paints with:
                    // GetBrush(true) for shapes, or the Foreground of the text entry's
                    // TextControl. A text entry without a TextControl, or any other element type,
                    // ends the call.
                    if (animationTarget.State == App.Tree.ItemKind.ResolveState.Foreground)
                    {
                        if (element.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                        {
                            Brush brus = ((ShapeEntries.FourthGroupEntry)element).GetBrush(true);
                            target = brus;
                        }
                        else
                            if (element.GetType() == typeof(TextEntries.FifthGroupEntry))
                        {
                            if (((TextEntries.FifthGroupEntry)element).TextControl == null) { return; }
                            target = ((TextEntries.FifthGroupEntry)element).TextControl.Foreground;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                        if (animationTarget.State == App.Tree.ItemKind.ResolveState.Background)
                    {

                        // Text entries have no background brush here and stop. Every other element
                        // is cast to FourthGroupEntry, so this branch requires the element to be a
                        // shape entry, and any other type makes the cast throw.
                        if (element.GetType() == typeof(TextEntries.FifthGroupEntry)) { return; }

                        Brush brus = ((ShapeEntries.FourthGroupEntry)element).GetBrush(false);
                        target = brus; }
                    else
                        if (animationTarget.State == App.Tree.ItemKind.ResolveState.GradientStop)
                    {
                        // The stop is located from the resolved animationTarget. Element types
                        // other than the two entries leave target null, and the check below
                        // returns.
                        if (element.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                        { GradientStop gradientStop = ((ShapeEntries.FourthGroupEntry)element).FindGradientStop(animationTarget); target = gradientStop; } else
    if (element.GetType() == typeof(TextEntries.FifthGroupEntry))
                        { GradientStop gradientStop = ((TextEntries.FifthGroupEntry)element).FindGradientStop(animationTarget); target = gradientStop; }
                    }


                    if (target == null) { return; }

                    // Each key frame gives one snapshot that holds the key frame's color.
                    foreach (ColorKeyFrame keyFrame in colorAnimation.KeyFrames)
                    { ElementSnapshots.ElementSnapshot snapshot = new ElementSnapshots.ElementSnapshot(property, target, keyFrame.Value);

                        // Only easing key frames receive a time and easing function, and the time
                        // is absolute: KeyTime 0.5 s with BeginTime 2 s stores 2.5 s. BeginTime
                        // must be non-null, and KeyTime must be a TimeSpan key time, because
                        // reading .TimeSpan from a Uniform or Paced key time throws.
                        if (keyFrame.GetType() == typeof(EasingColorKeyFrame))
                        {
                            snapshot.SetEasing(keyFrame.KeyTime.TimeSpan + colorAnimation.BeginTime.Value, ((EasingColorKeyFrame)keyFrame).EasingFunction);
                        }

                        list.Add(snapshot); }
                } else
                    if (timeline.GetType() == typeof(DoubleAnimationUsingKeyFrames)) { DoubleAnimationUsingKeyFrames doubleAnimation = (DoubleAnimationUsingKeyFrames)timeline;

                    // Double animations target either a gradient stop offset, which needs name
                    // resolution like the color branch, or a plain property read from element.
                    PropertyPath propertyPath = Storyboard.GetTargetProperty(doubleAnimation);

                    DependencyProperty property = (DependencyProperty)propertyPath.PathParameters[0];

                    object target = null;

                    // Offset animations must resolve to the GradientStop state. Foreground or
                    // background results are rejected because a brush has no offset.
                    if (property == GradientStop.OffsetProperty)
                    {
                        string targetName = Storyboard.GetTargetName(doubleAnimation);

                        object namedElement = NameRegistry.ChartItem.FindByName(targetName);

                        if (namedElement == null) { return; }

                        AnimationTargets.AnimationTarget animationTarget = new AnimationTargets.AnimationTarget();

                        if (source.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                        { animationTarget = ((ShapeEntries.FourthGroupEntry)source).ResolveTarget(namedElement); } else
    if (source.GetType() == typeof(TextEntries.FifthGroupEntry))
                        { animationTarget = ((TextEntries.FifthGroupEntry)source).ResolveTarget(namedElement); }

                        if (animationTarget.State != App.Tree.ItemKind.ResolveState.GradientStop)
                        { return; }

                        if (element.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                        { target = ((ShapeEntries.FourthGroupEntry)element).FindGradientStop(animationTarget); } else
    if (element.GetType() == typeof(TextEntries.FifthGroupEntry))
                        { target = ((TextEntries.FifthGroupEntry)element).FindGradientStop(animationTarget); }
                    } else
                    {
                        // These tests are separate ifs rather than an else-if chain, but exact
                        // type equality still lets at most one of them match. LayoutItem and
                        // AudioItem are absent here, so their double animations produce nothing.
                        if (element.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                        { target = ((PhotoSlideshow.PhotoSlide)element).ReadProperty(property); }

                        if (element.GetType() == typeof(AnimatedLayout.EffectHostBase))
                        { target = ((AnimatedLayout.EffectHostBase)element).ResolveVisibility(property); }

                        if (element.GetType() == typeof(FrameItems.FrameItem))
                        { target = ((FrameItems.FrameItem)element).ReadProperty(property); }

                        if (element.GetType() == typeof(LabelItems.LabelItem))
                        { target = ((LabelItems.LabelItem)element).ReadProperty(property); }

                        if (element.GetType() == typeof(Albums.PhotoAlbum))
                        { target = ((Albums.PhotoAlbum)element).ReadProperty(property); }

                        if (element.GetType() == typeof(Bitmaps.BitmapItem))
                        { target = ((Bitmaps.BitmapItem)element).ReadProperty(property); }

                        if (element.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                        { target = ((ShapeEntries.FourthGroupEntry)element).ReadProperty(property); }

                        if (element.GetType() == typeof(TextEntries.FifthGroupEntry))
                        { target = ((TextEntries.FifthGroupEntry)element).ReadProperty(property); }
                    }

                    // The offset path and the plain-property path share this exit when nothing
                    // resolves.
                    if (target == null) { return; }

                    foreach (DoubleKeyFrame keyFrame in doubleAnimation.KeyFrames)
                    { ElementSnapshots.ElementSnapshot snapshot = new ElementSnapshots.ElementSnapshot(property, target, keyFrame.Value);

                        // The same absolute-time rule as the color branch applies here. For
                        // example, KeyTime 1 s with BeginTime 0 s is stored as 1 s.
                        if (keyFrame.GetType() == typeof(EasingDoubleKeyFrame))
                        {
                            snapshot.SetEasing(keyFrame.KeyTime.TimeSpan + doubleAnimation.BeginTime.Value, ((EasingDoubleKeyFrame)keyFrame).EasingFunction);
                        }

                        list.Add(snapshot); }
                } else
                    if (timeline.GetType() == typeof(DoubleAnimationUsingPath)) { DoubleAnimationUsingPath pathAnimation = (DoubleAnimationUsingPath)timeline;
                    // The path geometry is wrapped in a PathNode whose Bounds come from the
                    // geometry before BuildShape runs. Both snapshots below share this node as
                    // their MotionPath.
                    PathGeometry geometry = pathAnimation.PathGeometry; PathEditor.PathNode pathNode = new PathEditor.PathNode(); pathNode.Geometry = geometry; pathNode.Bounds = geometry.Bounds; pathNode.BuildShape();
                    PropertyPath propertyPath = Storyboard.GetTargetProperty(pathAnimation);

                    DependencyProperty property = (DependencyProperty)propertyPath.PathParameters[0];

                    object target = null;

                    // Same lookup as the object branch, but AudioItem and LayoutItem are not
                    // listed, so their path animations add nothing.
                    if (source.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                    { target = ((PhotoSlideshow.PhotoSlide)source).ReadProperty(property); }

                    if (source.GetType() == typeof(AnimatedLayout.EffectHostBase))
                    { target = ((AnimatedLayout.EffectHostBase)source).ResolveVisibility(property); }

                    if (source.GetType() == typeof(FrameItems.FrameItem))
                    { target = ((FrameItems.FrameItem)source).ReadProperty(property); }

                    if (source.GetType() == typeof(LabelItems.LabelItem))
                    { target = ((LabelItems.LabelItem)source).ReadProperty(property); }

                    if (source.GetType() == typeof(Albums.PhotoAlbum))
                    { target = ((Albums.PhotoAlbum)source).ReadProperty(property); }

                    if (source.GetType() == typeof(Bitmaps.BitmapItem))
                    { target = ((Bitmaps.BitmapItem)source).ReadProperty(property); }

                    if (source.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                    { target = ((ShapeEntries.FourthGroupEntry)source).ReadProperty(property); }

                    if (source.GetType() == typeof(TextEntries.FifthGroupEntry))
                    { target = ((TextEntries.FifthGroupEntry)source).ReadProperty(property); }
                    if (target == null) { return; }

                    // A path animation is reduced to two snapshots at the ends of its bounding
                    // box. With bounds X=10, Y=20, width 100 and height 50, an X animation gives
                    // 10 then 110, and a Y animation gives 20 then 70. Every property other than
                    // TranslateTransform.YProperty takes the horizontal extent.
                    double position = pathNode.Bounds.X;

                    if (property == TranslateTransform.YProperty) { position = pathNode.Bounds.Y; }

                    ElementSnapshots.ElementSnapshot startSnapshot = new ElementSnapshots.ElementSnapshot(property, target, position);

                    // The start snapshot sits at BeginTime, which must be non-null.
                    startSnapshot.Time = TimeSpan.Zero + pathAnimation.BeginTime.Value;

                    startSnapshot.MotionPath = pathNode;

                    list.Add(startSnapshot); 

                    position = pathNode.Bounds.Right;

                    if (property == TranslateTransform.YProperty) { position = pathNode.Bounds.Bottom; }

                    ElementSnapshots.ElementSnapshot endSnapshot = new ElementSnapshots.ElementSnapshot(property, target, position);

                    // The end time is Duration plus BeginTime, so Duration must hold a TimeSpan.
                    // Automatic or Forever make the .TimeSpan read throw.
                    endSnapshot.Time = pathAnimation.Duration.TimeSpan + pathAnimation.BeginTime.Value;

                    endSnapshot.MotionPath = pathNode;

                    list.Add(endSnapshot); }

                }
            }

        /// <summary>
        /// Returns the single timeline stored on an item of one of seven exact types. PhotoSlide
        /// gives its opacityAnimation. Every other type, and a null item, gives null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static Timeline GetTimeline(object item) { if (item != null) {

                if (item.GetType() == typeof(MediaViewer.BoxItem)) { return ((MediaViewer.BoxItem)item).Animation; } else
                    if (item.GetType() == typeof(PhotoSlideshow.PhotoSlide)) { return ((PhotoSlideshow.PhotoSlide)item).opacityAnimation; } else
                    if (item.GetType() == typeof(AnimatedLayout.EffectHostBase)) { return ((AnimatedLayout.EffectHostBase)item).FrameAnimation; } else
                    if (item.GetType() == typeof(LabelItems.LabelItem)) { return ((LabelItems.LabelItem)item).Animation; } else 
                    if (item.GetType() == typeof(FrameItems.FrameItem)) { return ((FrameItems.FrameItem)item).Animation; } else
                    if (item.GetType() == typeof(AudioItems.AudioItem)) { return ((AudioItems.AudioItem)item).Animation; } else
                    if (item.GetType() == typeof(LayoutItems.LayoutItem)) { return ((LayoutItems.LayoutItem)item).Animation; } } return null; }

        /// <summary>
        /// Returns the Timelines of the first annotation whose Target equals target, in list order.
        /// It returns null when either argument is null, the item type carries no annotation list,
        /// the list is null, or nothing matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static List<Timeline> FindTimelinesForTarget(object item, object target) { if (item != null && target != null) {


                List<ElementAnnotations.Annotation> annotations = null;


                if (item.GetType() == typeof(PhotoSlideshow.PhotoSlide)) { annotations = ((PhotoSlideshow.PhotoSlide)item).annotations; } else
                    if (item.GetType() == typeof(LabelItems.LabelItem)) { annotations = ((LabelItems.LabelItem)item).Annotations; } else
                    if (item.GetType() == typeof(FrameItems.FrameItem)) { annotations = ((FrameItems.FrameItem)item).Annotations; } else
                    if (item.GetType() == typeof(Albums.PhotoAlbum)) { annotations = ((Albums.PhotoAlbum)item).Annotations; } else
                    if (AnimatedLayout.EffectHostBase.IsKnownType(item)) { annotations = ((AnimatedLayout.EffectHostBase)item).Annotations; }

                if (annotations != null)
                {

                    foreach (ElementAnnotations.Annotation annotation in annotations)
                    {

                        if (annotation.Target == target)
                        { return annotation.Timelines; } } } }

                return null; }

        /// <summary>
        /// Keeps, in their original order, only the timelines whose first target-path parameter is
        /// one of the listed properties. The result is always a new list, empty when nothing
        /// matches. Null lists, or a path without a DependencyProperty first parameter, throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static List<Timeline> FilterByProperties(List<Timeline> timelines, List<DependencyProperty> dependencies) { List<Timeline> list = new List<Timeline>();

            for (int i = 0; i < timelines.Count; i++)
            { PropertyPath propertyPath = Storyboard.GetTargetProperty(timelines[i]); DependencyProperty property = (DependencyProperty)propertyPath.PathParameters[0];

                // Contains compares DependencyProperty instances, so a timeline survives only if
                // its exact registered property is listed.
                if (dependencies.Contains(property))
                { list.Add(timelines[i]); } }
            return list; }

        /// <summary>
        /// Lists the properties an item may animate, checking item types in a fixed order. Null
        /// gives an empty list. Layout and audio items get only Visibility. Items for which
        /// IsCanvasPositioned returns true get only Top and Left. Every other item gets the nine
        /// shared properties, and text and shape entries also get three color properties ahead of
        /// them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static List<DependencyProperty> GetAnimatableProperties(object item) {
            List<DependencyProperty> list = new List<DependencyProperty>();

            if (item == null) { return list; }

            if (item.GetType() == typeof(LayoutItems.LayoutItem) || item.GetType() == typeof(AudioItems.AudioItem))
            { list.Add(UIElement.VisibilityProperty); return list; }

            if (IsCanvasPositioned(item))
            { list.Add(Canvas.TopProperty); list.Add(Canvas.LeftProperty); return list; }



            // Text and shape entries add brush color, gradient stop color and stop offset. These
            // are the properties that the color and offset branches of CollectAnimationFrames
            // resolve.
            if (item.GetType() == typeof(TextEntries.FifthGroupEntry) || item.GetType() == typeof(ShapeEntries.FourthGroupEntry))
            {
                list.Add(SolidColorBrush.ColorProperty);
                list.Add(GradientStop.ColorProperty);
                list.Add(GradientStop.OffsetProperty);
            }

            // These nine entries are added for every item that reaches this point, giving twelve
            // properties for entries and nine for all other items.
            list.Add(TranslateTransform.XProperty);
            list.Add(TranslateTransform.YProperty);
            list.Add(ScaleTransform.ScaleXProperty);
            list.Add(ScaleTransform.ScaleYProperty);
            list.Add(SkewTransform.AngleXProperty);
            list.Add(SkewTransform.AngleYProperty);
            list.Add(RotateTransform.AngleProperty);
            list.Add(UIElement.OpacityProperty);
            list.Add(Panel.ZIndexProperty);

            return list; }

    }



}
