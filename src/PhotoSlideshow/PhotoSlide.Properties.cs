/*
 * Advances the slideshow's animation items on each dispatcher tick, and reads or writes the target
 * element's layout, visibility and transform state. OnTimerTick uses TickCount, MaxTicks and
 * idleTimeout to decide when the timer stops, and walks Animations to advance each live item.
 * CaptureSnapshot reads the element's transforms, position and opacity into Snapshot.
 * ApplySnapshot and GetPropertyValue write and read the same few dependency properties on a Border
 * that wraps nested Canvases. GetFlag, GetMetric and GetColor map a ClipDirection kind onto one of
 * the class's flag, numeric or colour values.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime;
using System.Media;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
namespace PhotoSlideshow {
    internal partial class PhotoSlide {
        /// <summary>
        /// The sender must be a DispatcherTimer, or the cast throws. TickCount is raised before the
        /// checks, so the tick that passes a limit stops the timer and advances nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerTick(object sender, EventArgs e) {
            System.Windows.Threading.DispatcherTimer timer = ((System.Windows.Threading.DispatcherTimer)(sender));
            TickCount = TickCount + 1;
            if (TickCount > MaxTicks) {
                timer.Stop();
                return;
            }
            // Elapsed time is estimated as ticks times the interval, not read from a clock. With a
            // 50 ms interval and a 2 s idleTimeout, tick 40 gives 2000, which is not greater and
            // still advances. Tick 41 gives 2050 and stops the timer.
            if (TickCount * timer.Interval.TotalMilliseconds > idleTimeout.TotalMilliseconds) {
                timer.Stop();
                return;
            }
            // Types are matched exactly with GetType, so subclasses of these four types and any
            // other item types are passed over. A group is skipped only when stopped. The other
            // three kinds are also skipped when they have no Element.
            foreach (object item in Animations) {
                if (item.GetType() == typeof(Disposables.ItemGroup)) {
                    Disposables.ItemGroup group = ((Disposables.ItemGroup)(item));
                    if (group.IsStopped) {
                        continue;
                    }
                    group.Advance();
                }
                if (item.GetType() == typeof(Handles.PhotoItem)) {
                    Handles.PhotoItem photo = ((Handles.PhotoItem)(item));
                    if (photo.IsStopped || (object)photo.Element == null) {
                        continue;
                    }
                    photo.Advance();
                }
                if (item.GetType() == typeof(Overlays.OverlayItem)) {
                    Overlays.OverlayItem overlay = ((Overlays.OverlayItem)(item));
                    if (overlay.IsStopped || (object)overlay.Element == null) {
                        continue;
                    }
                    overlay.Advance();
                }
                if (item.GetType() == typeof(Markers.ElementItem)) {
                    Markers.ElementItem element = ((Markers.ElementItem)(item));
                    if (element.IsStopped || (object)element.Element == null) {
                        continue;
                    }
                    element.Advance();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeSpan GetElapsed() {
            TimeSpan elapsed = Clock.CurrentTime - Clock.StartTime;
            return elapsed;
        }
        /// <summary>
        /// Fields are filled only from transforms that are direct children of a TransformGroup. A
        /// single transform that is not in a group leaves those snapshot fields at their defaults.
        /// If the group holds two transforms of one type, the later one's values win. When Target
        /// is null, the new snapshot is discarded and Snapshot keeps its old value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CaptureSnapshot() {
            ElementSnapshots.ElementSnapshot snapshot = new ElementSnapshots.ElementSnapshot();
            snapshot.Owner = this;
            if ((object)Target == null) {
                return;
            }
            if ((object)Target.RenderTransform != null && Target.RenderTransform.GetType() == typeof(System.Windows.Media.TransformGroup)) {
                System.Windows.Media.TransformGroup group = ((System.Windows.Media.TransformGroup)(Target.RenderTransform));
                foreach (System.Windows.Media.Transform transform in group.Children) {
                    if (transform.GetType() == typeof(System.Windows.Media.TranslateTransform)) {
                        snapshot.TranslateX = ((System.Windows.Media.TranslateTransform)(transform)).X;
                        snapshot.TranslateY = ((System.Windows.Media.TranslateTransform)(transform)).Y;
                    }
                    if (transform.GetType() == typeof(System.Windows.Media.ScaleTransform)) {
                        snapshot.ScaleX = ((System.Windows.Media.ScaleTransform)(transform)).ScaleX;
                        snapshot.ScaleY = ((System.Windows.Media.ScaleTransform)(transform)).ScaleY;
                    }
                    if (transform.GetType() == typeof(System.Windows.Media.RotateTransform)) {
                        snapshot.Angle = ((System.Windows.Media.RotateTransform)(transform)).Angle;
                    }
                    if (transform.GetType() == typeof(System.Windows.Media.SkewTransform)) {
                        snapshot.SkewX = ((System.Windows.Media.SkewTransform)(transform)).AngleX;
                        snapshot.SkewY = ((System.Windows.Media.SkewTransform)(transform)).AngleY;
                    }
                }
            }
            // Canvas.GetLeft and GetTop return NaN when the attached property was never set, so
            // the snapshot can hold NaN positions.
            snapshot.Left = System.Windows.Controls.Canvas.GetLeft(Target);
            snapshot.Top = System.Windows.Controls.Canvas.GetTop(Target);
            snapshot.Opacity = Target.Opacity;
            Snapshot = snapshot;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ReadProperty(System.Windows.DependencyProperty property) {
            if ((object)Target == null) {
                return null;
            }
            return Target;
        }
        /// <summary>
        /// Only the branch whose property matches snapshot.Property takes effect, so one snapshot
        /// applies one value. For visibility, an explicit Visibility in Value wins. Otherwise
        /// IsVisible picks Visible or Hidden, and Hidden keeps the element's layout space.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplySnapshot(ElementSnapshots.ElementSnapshot snapshot) {
            if (snapshot == null) {
                return;
            }
            if ((object)snapshot.Property == (object)System.Windows.Media.Animation.Timeline.RepeatBehaviorProperty) {
                RepeatCount = snapshot.RepeatCount;
            }
            if ((object)snapshot.Property == (object)System.Windows.UIElement.VisibilityProperty) {
                if (snapshot.Value != null && snapshot.Value.GetType() == typeof(System.Windows.Visibility)) {
                    Target.Visibility = ((System.Windows.Visibility)(snapshot.Value));
                } else if (snapshot.IsVisible) {
                    Target.Visibility = System.Windows.Visibility.Visible;
                } else {
                    Target.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            // Target must be a Border whose Child is a Canvas whose first child is also a Canvas.
            // Otherwise these casts throw InvalidCastException, or the index throws.
            System.Windows.Controls.Border border = ((System.Windows.Controls.Border)(Target));
            System.Windows.Controls.Canvas outer = ((System.Windows.Controls.Canvas)(border.Child));
            System.Windows.Controls.Canvas inner = ((System.Windows.Controls.Canvas)(outer.Children[0]));
            if ((object)snapshot.Property == (object)System.Windows.Controls.Canvas.TopProperty) {
                System.Windows.Controls.Canvas.SetTop(Target, snapshot.Top);
                // Bounds is updated together with the element, so later reads of Bounds match what
                // was just set.
                Bounds.Y = snapshot.Top;
            }
            if ((object)snapshot.Property == (object)System.Windows.Controls.Canvas.LeftProperty) {
                System.Windows.Controls.Canvas.SetLeft(Target, snapshot.Left);
                Bounds.X = snapshot.Left;
            }
            if ((object)snapshot.Property == (object)System.Windows.FrameworkElement.WidthProperty) {
                outer.Width = snapshot.Width;
                inner.Width = snapshot.Width;
                Bounds.Width = snapshot.Width;
            }
            if ((object)snapshot.Property == (object)System.Windows.FrameworkElement.HeightProperty) {
                outer.Height = snapshot.Height;
                Bounds.Height = snapshot.Height;
            }
        }
        /// <summary>
        /// Each listed kind returns its matching flag. Any other kind, including the numeric and
        /// colour kinds that GetMetric and GetColor handle, returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetFlag(App.Tree.ItemKind.ClipDirection kind) {
            switch (kind) {
                case App.Tree.ItemKind.ClipDirection.AutoReverse:
                    return IsAutoReversed;
                case App.Tree.ItemKind.ClipDirection.Locked:
                    return IsLocked;
                case App.Tree.ItemKind.ClipDirection.Enabled:
                    return IsEnabled;
                case App.Tree.ItemKind.ClipDirection.HitTestVisible:
                    return IsHitTestVisible;
                case App.Tree.ItemKind.ClipDirection.Collapsed:
                    return IsCollapsed;
                case App.Tree.ItemKind.ClipDirection.Expanded:
                    return IsExpanded;
                case App.Tree.ItemKind.ClipDirection.Smooth:
                    return IsSmooth;
                case App.Tree.ItemKind.ClipDirection.Highlighted:
                    return IsHighlighted;
                case App.Tree.ItemKind.ClipDirection.Bold:
                    return IsBold;
                case App.Tree.ItemKind.ClipDirection.Running:
                    return IsRunning;
                case App.Tree.ItemKind.ClipDirection.Paused:
                    return IsPaused;
                case App.Tree.ItemKind.ClipDirection.Frozen:
                    return IsFrozen;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Reads back the values ApplySnapshot writes. Width and height come from the outer Canvas
        /// rather than from Bounds. Any property that is not listed returns 0. The Border and
        /// Canvas casts run first, so even a RepeatBehavior query needs that element structure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetPropertyValue(System.Windows.DependencyProperty property) {
            System.Windows.Controls.Border border = ((System.Windows.Controls.Border)(Target));
            System.Windows.Controls.Canvas outer = ((System.Windows.Controls.Canvas)(border.Child));
            if ((object)property == (object)System.Windows.Media.Animation.Timeline.RepeatBehaviorProperty) {
                return RepeatCount;
            }
            if ((object)property == (object)System.Windows.Controls.Canvas.LeftProperty) {
                return System.Windows.Controls.Canvas.GetLeft(Target);
            }
            if ((object)property == (object)System.Windows.Controls.Canvas.TopProperty) {
                return System.Windows.Controls.Canvas.GetTop(Target);
            }
            if ((object)property == (object)System.Windows.FrameworkElement.WidthProperty) {
                return outer.Width;
            }
            if ((object)property == (object)System.Windows.FrameworkElement.HeightProperty) {
                return outer.Height;
            }
            return 0;
        }
        /// <summary>
        /// ClipX, ClipY, ClipWidth and ClipHeight read from Bounds2, a separate rectangle from the
        /// Bounds that ApplySnapshot keeps updated. Kinds that are not listed return 0, which
        /// cannot be told apart from a real zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetMetric(App.Tree.ItemKind.ClipDirection kind) {
            switch (kind) {
                case App.Tree.ItemKind.ClipDirection.Offset:
                    return Offset;
                case App.Tree.ItemKind.ClipDirection.MarginLeft:
                    return MarginLeft;
                case App.Tree.ItemKind.ClipDirection.ScaleX:
                    return ScaleX;
                case App.Tree.ItemKind.ClipDirection.ScaleY:
                    return ScaleY;
                case App.Tree.ItemKind.ClipDirection.Rotation:
                    return Rotation;
                case App.Tree.ItemKind.ClipDirection.LeftPadding:
                    return LeftPadding;
                case App.Tree.ItemKind.ClipDirection.SkewY:
                    return SkewY;
                case App.Tree.ItemKind.ClipDirection.BorderWidth:
                    return BorderWidth;
                case App.Tree.ItemKind.ClipDirection.BorderRadius:
                    return BorderRadius;
                case App.Tree.ItemKind.ClipDirection.ClipX:
                    return Bounds2.X;
                case App.Tree.ItemKind.ClipDirection.ClipY:
                    return Bounds2.Y;
                case App.Tree.ItemKind.ClipDirection.ClipWidth:
                    return Bounds2.Width;
                case App.Tree.ItemKind.ClipDirection.ClipHeight:
                    return Bounds2.Height;
                case App.Tree.ItemKind.ClipDirection.LineSpacing:
                    return LineSpacing;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Only AccentColor maps to a stored colour. Every other kind returns opaque white, with
        /// alpha and all three channels at 255.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Windows.Media.Color GetColor(App.Tree.ItemKind.ClipDirection kind) {
            if (kind == App.Tree.ItemKind.ClipDirection.AccentColor) {
                return AccentColor;
            }
            return System.Windows.Media.Color.FromArgb(255, 255, 255, 255);
        }
    }
}
