/*
 * Runs a host window's animated effects. StartTimer arms a one-shot DispatcherTimer whose tick
 * calls Controller.Begin once. PlayEntrance builds an entrance storyboard from Elements that moves
 * the window and rotates, scales or fades content. When the entrance completes,
 * OnEntranceCompleted remaps MainStoryboard's canvas-position children onto the window's Left and
 * Top and starts it, controllable against HostWindow so StopStoryboard can stop it later.
 * ReleaseResources tears down in order: the matching view type's StopEffect, then the main
 * storyboard, then the tracked items are reset.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using App.Strings;

namespace AnimatedLayout
{
    internal partial class EffectHostBase
    {
        /// <summary>
        /// Without a controller there is nothing for the tick to start, so no timer is created. A
        /// new timer is made on each call, and each one stops itself on its first tick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartTimer()
        {
            if (Controller == null)
                return;
            var timer = new DispatcherTimer();
            // IntervalSeconds of 2.5 gives a 2.5 second delay. DispatcherTimer rejects a negative
            // interval by throwing.
            timer.Interval = TimeSpan.FromSeconds(IntervalSeconds);
            timer.Tick += OnTimerTick;
            timer.Start();
        }

        /// <summary>
        /// Runs the controller directly, with no delay, and does nothing when Controller is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunController()
        {
            if (Controller == null)
                return;
            Controller.Run();
        }

        /// <summary>
        /// Stopping the sending timer makes the delay fire only once. Controller is checked again
        /// because it may have become null since StartTimer ran.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnTimerTick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            timer.Stop();
            if (Controller != null)
                Controller.Begin();
        }

        /// <summary>
        /// Builds and starts the entrance storyboard. Translate elements animate the window's Left
        /// and Top. Rotate and Scale animate transforms inside a group applied to ContentCanvas.
        /// Opacity animates UIElement.Opacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlayEntrance()
        {
            var storyboard = new Storyboard();
            // A fresh name scope on HostWindow drops names registered by an earlier run, so the
            // RegisterName calls below start from an empty scope.
            NameScope.SetNameScope(HostWindow, new NameScope());
            var transformGroup = new TransformGroup();
            RotateTransform rotateTransform = null;
            ScaleTransform scaleTransform = null;
            ContentCanvas.RenderTransform = transformGroup;

            // An element whose Attribute matches none of the four names adds nothing to the
            // storyboard.
            foreach (var element in Elements)
            {
                if (element.Attribute == AttributeNames.Translate)
                {
                    HostWindow.RegisterName(AttributeNames.WindowTarget, HostWindow);
                    // An axis is skipped only when both its From and To are NaN. If just one is
                    // NaN, the animation still runs, from or to the current value.
                    if (!(double.IsNaN(element.FromX) && double.IsNaN(element.ToX)))
                    {
                        var animation = CreateAnimation(element.FromX, element.ToX, element.Timing.Duration);
                        animation.BeginTime = element.Timing.BeginTime;
                        Storyboard.SetTargetProperty(animation, new PropertyPath(Window.LeftProperty));
                        Storyboard.SetTargetName(animation, AttributeNames.WindowTarget);
                        storyboard.Children.Add(animation);
                    }
                    if (!(double.IsNaN(element.FromY) && double.IsNaN(element.ToY)))
                    {
                        var animation = CreateAnimation(element.FromY, element.ToY, element.Timing.Duration);
                        animation.BeginTime = element.Timing.BeginTime;
                        Storyboard.SetTargetProperty(animation, new PropertyPath(Window.TopProperty));
                        Storyboard.SetTargetName(animation, AttributeNames.WindowTarget);
                        storyboard.Children.Add(animation);
                    }
                }

                if (element.Attribute == AttributeNames.Rotate)
                {
                    // The rotate transform is created and registered at most once per call, so
                    // several Rotate elements share one transform and one name.
                    if (rotateTransform == null)
                    {
                        rotateTransform = new RotateTransform();
                        // Rotation pivots on the canvas centre: a 300 by 200 canvas gives a centre
                        // of (150, 100).
                        rotateTransform.CenterX = ContentCanvas.Width * 0.5;
                        rotateTransform.CenterY = ContentCanvas.Height * 0.5;
                        HostWindow.RegisterName(AttributeNames.RotateTarget, rotateTransform);
                        transformGroup.Children.Add(rotateTransform);
                    }
                    if (!(double.IsNaN(element.FromValue) && double.IsNaN(element.ToValue)))
                    {
                        var animation = CreateAnimation(element.FromValue, element.ToValue, element.Timing.Duration);
                        Storyboard.SetTargetProperty(animation, new PropertyPath(RotateTransform.AngleProperty));
                        Storyboard.SetTargetName(animation, AttributeNames.RotateTarget);
                        storyboard.Children.Add(animation);
                    }
                }

                if (element.Attribute == AttributeNames.Scale)
                {
                    if (scaleTransform == null)
                    {
                        scaleTransform = new ScaleTransform();
                        scaleTransform.CenterX = ContentCanvas.Width * 0.5;
                        scaleTransform.CenterY = ContentCanvas.Height * 0.5;
                        // This name is registered on ContentCanvas, while the rotate and window
                        // targets are registered on HostWindow.
                        ContentCanvas.RegisterName(AttributeNames.ScaleTarget, scaleTransform);
                        transformGroup.Children.Add(scaleTransform);
                    }
                    // For Scale, FromX/ToX and FromY/ToY are read as scale factors rather than
                    // positions, so 0 to 1 grows the content from nothing to full size.
                    if (!(double.IsNaN(element.FromX) && double.IsNaN(element.ToX)))
                    {
                        var animation = CreateAnimation(element.FromX, element.ToX, element.Timing.Duration);
                        Storyboard.SetTargetProperty(animation, new PropertyPath(ScaleTransform.ScaleXProperty));
                        Storyboard.SetTargetName(animation, AttributeNames.ScaleTarget);
                        storyboard.Children.Add(animation);
                    }
                    if (!(double.IsNaN(element.FromY) && double.IsNaN(element.ToY)))
                    {
                        var animation = CreateAnimation(element.FromY, element.ToY, element.Timing.Duration);
                        Storyboard.SetTargetProperty(animation, new PropertyPath(ScaleTransform.ScaleYProperty));
                        Storyboard.SetTargetName(animation, AttributeNames.ScaleTarget);
                        storyboard.Children.Add(animation);
                    }
                }

                if (element.Attribute == AttributeNames.Opacity)
                {
                    // Unlike the other attributes, this animation is added even when both values
                    // are NaN, and no target name is set on it.
                    var animation = CreateAnimation(element.FromValue, element.ToValue, element.Timing.Duration);
                    Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
                    storyboard.Children.Add(animation);
                }
            }

            // The handler is attached before the count check. With no children Begin is never
            // called, so Completed never fires and the main storyboard is not started from here.
            storyboard.Completed += OnEntranceCompleted;
            if (storyboard.Children.Count > 0)
                storyboard.Begin(HostWindow, true);
        }

        /// <summary>
        /// NaN marks an unset end. An unset From starts from the current value, and an unset To
        /// animates back to the base value. A zero or negative duration leaves Duration at
        /// Automatic, which a DoubleAnimation treats as one second. Example: (NaN, 200, 0.5 s)
        /// animates from the current value to 200 over half a second.
        /// </summary>
        private static DoubleAnimation CreateAnimation(double from, double to, TimeSpan duration)
        {
            var animation = new DoubleAnimation();
            if (!double.IsNaN(from))
                animation.From = from;
            if (!double.IsNaN(to))
                animation.To = to;
            if (duration > TimeSpan.Zero)
                animation.Duration = new Duration(duration);
            return animation;
        }

        /// <summary>
        /// Canvas.Top and Canvas.Left have no effect on a Window, so those targets are switched to
        /// Window.Top and Window.Left. Their target names are then bound to HostWindow before the
        /// storyboard starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetargetAnimations()
        {
            // Resetting the name scope removes the entrance's registrations, and the render
            // transform is replaced with a fresh translate, rotate and scale group.
            NameScope.SetNameScope(HostWindow, new NameScope());
            var transformGroup = new TransformGroup();
            transformGroup.Children.Add(new TranslateTransform());
            transformGroup.Children.Add(new RotateTransform());
            transformGroup.Children.Add(new ScaleTransform());
            HostWindow.RenderTransform = transformGroup;

            // Every child's target is examined and remapped.
            foreach (Timeline timeline in MainStoryboard.Children)
            {
                string targetName = Storyboard.GetTargetName(timeline);
                PropertyPath targetPath = Storyboard.GetTargetProperty(timeline);
                // Each child must carry a target property whose first path parameter is a
                // DependencyProperty; otherwise this cast throws.
                var property = (DependencyProperty)targetPath.PathParameters[0];
                if (property == Canvas.TopProperty)
                {
                    Storyboard.SetTargetProperty(timeline, new PropertyPath(Window.TopProperty));
                    // The FindName check keeps a name that several children share from being
                    // registered more than once.
                    if (HostWindow.FindName(targetName) == null)
                        HostWindow.RegisterName(targetName, HostWindow);
                }
                if (property == Canvas.LeftProperty)
                {
                    Storyboard.SetTargetProperty(timeline, new PropertyPath(Window.LeftProperty));
                    if (HostWindow.FindName(targetName) == null)
                        HostWindow.RegisterName(targetName, HostWindow);
                }
            }
            // Beginning with isControllable true is what lets StopStoryboard later stop it through
            // HostWindow.
            MainStoryboard.Begin(HostWindow, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEntranceCompleted(object sender, EventArgs e)
        {
            // The main storyboard runs only after the entrance finishes, and only if it has
            // children. RetargetAnimations reads each of its children.
            if (MainStoryboard != null && MainStoryboard.Children.Count > 0)
                RetargetAnimations();
        }

        /// <summary>
        /// Stop needs both the storyboard and the window it was begun against; if either is null,
        /// nothing happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopStoryboard()
        {
            if (MainStoryboard != null && HostWindow != null)
                MainStoryboard.Stop(HostWindow);
        }

        /// <summary>
        /// GetType equality matches exact types only, so a subclass of a listed type matches no
        /// branch, and at most one StopEffect runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReleaseResources()
        {
            object self = this;
            if (GetType() == typeof(PanelViews.ImageStrip))
                ((PanelViews.ImageStrip)self).StopEffect();
            else if (GetType() == typeof(ButtonViews.ButtonView))
                ((ButtonViews.ButtonView)self).StopEffect();
            else if (GetType() == typeof(ListViews.KindHandler12))
                ((ListViews.KindHandler12)self).StopEffect();
            else if (GetType() == typeof(GridViews.ArcStrip))
                ((GridViews.ArcStrip)self).StopEffect();
            else if (GetType() == typeof(TextViews.KindHandler11))
                ((TextViews.KindHandler11)self).StopEffect();
            else if (GetType() == typeof(ImageViews.ElementKindOne))
                ((ImageViews.ElementKindOne)self).StopEffect();
            else if (GetType() == typeof(SliderViews.DotStrip))
                ((SliderViews.DotStrip)self).StopEffect();
            else if (GetType() == typeof(MenuViews.FillStrip))
                ((MenuViews.FillStrip)self).StopEffect();
            else if (GetType() == typeof(TabViews.HatchStrip))
                ((TabViews.HatchStrip)self).StopEffect();
            else if (GetType() == typeof(FrameViews.DashedStrip))
                ((FrameViews.DashedStrip)self).StopEffect();
            else if (GetType() == typeof(ToolViews.GlyphStrip))
                ((ToolViews.GlyphStrip)self).StopEffect();
            else if (GetType() == typeof(ParticleEffects.ParticleOverlay))
                ((ParticleEffects.ParticleOverlay)self).StopEffect();
            else if (GetType() == typeof(ScrollViews.KindHandler05))
                ((ScrollViews.KindHandler05)self).StopEffect();
            else if (GetType() == typeof(ProgressViews.ElementKindThree))
                ((ProgressViews.ElementKindThree)self).StopEffect();
            else if (GetType() == typeof(BadgeViews.BadgeView))
                ((BadgeViews.BadgeView)self).StopEffect();
            else if (GetType() == typeof(LabelViews.ElementKindFive))
                ((LabelViews.ElementKindFive)self).StopEffect();
            else if (GetType() == typeof(IconViews.BorderStrip))
                ((IconViews.BorderStrip)self).StopEffect();
            else if (GetType() == typeof(CardViews.CardView))
                ((CardViews.CardView)self).StopEffect();
            else if (GetType() == typeof(HeaderViews.BarStrip))
                ((HeaderViews.BarStrip)self).StopEffect();
            else if (GetType() == typeof(FooterViews.FooterView))
                ((FooterViews.FooterView)self).StopEffect();
            else if (GetType() == typeof(MenuBarViews.ClipStrip))
                ((MenuBarViews.ClipStrip)self).StopEffect();
            else if (GetType() == typeof(StatusViews.KindHandler24))
                ((StatusViews.KindHandler24)self).StopEffect();
            else if (GetType() == typeof(ToggleViews.ElementKindSeven))
                ((ToggleViews.ElementKindSeven)self).StopEffect();
            else if (GetType() == typeof(PopupViews.HeaderStrip))
                ((PopupViews.HeaderStrip)self).StopEffect();
            else if (GetType() == typeof(TooltipViews.ElementKindSix))
                ((TooltipViews.ElementKindSix)self).StopEffect();
            else if (GetType() == typeof(CanvasViews.CanvasView))
                ((CanvasViews.CanvasView)self).StopEffect();
            else if (GetType() == typeof(ListItemViews.CaptionStrip))
                ((ListItemViews.CaptionStrip)self).StopEffect();
            else if (GetType() == typeof(GroupViews.GroupView))
                ((GroupViews.GroupView)self).StopEffect();

            // The stop comes before MainStoryboard is set to null, because StopStoryboard does
            // nothing once it is null.
            StopStoryboard();
            if (MainStoryboard != null)
            {
                // Removing the storyboard, clearing its children and dropping the reference means
                // a later OnEntranceCompleted sees null and does not restart it.
                MainStoryboard.Remove();
                MainStoryboard.Children.Clear();
                MainStoryboard = null;
            }

            // Only items whose exact type is ItemGroup or PhotoItem are reset; any other item is
            // passed over.
            foreach (var item in Animators)
            {
                if (item.GetType() == typeof(Disposables.ItemGroup))
                {
                    var group = (Disposables.ItemGroup)item;
                    group.Reset();
                }

                else if (item.GetType() == typeof(Handles.PhotoItem))
                {
                    var photo = (Handles.PhotoItem)item;
                    photo.Reset();
                }
            }

            // DeferredItems are reset the same way, but only Animators is cleared afterwards.
            foreach (var item in DeferredItems)
            {
                if (item.GetType() == typeof(Disposables.ItemGroup))
                {
                    var group = (Disposables.ItemGroup)item;
                    group.Reset();
                }

                else if (item.GetType() == typeof(Handles.PhotoItem))
                {
                    var photo = (Handles.PhotoItem)item;
                    photo.Reset();
                }
            }
            Animators.Clear();
        }

        /// <summary>
        /// Releases the direct children of a group, one level deep. Nested groups are handed to
        /// their own Release, not walked here. A null child would throw on GetType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseChildren(Disposables.ItemGroup group)
        {
            foreach (object child in group.Children)
            {
                if (child.GetType() == typeof(Disposables.ItemGroup))
                {
                    var childGroup = (Disposables.ItemGroup)child;
                    // Items already released are skipped, so calling this twice on the same group
                    // releases nothing the second time.
                    if (childGroup.IsReleased)
                        continue;
                    childGroup.Release();
                }
                else if (child.GetType() == typeof(Handles.PhotoItem))
                {
                    var photo = (Handles.PhotoItem)child;
                    // Photo, overlay and element items with no Source are skipped, as well as
                    // those already released.
                    if (photo.IsReleased || photo.Source == null)
                        continue;
                    photo.Release();
                }
                else if (child.GetType() == typeof(Overlays.OverlayItem))
                {
                    var overlay = (Overlays.OverlayItem)child;
                    if (overlay.IsReleased || overlay.Source == null)
                        continue;
                    overlay.Release();
                }
                else if (child.GetType() == typeof(Markers.ElementItem))
                {
                    var elementItem = (Markers.ElementItem)child;
                    if (elementItem.IsReleased || elementItem.Source == null)
                        continue;
                    elementItem.Release();
                }
            }
        }
    }
}
