/*
 * Plays a page's items on the WPF canvas held in ContentCanvas and provides helper queries used
 * during playback. StartPlayback puts each visible item's visual on the canvas and starts it, and
 * keeps the longest item duration; when LoopCount is positive it starts a DispatcherTimer with
 * that interval. OnTimerTick2 then advances the items in Animators on each tick until LoopCount
 * ticks have passed or the ticks cover the span from GetDuration. The timer, TickCount and
 * totalDuration are shared by these two methods, and GetPathPoints keeps its own cursor in
 * frameCount between calls. The remaining methods work out particle bounds and a fit-to-page scale
 * against Model.PageSize, swap canvas z-indexes, clone the host with a filtered copy of its item
 * lists, and read theme colours and key flags from Parent.Model.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Shapes;
using System.Xml.Serialization;
using MiscUtil.Conversion;
using Path = System.Windows.Shapes.Path;
using System.Collections;
using Bitmaps;
using Albums;
using ShapeEntries;
using TextEntries;
namespace AnimatedLayout
{
    internal partial class EffectHostBase
    {
        /// <summary>
        /// Returns at once when ContentCanvas is null, so in that case no item is started and no
        /// timer is created or replaced.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartPlayback(Disposables.ItemGroup group) {
            if ((object)ContentCanvas == null)
            {
                return;
            }
            // Holds the largest duration among the items started below and becomes the timer
            // interval; for durations of 2 s, 5 s and 3 s it ends at 5 s.
            TimeSpan longest = TimeSpan.Zero;
            foreach (object item in group.Items)
            {
                // The exact GetType() comparison means a subclass of any listed type matches no
                // branch, and an item can match at most one branch; unmatched items are not
                // started but still reach Attempts++.
                if (item.GetType() == typeof(Disposables.ItemGroup))
                {
                    Disposables.ItemGroup subGroup = (Disposables.ItemGroup)item;
                    if (subGroup.IsHidden)
                    {
                        continue;
                    }
                    // The Contains check lets StartPlayback run again on the same group without
                    // adding a visual twice, because WPF throws when an element that already has a
                    // visual parent is added to a panel.
                    if (!ContentCanvas.Children.Contains(subGroup.Container))
                    {
                        ContentCanvas.Children.Add(subGroup.Container);
                    }
                    TimeSpan duration = subGroup.GetDuration();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    // Each started item gets its own PlaybackContext carrying this host and the
                    // canvas.
                    subGroup.Start(new PlaybackContext((object)this, (object)ContentCanvas));
                }
                if (item.GetType() == typeof(Handles.PhotoItem))
                {
                    Handles.PhotoItem photo = (Handles.PhotoItem)item;
                    // Photos, overlays and elements are skipped when hidden or when they have no
                    // Visual, whereas a nested group is only checked for IsHidden.
                    if (photo.IsHidden || (object)photo.Visual == null)
                    {
                        continue;
                    }
                    if (!ContentCanvas.Children.Contains(photo.Visual))
                    {
                        ContentCanvas.Children.Add(photo.Visual);
                    }
                    TimeSpan duration = photo.GetDuration();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    photo.Start(new PlaybackContext((object)this, (object)ContentCanvas));
                }
                if (item.GetType() == typeof(Overlays.OverlayItem))
                {
                    Overlays.OverlayItem overlay = (Overlays.OverlayItem)item;
                    if (overlay.IsHidden || (object)overlay.Visual == null)
                    {
                        continue;
                    }
                    if (!ContentCanvas.Children.Contains(overlay.Visual))
                    {
                        ContentCanvas.Children.Add(overlay.Visual);
                    }
                    TimeSpan duration = overlay.GetDuration();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    overlay.Start(new PlaybackContext((object)this, (object)ContentCanvas));
                }
                if (item.GetType() == typeof(Markers.ElementItem))
                {
                    Markers.ElementItem element = (Markers.ElementItem)item;
                    if (element.IsHidden || (object)element.Visual == null)
                    {
                        continue;
                    }
                    if (!ContentCanvas.Children.Contains(element.Visual))
                    {
                        ContentCanvas.Children.Add(element.Visual);
                    }
                    TimeSpan duration = element.GetDuration();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    element.Start(new PlaybackContext((object)this, (object)ContentCanvas));
                }
                // Any continue above skips this line, so Attempts counts the items that were
                // started plus the items of unmatched types, but not hidden or visual-less items.
                Attempts++;
            }
            // A timer is set up only when looping is asked for and at least one started item has a
            // positive duration; otherwise the items play once with no ticks.
            if (LoopCount > 0 && longest > TimeSpan.Zero)
            {
                // The running timer is stopped before it is replaced, because an orphaned timer
                // would keep raising OnTimerTick2 next to the new one.
                if ((object)playbackTimer != null && playbackTimer.IsEnabled)
                {
                    playbackTimer.Stop();
                }
                TickCount = 0;
                // totalDuration is the Clock span and serves as the second stop condition in
                // OnTimerTick2.
                totalDuration = GetDuration();
                DispatcherTimer timer = new DispatcherTimer();
                // With a 5 s longest duration and LoopCount 3, the ticks at 5, 10 and 15 s advance
                // the items and the tick at 20 s stops the timer, unless totalDuration stops it
                // sooner.
                timer.Interval = longest;
                timer.Tick += new EventHandler(OnTimerTick2);
                timer.Start();
                playbackTimer = timer;
            }
        }

        /// <summary>
        /// Returns straight away and changes neither the group nor the canvas.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearFrame(Disposables.ItemGroup group)
        {
            return;
        }

        /// <summary>
        /// When CachedPaths has entries, each call returns the next one in round-robin order.
        /// Otherwise it returns the top-left corners of the first group's items, and if neither
        /// source yields a point it returns the page centre.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point[] GetPathPoints() {
            if (CachedPaths.Count > 0)
            {
                int count = CachedPaths.Count;
                // Repeated subtraction brings frameCount back into range even if CachedPaths has
                // shrunk since the last call. For example, with 3 entries and frameCount 7 it
                // becomes 4 and then 1, so index 1 is returned and frameCount is left at 2.
                while (frameCount >= count)
                {
                    frameCount = frameCount - count;
                }
                int index = frameCount;
                frameCount = index + 1;
                return CachedPaths[index];
            }
            else
            {
                if (Model.Groups.Count > 0 && Model.Groups[0].Items.Count > 0)
                {
                    List<Point> points = new List<Point>();
                    Disposables.ItemGroup group = Model.Groups[0];
                    for (int i = 0; i < group.Items.Count; i++)
                    {
                        Rect bounds = new Rect();
                        // Only overlay, element and photo items add a point; nested groups and
                        // other types are skipped, so the result may hold fewer points than the
                        // group has items.
                        if (group.Items[i].GetType() == typeof(Overlays.OverlayItem)) {
                            bounds = ((Overlays.OverlayItem)group.Items[i]).Bounds;
                        }
                        else if (group.Items[i].GetType() == typeof(Markers.ElementItem)) {
                            bounds = ((Markers.ElementItem)group.Items[i]).Bounds;
                        }
                        else if (group.Items[i].GetType() == typeof(Handles.PhotoItem)) {
                            bounds = ((Handles.PhotoItem)group.Items[i]).Bounds;
                        }
                        else {
                            continue;
                        }
                        points.Add(new Point(bounds.X, bounds.Y));
                    }
                    if (points.Count > 0)
                    {
                        return points.ToArray();
                    }
                }
            }
            // Reached when there is no cache, no first group or no matching items; an 800 by 600
            // page gives the single point (400, 300).
            return new Point[] { new Point(Model.PageSize.Width / 2, Model.PageSize.Height / 2) };
        }

        /// <summary>
        /// The pivot is Origin taken as a fraction of Size and offset by X and Y. Rotation is
        /// applied first and scaling second, both about that pivot. Rect.Transform returns the
        /// axis-aligned box around the moved corners, so a 100 by 50 particle at (0,0) with origin
        /// (0.5,0.5) and angle 90 gives the rect (25, -25, 50, 100).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Rect GetTransformedBounds(Particle particle) {
            Rect bounds = new Rect(particle.X, particle.Y, particle.Size.Width, particle.Size.Height);
            // Without scale or rotation the plain position and size rect is returned and no matrix
            // is built.
            if (particle.ScaleX != 1 || particle.ScaleY != 1 || particle.Angle != 0)
            {
                Matrix matrix = new Matrix();
                matrix.RotateAt(particle.Angle, particle.X + particle.Origin.X * particle.Size.Width, particle.Y + particle.Origin.Y * particle.Size.Height);
                matrix.ScaleAt(particle.ScaleX, particle.ScaleY, particle.X + particle.Origin.X * particle.Size.Width, particle.Y + particle.Origin.Y * particle.Size.Height);
                Rect transformed = Rect.Transform(bounds, matrix);
                return transformed;
            }
            return bounds;
        }

        /// <summary>
        /// Returns the fraction of the scaled width or height that stays on the page along an edge
        /// the particle crosses, the smaller of the two when it crosses both a horizontal and a
        /// vertical edge, and 1 when it fits. Position is the raw X and Y and rotation is ignored.
        /// For example, Size width 100 with ScaleX 2 at X = -50 gives 150/200 = 0.75, and the same
        /// particle at X = 700 on an 800-wide page gives 100/200 = 0.5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetFitScale(Particle particle) {
            double width = particle.Size.Width * particle.ScaleX;
            double height = particle.Size.Height * particle.ScaleY;
            // A left overflow is tested before a right one, so a particle wider than the page that
            // starts left of zero is measured against the left edge only. A particle wholly past
            // an edge yields zero or a negative value, and a zero scaled size yields an infinite
            // or NaN double instead of an exception.
            if (particle.X < 0) {
                double horizontal = (particle.X + width) / width;
                if (particle.Y < 0) {
                    double vertical = (particle.Y + height) / height;
                    return Math.Min(horizontal, vertical);
                }
                else if (particle.Y + height > Model.PageSize.Height) {
                    double vertical = (Model.PageSize.Height - particle.Y) / height;
                    return Math.Min(horizontal, vertical);
                }
                else {
                    return horizontal;
                }
            }
            else if (particle.X + width > Model.PageSize.Width) {
                double horizontal = (Model.PageSize.Width - particle.X) / width;
                if (particle.Y < 0) {
                    double vertical = (particle.Y + height) / height;
                    return Math.Min(horizontal, vertical);
                }
                else if (particle.Y + height > Model.PageSize.Height) {
                    double vertical = (Model.PageSize.Height - particle.Y) / height;
                    return Math.Min(horizontal, vertical);
                }
                else {
                    return horizontal;
                }
            }
            else if (particle.Y < 0) {
                double vertical = (particle.Y + height) / height;
                if (particle.X < 0) {
                    double horizontal = (particle.X + width) / width;
                    return Math.Min(vertical, horizontal);
                }
                else if (particle.X + width > Model.PageSize.Width) {
                    double horizontal = (Model.PageSize.Width - particle.X) / width;
                    return Math.Min(vertical, horizontal);
                }
                else {
                    return vertical;
                }
            }
            else if (particle.Y + height > Model.PageSize.Height) {
                double vertical = (Model.PageSize.Height - particle.Y) / height;
                if (particle.X < 0) {
                    double horizontal = (particle.X + width) / width;
                    return Math.Min(vertical, horizontal);
                }
                else if (particle.X + width > Model.PageSize.Width) {
                    double horizontal = (Model.PageSize.Width - particle.X) / width;
                    return Math.Min(vertical, horizontal);
                }
                else {
                    return vertical;
                }
            }
            return 1;
        }

        /// <summary>
        /// A zIndex of 0 is simply assigned. Any other value is swapped: the first other child that
        /// already has the target index takes the element's old index, and then the element takes
        /// the target. For example, with A at 2 and B at 5, moving A to 5 leaves B at 2 and A at 5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetZOrder(Canvas canvas, UIElement element, int zIndex) {
            if (zIndex == 0)
            {
                Panel.SetZIndex(element, zIndex);
            }
            else
            {
                int oldIndex = Panel.GetZIndex(element);
                // The manual enumerator loop with its finally-block dispose behaves like a
                // foreach; the break means only the first child holding zIndex is moved, even if
                // several children share it.
                System.Collections.IEnumerator enumerator = canvas.Children.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var child = (UIElement)enumerator.Current;
                        if (child == element) continue;
                        int childIndex = Panel.GetZIndex(child);
                        if (childIndex == zIndex)
                        {
                            Panel.SetZIndex(child, oldIndex);
                            break;
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
                Panel.SetZIndex(element, zIndex);
            }
        }

        /// <summary>
        /// The sender is cast to DispatcherTimer, so the timer that raised the tick is the one
        /// stopped. TickCount goes up before it is checked, so with LoopCount N ticks 1 to N
        /// advance items and tick N+1 stops the timer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTimerTick2(object sender, EventArgs e) {
            DispatcherTimer timer = (DispatcherTimer)sender;
            TickCount = TickCount + 1;
            if (TickCount > LoopCount)
            {
                timer.Stop();
            }
            else
            {
                // Also stops once the ticks so far would pass the Clock span. With a 5000 ms
                // interval and a 12000 ms totalDuration, tick 3 gives 15000 > 12000, so only two
                // ticks advance items whatever LoopCount is.
                if (TickCount * timer.Interval.TotalMilliseconds > totalDuration.TotalMilliseconds) {
                    timer.Stop();
                }
                else {
                    // Items are advanced from Animators, with the same type and visibility checks
                    // StartPlayback applies to the group it started, but without touching the
                    // canvas.
                    foreach (object item in Animators) {
                        if (item.GetType() == typeof(Disposables.ItemGroup)) {
                            Disposables.ItemGroup group = (Disposables.ItemGroup)item;
                            if (group.IsHidden) {
                                continue;
                            }
                            group.Advance();
                        }
                        if (item.GetType() == typeof(Handles.PhotoItem)) {
                            Handles.PhotoItem photo = (Handles.PhotoItem)item;
                            if (photo.IsHidden || (object)photo.Visual == null) {
                                continue;
                            }
                            photo.Advance();
                        }
                        if (item.GetType() == typeof(Overlays.OverlayItem)) {
                            Overlays.OverlayItem overlay = (Overlays.OverlayItem)item;
                            if (overlay.IsHidden || (object)overlay.Visual == null) {
                                continue;
                            }
                            overlay.Advance();
                        }
                        if (item.GetType() == typeof(Markers.ElementItem)) {
                            Markers.ElementItem element = (Markers.ElementItem)item;
                            if (element.IsHidden || (object)element.Visual == null) {
                                continue;
                            }
                            element.Advance();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plain TimeSpan subtraction of Clock.Begin from Clock.End, so the result is negative when
        /// End comes before Begin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TimeSpan GetDuration() {
            TimeSpan duration = Clock.End - Clock.Begin;
            return duration;
        }

        /// <summary>
        /// Builds a new host: Label, LoopCount and Bounds are assigned, the storyboard, frame
        /// animation and clock are cloned when present, and RenderState is cloned unconditionally.
        /// Playback fields such as the timer and TickCount are not copied here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EffectHostBase CreateCopy() {
            EffectHostBase copy = new EffectHostBase();
            copy.Label = Label;
            copy.LoopCount = LoopCount;
            copy.Bounds = Bounds;
            if ((object)MainStoryboard != null) {
                copy.MainStoryboard = MainStoryboard.Clone();
            }
            if ((object)FrameAnimation != null) {
                copy.FrameAnimation = FrameAnimation.Clone();
            }
            if ((object)Clock != null) {
                copy.Clock = Clock.Clone();
            }
            copy.RenderState = RenderState.Clone();
            // The parent is recreated from its kind name through CreateByName and then given a
            // clone of this host's Model.
            if ((object)Parent != null) {
                string kindName = Parent.GetKindName();
                copy.Parent = CreateByName(kindName);
                copy.Parent.Model = Model.Clone();
            }
            // Only BitmapItem, FourthGroupEntry, FifthGroupEntry and PhotoAlbum entries are cloned
            // into the copy, and transient or hidden ones are left out; entries of any other type
            // are dropped.
            foreach (object item in Animators) {
                if (item.GetType() == typeof(BitmapItem)) {
                    BitmapItem bitmap = (BitmapItem)item;
                    if (bitmap.IsTransient || bitmap.IsHidden) {
                        continue;
                    }
                    BitmapItem bitmapCopy = bitmap.Clone();
                    copy.Animators.Add(bitmapCopy);
                }
                if (item.GetType() == typeof(FourthGroupEntry)) {
                    FourthGroupEntry fourth = (FourthGroupEntry)item;
                    // The transient and hidden flags of a FourthGroupEntry are read through its
                    // OverlayItem view, and those of a FifthGroupEntry through ElementItem.
                    if (((Overlays.OverlayItem)fourth).IsTransient || ((Overlays.OverlayItem)fourth).IsHidden) {
                        continue;
                    }
                    FourthGroupEntry fourthCopy = fourth.Clone();
                    copy.Animators.Add(fourthCopy);
                }
                if (item.GetType() == typeof(FifthGroupEntry)) {
                    FifthGroupEntry fifth = (FifthGroupEntry)item;
                    if (((Markers.ElementItem)fifth).IsTransient || ((Markers.ElementItem)fifth).IsHidden) {
                        continue;
                    }
                    FifthGroupEntry fifthCopy = fifth.Clone();
                    copy.Animators.Add(fifthCopy);
                }
                if (item.GetType() == typeof(PhotoAlbum)) {
                    PhotoAlbum album = (PhotoAlbum)item;
                    if (album.IsTransient || album.IsHidden) {
                        continue;
                    }
                    PhotoAlbum albumCopy = album.Clone();
                    copy.Animators.Add(albumCopy);
                }
            }
            // DeferredItems follows the same filter and also accepts PathNode entries, which are
            // copied with CloneShallow unless IsDegenerate is set.
            foreach (object item in DeferredItems) {
                if (item.GetType() == typeof(PathEditor.PathNode)) {
                    PathEditor.PathNode node = (PathEditor.PathNode)item;
                    if (node.IsDegenerate) {
                        continue;
                    }
                    PathEditor.PathNode nodeCopy = node.CloneShallow();
                    copy.DeferredItems.Add(nodeCopy);
                }
                if (item.GetType() == typeof(BitmapItem)) {
                    BitmapItem bitmap = (BitmapItem)item;
                    if (bitmap.IsTransient || bitmap.IsHidden) {
                        continue;
                    }
                    BitmapItem bitmapCopy = bitmap.Clone();
                    copy.DeferredItems.Add(bitmapCopy);
                }
                if (item.GetType() == typeof(FourthGroupEntry)) {
                    FourthGroupEntry fourth = (FourthGroupEntry)item;
                    if (((Overlays.OverlayItem)fourth).IsTransient || ((Overlays.OverlayItem)fourth).IsHidden) {
                        continue;
                    }
                    FourthGroupEntry fourthCopy = fourth.Clone();
                    copy.DeferredItems.Add(fourthCopy);
                }
                if (item.GetType() == typeof(FifthGroupEntry)) {
                    FifthGroupEntry fifth = (FifthGroupEntry)item;
                    if (((Markers.ElementItem)fifth).IsTransient || ((Markers.ElementItem)fifth).IsHidden) {
                        continue;
                    }
                    FifthGroupEntry fifthCopy = fifth.Clone();
                    copy.DeferredItems.Add(fifthCopy);
                }
                if (item.GetType() == typeof(PhotoAlbum)) {
                    PhotoAlbum album = (PhotoAlbum)item;
                    if (album.IsTransient || album.IsHidden) {
                        continue;
                    }
                    PhotoAlbum albumCopy = album.Clone();
                    copy.DeferredItems.Add(albumCopy);
                }
            }
            return copy;
        }

        /// <summary>
        /// ElapsedTime is updated only while now is no later than StartTime plus Tolerance and is
        /// kept after that. With Tolerance 5 s, a call 3 s after StartTime sets 3 s and a call 7 s
        /// after leaves it as it was; a now before StartTime gives a negative span.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateElapsed(DateTime now) {
            if (now <= StartTime + Tolerance)
            {
                ElapsedTime = now - StartTime;
            }
        }

        /// <summary>
        /// The three theme-colour values read the matching colour from Parent.Model, so Parent must
        /// be set for them. Any other direction returns opaque black without reading Parent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Windows.Media.Color GetThemeColor(App.Tree.ItemKind.ClipDirection direction) {
            if (direction == App.Tree.ItemKind.ClipDirection.ThemeColor1) {
                return Parent.Model.ThemeColor1;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.ThemeColor2) {
                return Parent.Model.ThemeColor2;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.ThemeColor3) {
                return Parent.Model.ThemeColor3;
            }
            return System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
        }

        /// <summary>
        /// KeyFlag1 to KeyFlag7 map to the flags of the same number on Parent.Model, which must
        /// then be set; any other direction returns false without reading Parent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetKeyFlag(App.Tree.ItemKind.ClipDirection direction) {
            if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag1) {
                return Parent.Model.KeyFlag1;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag2) {
                return Parent.Model.KeyFlag2;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag3) {
                return Parent.Model.KeyFlag3;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag4) {
                return Parent.Model.KeyFlag4;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag5) {
                return Parent.Model.KeyFlag5;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag6) {
                return Parent.Model.KeyFlag6;
            }
            else if (direction == App.Tree.ItemKind.ClipDirection.KeyFlag7) {
                return Parent.Model.KeyFlag7;
            }
            return false;
        }
    }
}
