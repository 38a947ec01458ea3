/*
 * Runs one timed sparkle animation in a canvas on a reusable overlay window, and also sorts strips
 * by clip direction. Start requires at least one item in the model's first group. It stops any
 * earlier run, prepares the window and spawn points, then starts two timers with the same
 * interval. Each update tick decides whether to fade or stop, then moves particles, removes
 * finished ones and may spawn one more. Particles stay in the shared list until StopEffect clears
 * it. FilterStrips and RegisterSupportedKinds work from the same 25 clip directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnimatedLayout;
using App.Strings;

namespace ParticleEffects
{
    /// <summary>
    /// Drives a sparkle effect on a borderless, transparent, topmost window placed over
    /// Model.Bounds. One update tick moves, fades and shrinks the particles and adds at most one
    /// new particle, until the run time ends.
    /// </summary>
    class ParticleOverlay : EffectHostBase
    {
        /// <summary>
        /// Counts the update ticks that have tried to spawn a particle. PrepareOverlay resets it
        /// and OnUpdateTick compares it with Model.BDQkapENb.
        /// </summary>
        int spawnCount;
        int frameCount;
        Rect region;
        Canvas canvas;
        /// <summary>
        /// Holds every particle spawned in the current run, including finished ones flagged with
        /// hQqu6OU9t. Only StopEffect empties it, so during a run it grows to at most
        /// Model.BDQkapENb entries.
        /// </summary>
        List<Particle> particles;
        /// <summary>
        /// Points in canvas coordinates where new particles are placed, rebuilt by every
        /// PrepareOverlay.
        /// </summary>
        Point[] spawnPoints;
        /// <summary>
        /// Selects the spawn point. Only Start advances it, so all particles of one run share a
        /// point and successive runs step through the array.
        /// </summary>
        int spawnPointIndex = 0;
        DateTime startTime;
        /// <summary>
        /// Set once the run enters its last TimingConstants.ExitDuration. From then on every tick
        /// also lowers opacity by fadeStep.
        /// </summary>
        bool fadingOut;
        /// <summary>
        /// Opacity taken off per tick while fading, sized so the exit duration takes a fully opaque
        /// particle to 0.
        /// </summary>
        double fadeStep;
        /// <summary>
        /// Both timers are kept in fields so StopEffect can stop them. Each Start replaces them
        /// with new instances.
        /// </summary>
        System.Windows.Threading.DispatcherTimer updateTimer = null;
        System.Windows.Threading.DispatcherTimer spawnTimer = null;
        /// <summary>
        /// Fills StripCodes but leaves Model to the base class.
        /// </summary>
        public ParticleOverlay()
        {
            particles = new List<Particle>();
            RegisterSupportedKinds();
        }
        public override void Start()
        {
            // With no first group or an empty first group, Start does nothing. Any earlier run
            // keeps going because StopEffect has not been called yet.
            if (Model.Groups.Count < 1 || Model.Groups[0].Items.Count < 1)
                return;
            // A restart first stops the old timers and clears old particles from the canvas, so
            // two runs never draw at once.
            StopEffect();
            PrepareOverlay();
            startTime = DateTime.Now;

            // This timer drives the whole animation through OnUpdateTick: fade, stop, move, remove
            // and spawn.
            System.Windows.Threading.DispatcherTimer updateTick = new System.Windows.Threading.DispatcherTimer();
            updateTick.Interval = TimingConstants.TickInterval;
            updateTick.Tick += OnUpdateTick;
            updateTimer = updateTick;
            // A second timer at the same interval runs the base class tick handler alongside the
            // particle update.
            System.Windows.Threading.DispatcherTimer spawnTick = new System.Windows.Threading.DispatcherTimer();
            spawnTick.Interval = TimingConstants.TickInterval;
            spawnTick.Tick += base.OnTimerTick;
            spawnTimer = spawnTick;
            updateTick.Start();
            spawnTick.Start();
            // Incremented after the timers start, so the next Start uses the following spawn
            // point. SpawnParticle wraps the index back to 0 once it passes the end.
            spawnPointIndex++;
        }
        private void PrepareOverlay()
        {
            spawnCount = 0;
            frameCount = 0;
            fadingOut = false;
            // With the defaults of 1000 ms exit and 100 ms ticks, this is 1 / (1000 / 100) = 0.1
            // per tick. That is ten ticks from opacity 1 to 0.
            fadeStep = 1.0 / (TimingConstants.ExitDuration.TotalMilliseconds / TimingConstants.TickInterval.TotalMilliseconds);
            // Defaults for out-of-range settings: a direction-change interval below 1 becomes 20,
            // and Model.HgEVRsG27 outside 0 to 1 becomes 0.
            if (Model.k9wWNIC0n < 1)
            {
                Model.k9wWNIC0n = 20;
            }
            if (Model.Value20 < 0 || Model.Value20 > 1)
            {
                Model.Value20 = 0;
            }
            // When CachedPaths is empty, one point at the centre of the region is used instead. It is in
            // canvas coordinates, so it is measured from the window's own corner.
            spawnPoints = GetPathPoints();
            if (CachedPaths == null || CachedPaths.Count < 1)
            {
                spawnPoints = new Point[] { new Point(Model.Bounds.Width / 2, Model.Bounds.Height / 2) };
            }
            // The window and canvas are made only once and reused on later starts. The window is
            // shown and Topmost is set again on every start.
            if (HostWindow == null)
            {
                // Position and size come from Model.Bounds only when the window is first created,
                // so a later change to Bounds does not move an existing window.
                HostWindow = new Window();
                HostWindow.Left = Model.Bounds.X;
                HostWindow.Top = Model.Bounds.Y;
                HostWindow.Width = Model.Bounds.Width;
                HostWindow.Height = Model.Bounds.Height;
                HostWindow.WindowStyle = WindowStyle.None;
                HostWindow.ResizeMode = ResizeMode.NoResize;
                HostWindow.AllowsTransparency = true;
                HostWindow.Background = Brushes.Transparent;
                HostWindow.ShowInTaskbar = false;
                canvas = new Canvas();
                HostWindow.Content = canvas;
                g7w3dtixu9 = canvas;
                // The base layers are built only together with a new window, and only when either
                // flag is set.
                if (Model.KeyFlag6 || Model.KeyFlag7)
                {
                    base.BuildLayers();
                }
            }
            // Showing the window again on every start brings back a window that an earlier run
            // left hidden.
            HostWindow.Show();
            HostWindow.Topmost = true;
        }
        private void SpawnParticle()
        {
            // Start may have moved the index past the last point, and an array of a different
            // length may have been rebuilt since. Both cases fall back to the first point.
            if (spawnPointIndex >= spawnPoints.Length)
            {
                spawnPointIndex = 0;
            }
            // A null from the factory skips this spawn. The tick still counts toward the spawn
            // limit.
            Particle particle = ParticleFactory.NbcdZLhhr(Model);
            if (particle == null)
                return;
            Point point = spawnPoints[spawnPointIndex];
            particle.X = point.X;
            particle.Y = point.Y;
            // Resets the counter that UpdateParticles uses to time heading changes.
            particle.BqqUuAPO8 = 0;
            // The start heading is an integer from 0 to 7 (the upper bound of Next is exclusive).
            // It is kept as the base value, and a copy becomes the current heading.
            particle.CmyTDvsnG = App.Tree.ItemKind.Randomizer.Next(0, 8);
            particle.N0qRbw28t = particle.CmyTDvsnG;

            // Scale is applied before rotation. Both pivot on the centre of the particle's Size,
            // so shrinking and spinning happen in place.
            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children
                        .Add(new ScaleTransform(particle.ScaleX,
                                                particle.ScaleY,
                                                particle.Size.Width / 2.0,
                                                particle.Size.Height / 2.0));
            transformGroup.Children
                        .Add(new RotateTransform(particle.Angle,
                                                particle.Size.Width / 2.0,
                                                particle.Size.Height / 2.0));
            // ApplyTransforms later casts RenderTransform back to TransformGroup, so this group
            // must stay the element's transform.
            particle.P7Hfljb5i.RenderTransform = transformGroup;
            particles.Add(particle);
            // The spawn point sets the element's top-left corner, not its centre.
            Canvas.SetLeft(particle.P7Hfljb5i, particle.X);
            Canvas.SetTop(particle.P7Hfljb5i, particle.Y);
            canvas.Children.Add(particle.P7Hfljb5i);
        }
        private void UpdateParticles()
        {
            if (particles.Count < 1)
                return;
            foreach (Particle a in particles)
            {
                // Finished particles stay in the list but get no further updates.
                if (a.hQqu6OU9t)
                    continue;
                if (fadingOut)
                {
                    // While fading, fadeStep comes on top of the normal opacity loss of
                    // Model.Value14. With the defaults, that is 0.12 per tick in total.
                    a.Zhs7rZBvI -= fadeStep;
                    if (a.Zhs7rZBvI <= 0)
                    {
                        // Fade-removed particles are flagged here directly, so
                        // RemoveFinishedParticles skips them.
                        a.hQqu6OU9t = true;
                        canvas.Children.Remove(a.P7Hfljb5i);
                        continue;
                    }
                }
                // The mean of width and height scales the step length, so larger particles travel
                // further per tick.
                Double size = (a.Size.Width + a.Size.Height) / 2.0;
                // Step length per tick, drawn uniformly between Model.UcWqAii7q and Model.bhf times the
                // particle's mean size. With the defaults 0.1 and 0.2, a 20 px particle moves 2 to
                // 4 px.
                Double distance = Model.UcWqAii7q * size
                    + App.Tree.ItemKind.Randomizer.NextDouble()
                    * (Model.Property10 - Model.UcWqAii7q) * size;
                // Gets the x/y offset for the current heading and step length, then adds it to the
                // stored position.
                Point point = VectorMath.gvs3QHcTy(a.N0qRbw28t, distance, 45);
                a.X += point.X;
                a.Y += point.Y;
                // With the default 0.02 per tick, a particle starting at opacity 1 reaches 0 after
                // 50 ticks unless it shrinks away first.
                a.Zhs7rZBvI -= Model.Value14;
                // Both scale axes shrink by the same Model.wcoLYZJR5 step (0.02 by default). A
                // full-size particle goes negative after about 50 ticks and is then removed in
                // RemoveFinishedParticles.
                a.ScaleX -= Model.wcoLYZJR5;
                a.ScaleY -= Model.wcoLYZJR5;
                // Model.lBaajdASY is added to the rotation each tick; RotateTransform reads it in
                // degrees, so the default 2 turns a particle 2° per tick.
                a.Angle += Model.lBaajdASY;
                // The post-increment means the heading changes once the counter was already past
                // Model.k9wWNIC0n. With 20, that is every 22 ticks.
                if (a.BqqUuAPO8++ > Model.k9wWNIC0n)
                {
                    // A new heading is always the start heading plus 0 to Model.bhh - 1, so a
                    // particle stays close to its first direction. With bhh = 2 it is the start
                    // value or one above it.
                    a.N0qRbw28t = a.CmyTDvsnG + App.Tree.ItemKind.Randomizer.Next(0, Model.bhh);
                    a.BqqUuAPO8 = 0;
                }
                // The new values reach the screen only through ApplyTransforms.
                ApplyTransforms(a);
            }
        }
        /// <summary>
        /// Copies the particle's model values onto its visual: scale and angle onto the matching
        /// transforms, then opacity and canvas position.
        /// </summary>
        private void ApplyTransforms(Particle a)
        {
            // Finds the transforms by exact type rather than by position, so their order in the
            // group does not matter here.
            TransformGroup transformGroup = ((TransformGroup)a.P7Hfljb5i.RenderTransform);
            foreach (Transform t in transformGroup.Children)
            {
                if (t.GetType() == typeof(ScaleTransform))
                {
                    ScaleTransform s = (ScaleTransform)t;
                    s.ScaleX = a.ScaleX;
                    s.ScaleY = a.ScaleY;
                }
                if (t.GetType() == typeof(RotateTransform))
                {
                    RotateTransform r = (RotateTransform)t;
                    r.Angle = a.Angle;
                }
            }
            // Opacity is written even when the value has dropped to or below 0.
            // RemoveFinishedParticles relies on that to detect used-up particles.
            a.P7Hfljb5i.Opacity = a.Zhs7rZBvI;
            Canvas.SetLeft(a.P7Hfljb5i, a.X);
            Canvas.SetTop(a.P7Hfljb5i, a.Y);
        }
        /// <summary>
        /// Flags and takes off the canvas any particle whose visual opacity is at or below 0, or
        /// whose scale on either axis has gone negative. Particles stay in the list.
        /// </summary>
        private void RemoveFinishedParticles()
        {
            foreach (Particle a in particles)
            {
                if (a.hQqu6OU9t)
                {
                    continue;
                }
                if (a.P7Hfljb5i == null)
                {
                    continue;
                }
                // This reads the visual's Opacity, which ApplyTransforms has just set from
                // Zhs7rZBvI in the same tick.
                if (a.P7Hfljb5i.Opacity <= 0)
                {
                    // A particle is flagged only if its visual was still on the canvas. The
                    // Contains check also keeps a second matching test in this loop from removing
                    // it twice.
                    if (canvas.Children.Contains(a.P7Hfljb5i))
                    {
                        canvas.Children.Remove(a.P7Hfljb5i);
                        a.hQqu6OU9t = true;
                    }
                }
                if (a.ScaleX < 0 || a.ScaleY < 0)
                {
                    if (canvas.Children.Contains(a.P7Hfljb5i))
                    {
                        canvas.Children.Remove(a.P7Hfljb5i);
                        a.hQqu6OU9t = true;
                    }
                }
            }
        }
        /// <summary>
        /// Drives one frame. Timing checks come first, then movement, then cleanup, and a spawn
        /// comes last so a new particle is not moved in the tick it appears.
        /// </summary>
        private void OnUpdateTick(object sender, EventArgs e)
        {
            // With the defaults of 10 s display and 1 s exit, fading starts once more than 9 s
            // have passed. That leaves about ten 100 ms ticks, enough for fadeStep 0.1 to take
            // full opacity to 0.
            if (DateTime.Now > startTime + TimingConstants.DisplayDuration - TimingConstants.ExitDuration)
            {
                fadingOut = true;
            }
            // The run ends after the display time, or at the next tick after the window's
            // Visibility is set to Hidden.
            if (DateTime.Now > startTime + TimingConstants.DisplayDuration || HostWindow.Visibility == Visibility.Hidden)
            {
                StopEffect();
                return;
            }
            // Removal runs right after the update, so a particle whose values crossed zero leaves
            // the canvas in the same tick.
            UpdateParticles();
            RemoveFinishedParticles();
            // The post-increment lets exactly Model.BDQkapENb particles spawn, one per tick. With the
            // default of 25 and 100 ms ticks, spawning ends after about 2.5 s.
            if (spawnCount++ >= Model.BDQkapENb)
                return;
            SpawnParticle();
        }
        /// <summary>
        /// Stops both timers and removes every particle visual from the canvas. The window is left
        /// open, and Start calls this before each run.
        /// </summary>
        public void StopEffect()
        {
            if (updateTimer != null && updateTimer.IsEnabled)
            {
                updateTimer.Stop();
            }
            if (spawnTimer != null && spawnTimer.IsEnabled)
            {
                spawnTimer.Stop();
            }
            // canvas is touched only when particles exist. Particles are created only after
            // PrepareOverlay has made the canvas, so calling this before the first run is
            // harmless.
            if (particles.Count > 0)
            {
                foreach (Particle a in particles)
                {
                    if (a.P7Hfljb5i == null)
                        continue;
                    if (canvas.Children.Contains(a.P7Hfljb5i))
                    {
                        canvas.Children.Remove(a.P7Hfljb5i);
                    }
                }
                // Clearing here is the only place finished particles leave the list.
                particles.Clear();
            }
        }
        /// <summary>
        /// Builds a fresh model. Only when useDefaults is true does it set bounds, the shared
        /// timings and the effect settings.
        /// </summary>
        public ParticleOverlay(bool useDefaults, Rect bounds)
        {
            spawnPointIndex = 0;
            updateTimer = null;
            spawnTimer = null;
            particles = new List<Particle>();
            Model = new EffectModels.EffectModel();
            // Returning here skips RegisterSupportedKinds, so StripCodes is not filled by this
            // constructor, and Model.Bounds stays unset.
            if (!useDefaults)
            {
                return;
            }
            Model.Bounds = bounds;
            // TimingConstants is the host's render state, the timings the settings panel and the
            // export use too.
            TimingConstants.DisplayDuration = TimeSpan.FromSeconds(10);
            // These timings give a 10 s run at 10 ticks per second, with the last 1 s spent
            // fading.
            TimingConstants.TickInterval = TimeSpan.FromMilliseconds(100);
            TimingConstants.ExitDuration = TimeSpan.FromSeconds(1);
            Model.rHh3wfxHJp = AttributeNames.snIdeaktNv;
            // Up to 25 particles per run, one per tick, so spawning stops after about 2.5 s at 100
            // ms ticks.
            Model.BDQkapENb = 25;
            Model.k9wWNIC0n = 20;
            Model.UcWqAii7q = 0.1;
            Model.Property10 = 0.2;
            Model.bhh = 2;
            Model.lBaajdASY = 2;
            Model.Value14 = 0.02;
            Model.wcoLYZJR5 = 0.02;
            // Not read anywhere in this class; it is left for the model's other users.
            Model.KeyFlag2 = true;
            RegisterSupportedKinds();
        }
        /// <summary>
        /// Returns a new list of the strips whose Address.Direction belongs to the set for the
        /// given kind, in input order. A kind with no branch gives an empty list, and a null list
        /// throws when iterated.
        /// </summary>
        public List<BoardLayout.ClipControl>
            FilterStrips(App.Tree.ItemKind.StripKind kind,
                    List<BoardLayout.ClipControl> strips)
        {
            List<BoardLayout.ClipControl> result = new
                                    List<BoardLayout.ClipControl>();
            foreach (BoardLayout.ClipControl a in strips)
            {
                // Only one kind branch can match, and a strip has a single direction, so each
                // strip is added at most once.
                if (kind == App.Tree.ItemKind.StripKind.Kind2)
                {
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction43)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction56)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction50)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction51)
                    {
                        result.Add(a);
                    }
                }
                if (kind ==
                    App.Tree.ItemKind.StripKind.Kind5)
                {
                    if (a.Address.Direction ==
                         App.Tree.ItemKind.ClipDirection.Direction41)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction35)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction59)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction34)
                    {
                        result.Add(a);
                    }
                }
                if (kind ==
                    App.Tree.ItemKind.StripKind.Kind9)
                {
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction12)
                    {
                        result.Add(a);
                    }
                }
                if (kind ==
                    App.Tree.ItemKind.StripKind.Kind10)
                {
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction25)
                    {
                        result.Add(a);
                    }
                }
                if (kind ==
                    App.Tree.ItemKind.StripKind.Kind11)
                {
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction19)
                    {
                        result.Add(a);
                    }
                }
                if (kind ==
                    App.Tree.ItemKind.StripKind.Kind17)
                {
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction198)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction202)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction151)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction152)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction153)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction154)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction200)
                    {
                        result.Add(a);
                    }
                }
                if (kind ==
                    App.Tree.ItemKind.StripKind.Kind18)
                {
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction199)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction203)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction155)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction156)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction157)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction158)
                    {
                        result.Add(a);
                    }
                    if (a.Address.Direction ==
                        App.Tree.ItemKind.ClipDirection.Direction201)
                    {
                        result.Add(a);
                    }
                }
            }
            // The input list is left unchanged. The caller gets a separate list even when every
            // strip matched.
            return result;
        }
        /// <summary>
        /// Replaces StripCodes with the 25 directions that FilterStrips accepts across all its
        /// kinds: 4 for Kind2, 4 for Kind5, 1 each for Kind9, Kind10 and Kind11, and 7 each for
        /// Kind17 and Kind18.
        /// </summary>
        private void RegisterSupportedKinds()
        {
            StripCodes = new List<App.Tree.ItemKind.ClipDirection>();
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction41);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction35);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction59);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction34);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction43);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction56);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction50);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction51);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction12);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction25);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction19);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction198);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction200);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction199);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction201);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction151);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction152);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction153);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction154);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction155);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction156);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction157);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction158);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction202);
            StripCodes.Add(App.Tree.ItemKind.ClipDirection.Direction203);
        }
    }
}
