/*
 * Maps composite attribute keys to lookup-field strings, prepares an effect host's state, and
 * shows a borderless transparent overlay window driven by a dispatcher timer. The constructor
 * resets the host's flags and counters, runs InitializeState, and can create a Model holding the
 * given bounds before InitializeStripCodes runs. StartTicking first calls ShowOverlay, which
 * builds the window from Model.Bounds the first time and reuses it after that. It then starts a
 * timer that calls OnTimerTick every RenderState.TickInterval.
 */
namespace AnimatedLayout
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using App.Strings;
    using SettingsLookup;

    internal partial class EffectHostBase
    {
        /// <summary>
        /// Compares the key with Default and with each of the 30 concatenations FamilyN + ModeM (N
        /// from 1 to 10, M from 1 to 3) in order, and the first match wins. A matching pair returns
        /// the family's lookup field followed by the mode's lookup field. For example, a key equal
        /// to Family2 + Mode3 yields LookupKeyField(Family2) + LookupKeyField(Mode3). A key that
        /// matches no branch is returned unchanged.
        /// </summary>
        private string ResolveKeyName(string key)
        {
            // Default is the only case that maps to a single lookup field rather than to a family
            // and mode pair.
            if (key == AttributeNames.Default) return PropertyPaths.LookupKeyField(AttributeNames.Default);
            else if (key == AttributeNames.Family1 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family1) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family1 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family1) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family1 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family1) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family2 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family2) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family2 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family2) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family2 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family2) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family3 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family3) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family3 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family3) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family3 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family3) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family4 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family4) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family4 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family4) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family4 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family4) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family5 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family5) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family5 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family5) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family5 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family5) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family6 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family6) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family6 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family6) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family6 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family6) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family7 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family7) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family7 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family7) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family7 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family7) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family8 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family8) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family8 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family8) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family8 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family8) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family9 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family9) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family9 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family9) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family9 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family9) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else if (key == AttributeNames.Family10 + AttributeNames.Mode1) return PropertyPaths.LookupKeyField(AttributeNames.Family10) + PropertyPaths.LookupKeyField(AttributeNames.Mode1);
            else if (key == AttributeNames.Family10 + AttributeNames.Mode2) return PropertyPaths.LookupKeyField(AttributeNames.Family10) + PropertyPaths.LookupKeyField(AttributeNames.Mode2);
            else if (key == AttributeNames.Family10 + AttributeNames.Mode3) return PropertyPaths.LookupKeyField(AttributeNames.Family10) + PropertyPaths.LookupKeyField(AttributeNames.Mode3);
            else return key;
        }

        /// <summary>
        /// Sets the timing values, counters and status flags to their starting values before any
        /// other setup. IsEnabled is the only flag that starts true.
        /// </summary>
        public EffectHostBase(bool createModel, Rect bounds)
        {
            this.ElapsedTime2 = TimeSpan.Zero;
            this.IsActive = false;
            this.IsStopped = false;
            this.IsHidden = false;
            this.IsEnabled = true;
            this.IsBusy = false;
            this.frameCount = 0;
            this.IntervalSeconds = 0;
            this.Attempts = 0;
            this.ElapsedTime = TimeSpan.Zero;
            // Runs after the resets above, so anything InitializeState assigns is not overwritten
            // by them.
            this.InitializeState();
            // When createModel is false, the constructor stops here and does not create Model.
            // ShowOverlay reads Model.Bounds, so it needs Model to be set some other way first.
            if (!createModel) return;
            Model = new EffectModels.EffectModel();
            Model.Bounds = bounds;
            Model.HasBounds = true;
            // Runs last so that it sees the newly created Model and its bounds.
            InitializeStripCodes();
        }

        private void ShowOverlay()
        {
            // The window is built only once. Later calls skip this block and just show it again,
            // so bounds or layer changes made after the first call do not reach the window.
            if (HostWindow == null)
            {
                HostWindow = new Window();
                HostWindow.Left = Model.Bounds.X;
                HostWindow.Top = Model.Bounds.Y;
                HostWindow.Width = Model.Bounds.Width;
                HostWindow.Height = Model.Bounds.Height;
                // WPF allows AllowsTransparency only when WindowStyle is None, and both must be
                // set before the window is first shown.
                HostWindow.WindowStyle = WindowStyle.None;
                HostWindow.ResizeMode = ResizeMode.NoResize;
                HostWindow.AllowsTransparency = true;
                HostWindow.Background = Brushes.Transparent;
                HostWindow.ShowInTaskbar = false;
                // A Canvas places its children by explicit coordinates inside the window area.
                ContentCanvas = new Canvas();
                HostWindow.Content = ContentCanvas;
                // Layers are built only when at least one layer flag is set, and only during this
                // first creation of the window.
                if (Model.HasBackgroundLayer || Model.HasForegroundLayer)
                {
                    BuildLayers();
                }
            }
            // Topmost is applied on every call, including calls that reuse the existing window.
            HostWindow.Topmost = true;
            HostWindow.Show();
        }

        /// <summary>
        /// Calls ShowOverlay before creating the timer, so the window and canvas already exist when
        /// the first tick arrives.
        /// </summary>
        public void StartTicking()
        {
            ShowOverlay();
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it. When
            // this runs on the UI thread, OnTimerTick can update the window directly.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = RenderState.TickInterval;
            timer.Tick += OnTimerTick;
            // The handler is attached before Start, so no tick is raised without OnTimerTick in
            // place.
            timer.Start();
        }
    }
}
