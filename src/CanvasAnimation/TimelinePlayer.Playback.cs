/*
 * Drives playback on a WPF host window and an overlay canvas. AnimateHost turns the entries of
 * Segments into one Storyboard that moves, rotates, scales or fades the host. When that storyboard
 * completes, OnHostAnimationCompleted starts Story through PlayStoryOnHost, which points Story's
 * Canvas.Top/Left timelines at the window's Top/Left. StartGroup puts a group's element visuals on
 * overlayCanvas and starts them; it can also create a DispatcherTimer that OnRepeatTick uses to
 * replay Nodes until a repeat count or the source duration is reached. The remaining public
 * methods compute start points, transformed bounds, on-stage visible fractions and z-order swaps.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using iNZHmENed58h9hcD0LY;
using dTNFHYN7MpJ517KTRUc;
using o5Grbxa6USP9co7CWBB;
using AnimatedElements;
using BOd9csaz4DWYQqiFRlg;
using MEAQHDN0yvbJTgKZINV;
using OQvxhu6AL8ll0KNBgy0;
using Id3HY6IJSDdlhBIFNR;
using PMLDBiC82OcwOM4qO2l;
using ag;

namespace CanvasAnimation
{
    partial class TimelinePlayer
    {
        /// <summary>
        /// Builds a fresh Storyboard from Segments and begins it on HostWindow. Each step is
        /// matched against four Defaults values, and the matching block adds zero, one or two
        /// DoubleAnimations; a step that matches none adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AnimateHost()
        {
            // Every animation built below goes into this single storyboard, so all steps play
            // together and are offset only by their BeginTime.
            Storyboard storyboard = new Storyboard();
            // The name scope is replaced on each call, so names registered by an earlier call
            // cannot collide with the RegisterName calls below.
            NameScope.SetNameScope(HostWindow, new NameScope());
            TransformGroup transforms = new TransformGroup();
            // Created lazily by the first rotate or scale step, then reused by later steps; a
            // second such step animates the same transform instead of stacking a new one.
            RotateTransform rotate = null;
            ScaleTransform scale = null;
            overlayCanvas.RenderTransform = transforms;
            // Because the blocks below are separate if statements rather than else-if, a step
            // whose vd equals several of the Defaults values goes through each matching block.
            foreach (AnimationStep step in Segments)
            {
                // Position steps target the window itself under the name Defaults.acA4C3n7YD,
                // animating Window.Left from h2XJKp93XN/XFiJuVdZc3 and Window.Top from
                // j76Jp6MwoW/gQTJCmsW2k.
                if (step.vd == Defaults.TuqaxmTPEJ)
                {
                    HostWindow.RegisterName(Defaults.acA4C3n7YD, HostWindow);
                    // NaN marks an unset end. If both ends are NaN no animation is made; if only
                    // To is set, WPF starts from the property's current value.
                    if (!(Double.IsNaN(step.h2XJKp93XN) && Double.IsNaN(step.XFiJuVdZc3)))
                    {
                        var animation = new DoubleAnimation();
                        if (!Double.IsNaN(step.h2XJKp93XN))
                        {
                            animation.From = step.h2XJKp93XN;
                        }
                        if (!Double.IsNaN(step.XFiJuVdZc3))
                        {
                            animation.To = step.XFiJuVdZc3;
                        }
                        // A zero or negative span leaves Duration at its default, so WPF's
                        // one-second natural duration for a simple animation applies.
                        if (step.e8J2sFp6M.ig > TimeSpan.Zero)
                        {
                            animation.Duration = new Duration(step.e8J2sFp6M.ig);
                        }
                        // Only the position animations take their start offset from
                        // e8J2sFp6M.PkkCbNAeC; the rotate, scale and opacity animations below
                        // leave BeginTime at its default.
                        animation.BeginTime = step.e8J2sFp6M.PkkCbNAeC;
                        Storyboard.SetTargetProperty(animation, new PropertyPath(Window.LeftProperty));
                        Storyboard.SetTargetName(animation, Defaults.acA4C3n7YD);
                        storyboard.Children.Add(animation);
                    }
                    if (!(Double.IsNaN(step.j76Jp6MwoW) && Double.IsNaN(step.gQTJCmsW2k)))
                    {
                        var animation = new DoubleAnimation();
                        if (!Double.IsNaN(step.j76Jp6MwoW))
                        {
                            animation.From = step.j76Jp6MwoW;
                        }
                        if (!Double.IsNaN(step.gQTJCmsW2k))
                        {
                            animation.To = step.gQTJCmsW2k;
                        }
                        if (step.e8J2sFp6M.ig > TimeSpan.Zero)
                        {
                            animation.Duration = new Duration(step.e8J2sFp6M.ig);
                        }
                        animation.BeginTime = step.e8J2sFp6M.PkkCbNAeC;
                        Storyboard.SetTargetProperty(animation, new PropertyPath(Window.TopProperty));
                        Storyboard.SetTargetName(animation, Defaults.acA4C3n7YD);
                        storyboard.Children.Add(animation);
                    }
                }
                if (step.vd == Defaults.MEHomWJ4ch)
                {
                    // The pivot is the canvas centre, read once when the transform is created; for
                    // a 400 by 300 canvas it is (200, 150).
                    if (rotate == null)
                    {
                        rotate = new RotateTransform();
                        rotate.CenterX = overlayCanvas.Width * 0.5;
                        rotate.CenterY = overlayCanvas.Height * 0.5;
                        HostWindow.RegisterName(Defaults.NoA44tdwbS, rotate);
                        transforms.Children.Add(rotate);
                    }
                    // Animates RotateTransform.Angle from t3OJ7W9apj to wNdJ9J50ai. The same NaN
                    // rule as the position block decides which ends are set.
                    if (!(Double.IsNaN(step.t3OJ7W9apj) && Double.IsNaN(step.wNdJ9J50ai)))
                    {
                        var animation = new DoubleAnimation();
                        if (!Double.IsNaN(step.t3OJ7W9apj))
                        {
                            animation.From = step.t3OJ7W9apj;
                        }
                        if (!Double.IsNaN(step.wNdJ9J50ai))
                        {
                            animation.To = step.wNdJ9J50ai;
                        }
                        if (step.e8J2sFp6M.ig > TimeSpan.Zero)
                        {
                            animation.Duration = new Duration(step.e8J2sFp6M.ig);
                        }
                        Storyboard.SetTargetProperty(animation, new PropertyPath(RotateTransform.AngleProperty));
                        Storyboard.SetTargetName(animation, Defaults.NoA44tdwbS);
                        storyboard.Children.Add(animation);
                    }
                }
                // Scale steps reuse the position fields: h2XJKp93XN/XFiJuVdZc3 drive ScaleX and
                // j76Jp6MwoW/gQTJCmsW2k drive ScaleY, about the canvas centre.
                if (step.vd == Defaults.hXqodSVoAt)
                {
                    if (scale == null)
                    {
                        scale = new ScaleTransform();
                        scale.CenterX = overlayCanvas.Width * 0.5;
                        scale.CenterY = overlayCanvas.Height * 0.5;
                        // Unlike the rotate transform, this name goes into overlayCanvas's name
                        // scope rather than HostWindow's.
                        overlayCanvas.RegisterName(Defaults.xBD47nbRwJ, scale);
                        transforms.Children.Add(scale);
                    }
                    if (!(Double.IsNaN(step.h2XJKp93XN) && Double.IsNaN(step.XFiJuVdZc3)))
                    {
                        var animation = new DoubleAnimation();
                        if (!Double.IsNaN(step.h2XJKp93XN))
                        {
                            animation.From = step.h2XJKp93XN;
                        }
                        if (!Double.IsNaN(step.XFiJuVdZc3))
                        {
                            animation.To = step.XFiJuVdZc3;
                        }
                        if (step.e8J2sFp6M.ig > TimeSpan.Zero)
                        {
                            animation.Duration = new Duration(step.e8J2sFp6M.ig);
                        }
                        Storyboard.SetTargetProperty(animation, new PropertyPath(ScaleTransform.ScaleXProperty));
                        Storyboard.SetTargetName(animation, Defaults.xBD47nbRwJ);
                        storyboard.Children.Add(animation);
                    }
                    if (!(Double.IsNaN(step.j76Jp6MwoW) && Double.IsNaN(step.gQTJCmsW2k)))
                    {
                        var animation = new DoubleAnimation();
                        if (!Double.IsNaN(step.j76Jp6MwoW))
                        {
                            animation.From = step.j76Jp6MwoW;
                        }
                        if (!Double.IsNaN(step.gQTJCmsW2k))
                        {
                            animation.To = step.gQTJCmsW2k;
                        }
                        if (step.e8J2sFp6M.ig > TimeSpan.Zero)
                        {
                            animation.Duration = new Duration(step.e8J2sFp6M.ig);
                        }
                        Storyboard.SetTargetProperty(animation, new PropertyPath(ScaleTransform.ScaleYProperty));
                        Storyboard.SetTargetName(animation, Defaults.xBD47nbRwJ);
                        storyboard.Children.Add(animation);
                    }
                }
                // Unlike the other blocks, this one always adds an animation, even if both ends
                // are NaN. It animates Opacity from t3OJ7W9apj to wNdJ9J50ai and sets no target
                // name, so the storyboard resolves the target from the object it is begun on.
                if (step.vd == Defaults.wZEoB6IPjk)
                {
                    var animation = new DoubleAnimation();
                    if (!Double.IsNaN(step.t3OJ7W9apj))
                    {
                        animation.From = step.t3OJ7W9apj;
                    }
                    if (!Double.IsNaN(step.wNdJ9J50ai))
                    {
                        animation.To = step.wNdJ9J50ai;
                    }
                    if (step.e8J2sFp6M.ig > TimeSpan.Zero)
                    {
                        animation.Duration = new Duration(step.e8J2sFp6M.ig);
                    }
                    Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
                    storyboard.Children.Add(animation);
                }
            }
            // The handler is attached before the empty check, but an empty storyboard is never
            // begun, so in that case Completed never fires and Story is not started from here.
            storyboard.Completed += OnHostAnimationCompleted;
            if (storyboard.Children.Count > 0)
            {
                // Passing true makes the storyboard controllable through HostWindow.
                storyboard.Begin(HostWindow, true);
            }
        }

        /// <summary>
        /// Runs Story on the host window and retargets only its Canvas.Top and Canvas.Left
        /// timelines; every other timeline keeps its original target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlayStoryOnHost()
        {
            // Discards the name scope AnimateHost built, so names from that storyboard no longer
            // resolve once Story begins.
            NameScope.SetNameScope(HostWindow, new NameScope());
            TransformGroup transforms = new TransformGroup();
            TranslateTransform translate = new TranslateTransform();
            RotateTransform rotate = new RotateTransform();
            ScaleTransform scale = new ScaleTransform();
            transforms.Children.Add(translate);
            transforms.Children.Add(rotate);
            transforms.Children.Add(scale);
            HostWindow.RenderTransform = transforms;
            // Each timeline's target property path must have a DependencyProperty as its first
            // path parameter. Otherwise the cast or the index below throws.
            foreach (var timeline in Story.Children)
            {
                var targetName = Storyboard.GetTargetName(timeline);
                var targetPath = Storyboard.GetTargetProperty(timeline);
                var property = (DependencyProperty) targetPath.PathParameters[0];
                if (property == Canvas.TopProperty)
                {
                    Storyboard.SetTargetProperty(timeline, new PropertyPath(Window.TopProperty));
                    // The timeline's existing target name is now bound to the window, so Story
                    // drives Window.Top or Left instead of a canvas child. Both a Top and a Left
                    // timeline may register the same name here.
                    HostWindow.RegisterName(targetName, HostWindow);
                }
                if (property == Canvas.LeftProperty)
                {
                    Storyboard.SetTargetProperty(timeline, new PropertyPath(Window.LeftProperty));
                    HostWindow.RegisterName(targetName, HostWindow);
                }
            }
            // Begun as controllable on HostWindow, which lets StopStory stop it through the same
            // object.
            Story.Begin(HostWindow, true);
        }
        /// <summary>
        /// Completion handler for AnimateHost's storyboard; it chains into Story only when Story
        /// exists and has timelines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHostAnimationCompleted(object sender, EventArgs e)
        {
            if (Story != null && Story.Children.Count > 0)
            {
                PlayStoryOnHost();
            }
        }

        /// <summary>
        /// Stop must be given HostWindow because PlayStoryOnHost began Story as controllable on
        /// that object. Stop is not reached when Story is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopStory()
        {
            if (Story != null)
            {
                Story.Stop(HostWindow);
            }
        }

        /// <summary>
        /// Does nothing when overlayCanvas is null. Otherwise it starts every entry of
        /// group.XWLUCWaG1 whose runtime type is exactly Group, AnimatedElementBase, Clip or
        /// ImageElement. Entries of any other type, including derived types, are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartGroup(Group group)
        {
            if (overlayCanvas == null)
            {
                return;
            }
            // Longest duration among the started entries. It becomes the repeat timer's interval,
            // so one tick is one full pass of the longest element.
            TimeSpan longest = TimeSpan.Zero;
            foreach (object node in group.XWLUCWaG1)
            {
                // Each kind has its own skip flag and visual. Apart from nested groups, an entry
                // whose visual is null is skipped before anything is added.
                if (node.GetType() == typeof(Group))
                {
                    Group child = (Group) node;
                    if (child.axo)
                    {
                        continue;
                    }
                    // The Contains check keeps a second start of the same group from adding a
                    // visual that is already on the canvas, which WPF would reject.
                    if (!overlayCanvas.Children.Contains(child.H1xKCh0Jf))
                    {
                        overlayCanvas.Children.Add(child.H1xKCh0Jf);
                    }
                    // Duration is collected before the entry starts, so an entry that is skipped
                    // never raises the interval.
                    TimeSpan duration = child.gt9cyeac6();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    // Each element starts with a new ElementContext that pairs this player with
                    // overlayCanvas.
                    child.CglGLCPb3(new ElementContext(this, overlayCanvas));
                }
                if (node.GetType() == typeof(AnimatedElementBase))
                {
                    AnimatedElementBase animated = (AnimatedElementBase) node;
                    if (animated.hyEa5bTbG || animated.U0gH0OhTf == null)
                    {
                        continue;
                    }
                    if (!overlayCanvas.Children.Contains(animated.U0gH0OhTf))
                    {
                        overlayCanvas.Children.Add(animated.U0gH0OhTf);
                    }
                    TimeSpan duration = animated.gt9cyeac6();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    animated.lAGk7YRJD(new ElementContext(this, overlayCanvas));
                }
                if (node.GetType() == typeof(Clip))
                {
                    Clip clip = (Clip) node;
                    if (clip.o64ahAwfU || clip.dy1gUBRa4 == null)
                    {
                        continue;
                    }
                    if (!overlayCanvas.Children.Contains(clip.dy1gUBRa4))
                    {
                        overlayCanvas.Children.Add(clip.dy1gUBRa4);
                    }
                    TimeSpan duration = clip.q2ZmTmmnn();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    clip.L7E4bHc0S(new ElementContext(this, overlayCanvas));
                }
                if (node.GetType() == typeof(ImageElement))
                {
                    ImageElement image = (ImageElement) node;
                    if (image.aor || image.L1KCeFpRu == null)
                    {
                        continue;
                    }
                    if (!overlayCanvas.Children.Contains(image.L1KCeFpRu))
                    {
                        overlayCanvas.Children.Add(image.L1KCeFpRu);
                    }
                    TimeSpan duration = image.tVcB5WCID();
                    if (duration > longest)
                    {
                        longest = duration;
                    }
                    image.gvdvlwAwm(new ElementContext(this, overlayCanvas));
                }
            }
            // A repeat timer is set up only when tsAJ2PODBK is positive and at least one started
            // element has a positive duration. A running earlier timer is stopped first, so only
            // one timer ticks OnRepeatTick at a time.
            if (tsAJ2PODBK > 0 && longest > TimeSpan.Zero)
            {
                if (progressTimer != null && progressTimer.IsEnabled)
                {
                    progressTimer.Stop();
                }
                // Resets the tick counter and captures the source duration that OnRepeatTick
                // compares elapsed ticks against.
                EndIndex = 0;
                lastPosition = GetDuration();
                // The first tick comes one full interval after this start, so the initial pass is
                // not counted as a repeat.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = longest;
                timer.Tick += OnRepeatTick;
                timer.Start();
                progressTimer = timer;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinishGroup(Group group)
        {
        }

        /// <summary>
        /// Returns start points. If PointSets has entries, it cycles through them one set per call.
        /// Otherwise it takes the top-left corner of each recognised entry in the first group of
        /// stateRoot.UZrJmfA5wZ, and falls back to a single centre point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point[] NextPoints()
        {
            if (PointSets.Count > 0)
            {
                int count = PointSets.Count;
                // Wraps the counter into range before indexing. With 3 sets and loopCounter 7, it
                // goes 7 → 4 → 1; set 1 is returned and loopCounter becomes 2.
                while (loopCounter >= count)
                {
                    loopCounter -= count;
                }
                return PointSets[loopCounter++];
            }
            else
            {
                // Both the group list and its first group's entries must be non-empty; otherwise
                // control drops to the centre fallback.
                if (stateRoot.UZrJmfA5wZ.Count > 0 && stateRoot.UZrJmfA5wZ[0].XWLUCWaG1.Count > 0)
                {
                    List<Point> points = new List<Point>();
                    var firstGroup = stateRoot.UZrJmfA5wZ[0];
                    for (int i = 0; i < firstGroup.XWLUCWaG1.Count; i++)
                    {
                        Rect bounds = default(Rect);
                        if (firstGroup.XWLUCWaG1[i].GetType() == typeof(Clip))
                        {
                            bounds = ((Clip) firstGroup.XWLUCWaG1[i]).RjCxT9P9r;
                        }
                        else if (firstGroup.XWLUCWaG1[i].GetType() == typeof(ImageElement))
                        {
                            bounds = ((ImageElement) firstGroup.XWLUCWaG1[i]).hdH19IePZ;
                        }
                        else if (firstGroup.XWLUCWaG1[i].GetType() == typeof(AnimatedElementBase))
                        {
                            bounds = ((AnimatedElementBase) firstGroup.XWLUCWaG1[i]).H1xKCh0Jf;
                        }
                        else
                        {
                            continue;
                        }
                        // Only the rect's X and Y are used, so each point is the top-left corner
                        // of that element's bounds.
                        points.Add(new Point(bounds.X, bounds.Y));
                    }
                    if (points.Count > 0)
                    {
                        return points.ToArray();
                    }
                }
                // Centre of stateRoot.tVcB5WCID; for an 800 by 600 size it is (400, 300).
                return new Point[]{new Point(stateRoot.tVcB5WCID.Width / 2, stateRoot.tVcB5WCID.Height / 2)};
            }
        }

        /// <summary>
        /// Builds the placement's rect from tVcB5WCID (X), G6G8CYZii (Y) and the size h0vs1o7ql. If
        /// RTvSCgLN1, L1KCeFpRu or pJTgnjw8F differ from the identity values, it returns the
        /// bounding box of that rect after rotating and scaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rect GetBounds(Placement placement)
        {
            Rect bounds = new Rect(placement.tVcB5WCID, placement.G6G8CYZii,
                                   placement.h0vs1o7ql.Width, placement.h0vs1o7ql.Height);
            // With scale 1, 1 and angle 0 the matrix would be the identity, so the plain rect is
            // returned.
            if (placement.RTvSCgLN1 != 1 || placement.L1KCeFpRu != 1 || placement.pJTgnjw8F != 0)
            {
                Matrix matrix = new Matrix();
                // The pivot is hvqtW1Qx6 taken as a fraction of the size: at (10, 20), size 100 by
                // 50 and pivot (0.5, 0.5), it is (60, 45). Rotation is applied first, then scaling
                // about the same point.
                matrix.RotateAt(placement.pJTgnjw8F, placement.tVcB5WCID + placement.hvqtW1Qx6.X * placement.h0vs1o7ql.Width, placement.G6G8CYZii + placement.hvqtW1Qx6.Y * placement.h0vs1o7ql.Height);
                matrix.ScaleAt(placement.RTvSCgLN1, placement.L1KCeFpRu, placement.tVcB5WCID + placement.hvqtW1Qx6.X * placement.h0vs1o7ql.Width, placement.G6G8CYZii + placement.hvqtW1Qx6.Y * placement.h0vs1o7ql.Height);
                // Rect.Transform returns the axis-aligned box around the transformed corners, so a
                // rotated element yields a box larger than itself.
                Rect transformed = Rect.Transform(bounds, matrix);
                return transformed;
            }
            else
            {
                return bounds;
            }
        }

        /// <summary>
        /// Returns the share of the placement, sized after scaling by RTvSCgLN1 and L1KCeFpRu, that
        /// lies inside stateRoot.tVcB5WCID. When both axes cut it, the smaller of the two per-axis
        /// fractions is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetVisibleFraction(Placement placement)
        {
            // Position is compared unscaled while width and height are scaled, so the check treats
            // the scaled box as anchored at tVcB5WCID, G6G8CYZii.
            double width = placement.h0vs1o7ql.Width * placement.RTvSCgLN1;
            double height     = placement.h0vs1o7ql.Height * placement.L1KCeFpRu;
            if (placement.tVcB5WCID < 0)
            {
                // Part past the left edge: at x -25 with width 100 this is 0.75. The value is not
                // clamped, so x -150 gives -0.5.
                double xFraction = (placement.tVcB5WCID + width) / width;
                if (placement.G6G8CYZii < 0)
                {
                    double yFraction      = (placement.G6G8CYZii + height) / height;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                // Bottom overhang: with stage height 600, y 550 and height 100, (600 - 550) / 100
                // = 0.5.
                if (placement.G6G8CYZii + height > stateRoot.tVcB5WCID.Height)
                {
                    double yFraction      = (stateRoot.tVcB5WCID.Height - placement.G6G8CYZii) / height;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                double visible = xFraction;
                return visible;
            }
            // Right overhang: with stage width 800, x 750 and width 100, (800 - 750) / 100 = 0.5.
            if (placement.tVcB5WCID + width > stateRoot.tVcB5WCID.Width)
            {
                double xFraction = (stateRoot.tVcB5WCID.Width - placement.tVcB5WCID) / width;
                if (placement.G6G8CYZii < 0)
                {
                    double yFraction      = (placement.G6G8CYZii + height) / height;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                if (placement.G6G8CYZii + height > stateRoot.tVcB5WCID.Height)
                {
                    double yFraction      = (stateRoot.tVcB5WCID.Height - placement.G6G8CYZii) / height;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                double visible = xFraction;
                return visible;
            }
            if (placement.G6G8CYZii < 0)
            {
                double yFraction = (placement.G6G8CYZii + height) / height;
                if (placement.tVcB5WCID < 0)
                {
                    double xFraction = (placement.tVcB5WCID + width) / width;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                if (placement.tVcB5WCID + width > stateRoot.tVcB5WCID.Width)
                {
                    double xFraction = (stateRoot.tVcB5WCID.Width - placement.tVcB5WCID) / width;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                double visible = yFraction;
                return visible;
            }
            if (placement.G6G8CYZii + height > stateRoot.tVcB5WCID.Height)
            {
                double yFraction = (stateRoot.tVcB5WCID.Height - placement.G6G8CYZii) / height;
                if (placement.tVcB5WCID < 0)
                {
                    double xFraction = (placement.tVcB5WCID + width) / width;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                if (placement.tVcB5WCID + width > stateRoot.tVcB5WCID.Width)
                {
                    double xFraction = (stateRoot.tVcB5WCID.Width - placement.tVcB5WCID) / width;
                    double fraction = Math.Min(xFraction, yFraction);
                    return fraction;
                }
                double visible = yFraction;
                return visible;
            }
            // Reached only when no edge is crossed, so a fully inside placement counts as wholly
            // visible.
            double whole = 1;
            return whole;
        }

        /// <summary>
        /// Gives element the z-index zIndex; a non-zero target is swapped with the first other
        /// child already holding it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetZOrder(Canvas canvas, UIElement element, int zIndex)
        {
            // Zero is set directly, with no swap, so several children can share index zero.
            if (zIndex == 0)
            {
                Panel.SetZIndex(element, zIndex);
            }
            else
            {
                // Captured before the loop so the displaced child can take the element's old
                // index. If the element is at 2, moving to 5 sends a child at 5 to 2.
                int oldIndex     = Panel.GetZIndex(element);
                foreach (UIElement child in canvas.Children)
                {
                    if (child == element)
                    {
                        continue;
                    }
                    int childIndex = Panel.GetZIndex(child);
                    if (childIndex == zIndex)
                    {
                        // The break means only the first child found at the target index moves;
                        // other children with that index keep it.
                        Panel.SetZIndex(child, oldIndex);
                        break;
                    }
                }
                Panel.SetZIndex(element, zIndex);
            }
        }
        /// <summary>
        /// Repeat tick. EndIndex counts ticks and the timer stops once it exceeds tsAJ2PODBK or
        /// once ticks times interval passes lastPosition. Each remaining tick replays every
        /// startable entry of Nodes using the same skip rules as StartGroup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRepeatTick(object sender, EventArgs e)
        {
            DispatcherTimer timer = (DispatcherTimer) sender;
            // With tsAJ2PODBK 3, a 2 s interval and lastPosition 5 s: tick 1 is at 2000 ms and
            // replays, tick 2 is at 4000 ms and replays, tick 3 is at 6000 ms, which is over 5000,
            // so the timer stops.
            if (++EndIndex > tsAJ2PODBK)
            {
                timer.Stop();
            }
            else if (EndIndex * timer.Interval.TotalMilliseconds > lastPosition.TotalMilliseconds)
            {
                timer.Stop();
            }
            else
            {
                // Iterates Nodes rather than the group passed to StartGroup, so the replayed set
                // is whatever Nodes holds when the tick fires.
                foreach (object node in Nodes)
                {
                    if (node.GetType() == typeof(Group))
                    {
                        Group child = (Group) node;
                        if (child.axo)
                        {
                            continue;
                        }
                        child.UrnxctmHJ();
                    }
                    if (node.GetType() == typeof(AnimatedElementBase))
                    {
                        AnimatedElementBase animated = (AnimatedElementBase) node;
                        if (animated.hyEa5bTbG || animated.U0gH0OhTf == null)
                        {
                            continue;
                        }
                        animated.ayj();
                    }
                    if (node.GetType() == typeof(Clip))
                    {
                        Clip clip = (Clip) node;
                        if (clip.o64ahAwfU || clip.dy1gUBRa4 == null)
                        {
                            continue;
                        }
                        clip.n3lSCEQF6();
                    }
                    if (node.GetType() == typeof(ImageElement))
                    {
                        ImageElement image = (ImageElement) node;
                        if (image.aor || image.L1KCeFpRu == null)
                        {
                            continue;
                        }
                        image.CGPmfNMtF();
                    }
                }
            }
        }

        /// <summary>
        /// Span between Source.yDg0gNJod and Source.ljvS4m8qS. StartGroup stores it as the upper
        /// time limit for repeats.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeSpan GetDuration()
        {
            TimeSpan duration = Source.ljvS4m8qS - Source.yDg0gNJod;
            return duration;
        }
    }
}
