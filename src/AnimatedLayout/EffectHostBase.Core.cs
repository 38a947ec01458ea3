using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using App.Strings;
using App.Tree;
using SettingsLookup;

namespace AnimatedLayout
{
    /// <summary>
    /// State of an effect host: the overlay window and canvas, the effect model and timings, the
    /// storyboards and the items it plays.
    /// </summary>
    internal partial class EffectHostBase
    {
        public Window HostWindow;
        public Canvas ContentCanvas;
        public UIElement Element;
        public Storyboard MainStoryboard;
        public Timeline FrameAnimation;
        public Playback.PlaybackClock Clock;
        public EffectTiming RenderState;
        /// <summary>
        /// The settings of the effect. A host's settings are those of its kind, so with a Parent
        /// this is the Parent's model (what the panel, the export and Clone read).
        /// </summary>
        public EffectModels.EffectModel Model
        {
            get { return Parent != null ? Parent.Model : model; }
            set { if (Parent != null) Parent.Model = value; else model = value; }
        }
        private EffectModels.EffectModel model;
        public EffectHostBase Parent;
        public App.Layout.AnimationController Controller;
        public List<EntranceElement> Elements;
        public List<object> Animators;
        public List<object> DeferredItems;
        public List<Point[]> CachedPaths;
        public List<ItemKind.ClipDirection> StripCodes;
        public ElementSnapshots.ElementSnapshot SavedState;
        public double IntervalSeconds;
        public int LoopCount;
        public int TickCount;
        public int Attempts;
        public int frameCount;
        public int RepeatCount;
        public DispatcherTimer playbackTimer;
        public TimeSpan totalDuration;
        public TimeSpan Tolerance;
        public TimeSpan ElapsedTime;
        public TimeSpan ElapsedTime2;
        public DateTime StartTime;
        public string Label;
        public Rect Bounds;
        public bool IsActive;
        public bool IsStopped;
        public bool IsHidden;
        public bool IsEnabled;
        public bool IsBusy;
        public object Owner;
        public List<ElementAnnotations.Annotation> Annotations;
        public List<ElementSnapshots.ElementSnapshot> VisibilityEntries;
        public ScalableBlocks.ScalableItem Track;
        public ScalableBlocks.ScalableItem DeferredTrack;
        public List<ScheduleBookmarks.Bookmark> Bookmarks;
        public ItemKind.ItemKind3 RunMode;
        public ItemKind.ItemKind3 TimelineKind;
        public TimeSpan RemainTime;
        public double Rate;
        public string AssetFolder;
        public string AssetFile;
        public List<object> Triggers;
        public Dictionary<string, string> Properties;
        public System.Windows.Controls.TextBlock X9i3peJK7h;
        /// <summary>
        /// The main storyboard as the XAML the package reader hands over.
        /// </summary>
        public string mLA3fWnAbj { get { return MainStoryboard == null ? null : System.Windows.Markup.XamlWriter.Save(MainStoryboard); } set { MainStoryboard = System.Windows.Markup.XamlReader.Parse(value) as Storyboard; } }

        // The same members under the names other callers use.
        public List<object> Children { get { return Animators; } set { Animators = value; } }
        public List<object> Effects { get { return DeferredItems; } set { DeferredItems = value; } }
        public ScalableBlocks.ScalableItem Renderer { get { return Track; } set { Track = value; } }
        public ScalableBlocks.ScalableItem FooterPanel { get { return DeferredTrack; } set { DeferredTrack = value; } }
        public List<ElementAnnotations.Annotation> Notes { get { return Annotations; } set { Annotations = value; } }
        public List<ElementSnapshots.ElementSnapshot> VisibilityQueue { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public EffectHostBase Effect { get { return Parent; } set { Parent = value; } }
        public Size Size { get { return Bounds.Size; } }

        public EffectHostBase()
            : this(false, Rect.Empty)
        {
        }

        /// <summary>
        /// Empty item lists and a fresh render state, so a new host can be filled and played.
        /// </summary>
        private void InitializeState()
        {
            RenderState = new EffectTiming();
            Elements = new List<EntranceElement>();
            Animators = new List<object>();
            DeferredItems = new List<object>();
            CachedPaths = new List<Point[]>();
            Annotations = new List<ElementAnnotations.Annotation>();
            Bookmarks = new List<ScheduleBookmarks.Bookmark>();
            Properties = new Dictionary<string, string>();
        }

        /// <summary>
        /// Starts the effect: the host's items become the model's first group (what the overlay
        /// puts on its canvas and the sparkle spawns over), then the overlay is shown and its
        /// controller started on the next tick. A kind with its own playback (the sparkle) plays
        /// the host in its place, as the host hands its other kind work to its Parent.
        /// </summary>
        public virtual void Start()
        {
            Model.Groups = new List<Disposables.ItemGroup> { new Disposables.ItemGroup(Rect.Empty, Animators) };
            if (Parent != null && Parent.GetType() == typeof(ParticleEffects.ParticleOverlay)) Parent.Start();
            else StartTicking();
        }

        public EffectHostBase Clone()
        {
            return CreateCopy();
        }

        /// <summary>
        /// True for an effect host of any kind.
        /// </summary>
        public static bool IsKnownType(object item)
        {
            return item is EffectHostBase;
        }

        /// <summary>
        /// Display names of the kinds a host can take, the default kind first, in the order
        /// CreateByName tries them.
        /// </summary>
        public static List<string> GetKindNames()
        {
            List<string> names = new List<string>();
            names.Add(PropertyPaths.LookupKeyField(AttributeNames.DefaultKind));
            foreach (string kind in KindNames)
                names.Add(PropertyPaths.LookupKeyField(kind));
            return names;
        }

        private static readonly string[] KindNames = { AttributeNames.ButtonView, AttributeNames.KindHandler12, AttributeNames.ArcStrip, AttributeNames.KindHandler11, AttributeNames.ElementKindOne, AttributeNames.DashedStrip, AttributeNames.HatchStrip, AttributeNames.GlyphStrip, AttributeNames.ParticleOverlay, AttributeNames.DotStrip, AttributeNames.FillStrip, AttributeNames.ImageStrip, AttributeNames.KindHandler05, AttributeNames.ElementKindThree, AttributeNames.BadgeView, AttributeNames.ElementKindFive, AttributeNames.CardView, AttributeNames.BorderStrip, AttributeNames.ElementKindSix, AttributeNames.BarStrip, AttributeNames.FooterView, AttributeNames.ClipStrip, AttributeNames.ElementKindSeven, AttributeNames.KindHandler24, AttributeNames.HeaderStrip, AttributeNames.CanvasView, AttributeNames.CaptionStrip, AttributeNames.GroupView };

        /// <summary>
        /// The stored option of a choice setting, as display text; null for any other setting.
        /// </summary>
        public string GetKeyText(ItemKind.ClipDirection setting)
        {
            if (setting == ItemKind.ClipDirection.Choice1) return PropertyPaths.LookupKeyField(Parent.Model.NfSxJhrPa);
            if (setting == ItemKind.ClipDirection.Choice2) return PropertyPaths.LookupKeyField(Parent.Model.uJqs2BcjC);
            if (setting == ItemKind.ClipDirection.Choice3) return PropertyPaths.LookupKeyField(Parent.Model.NZ1ccun2f);
            if (setting == ItemKind.ClipDirection.Choice4) return PropertyPaths.LookupKeyField(Parent.Model.pa2bAM8QL);
            if (setting == ItemKind.ClipDirection.Choice5) return PropertyPaths.LookupKeyField(Parent.Model.Q7SDt5Uct);
            if (setting == ItemKind.ClipDirection.Choice6) return PropertyPaths.LookupKeyField(Parent.Model.GiQK26DTN);
            if (setting == ItemKind.ClipDirection.Choice7) return PropertyPaths.LookupKeyField(Parent.Model.rHh3wfxHJp);
            if (setting == ItemKind.ClipDirection.Choice8) return PropertyPaths.LookupKeyField(Parent.Model.lV5pRW9rP);
            return null;
        }

        /// <summary>
        /// Gives a host read from a package the kind object that holds its settings, as a host
        /// drawn on the board gets one.
        /// </summary>
        public void Prepare()
        {
            if (Parent == null)
                Parent = new EffectHostBase(true, Bounds);
        }

        /// <summary>
        /// Stops the playback and clears the run counters, so the host starts over.
        /// </summary>
        public void ResetState()
        {
            StopStoryboard();
            if (playbackTimer != null && playbackTimer.IsEnabled)
                playbackTimer.Stop();
            TickCount = 0;
            IsActive = false;
        }

        /// <summary>
        /// Stops the overlay's storyboard and hides the overlay window (what ReleaseResources
        /// asks of each view kind; the particle overlay has its own).
        /// </summary>
        public void StopEffect()
        {
            StopStoryboard();
            if (HostWindow != null)
                HostWindow.Hide();
        }

        /// <summary>
        /// Moves the main storyboard to the given time on the overlay.
        /// </summary>
        public void Skip(TimeSpan time)
        {
            if (MainStoryboard != null && HostWindow != null)
                MainStoryboard.Seek(HostWindow, time, TimeSeekOrigin.BeginTime);
        }

        /// <summary>
        /// Puts the model's first group of items on the overlay canvas behind the effect layer.
        /// </summary>
        protected void BuildLayers()
        {
            if (Model.Groups.Count > 0)
                StartPlayback(Model.Groups[0]);
        }

        // The particle overlay reaches these members under its own names.
        protected Canvas g7w3dtixu9 { get { return ContentCanvas; } set { ContentCanvas = value; } }
        protected EffectTiming TimingConstants { get { return RenderState; } }
    }

    /// <summary>
    /// Durations of an effect host. The settings panel writes them under the second set of names.
    /// </summary>
    internal class EffectTiming
    {
        public TimeSpan TickInterval = TimeSpan.FromMilliseconds(100);
        public TimeSpan EntranceDuration;
        public TimeSpan ExitDuration;
        public TimeSpan StartDelay;
        public TimeSpan DisplayDuration;


        // The names the project export writes the four settings' durations with, in the
        // settings' order (Duration1 to Duration4).
        public TimeSpan Property41 { get { return TickInterval; } set { TickInterval = value; } }
        public TimeSpan Property38 { get { return EntranceDuration; } set { EntranceDuration = value; } }
        public TimeSpan Property35 { get { return DisplayDuration; } set { DisplayDuration = value; } }
        public TimeSpan Property59 { get { return ExitDuration; } set { ExitDuration = value; } }

        public EffectTiming Clone()
        {
            return (EffectTiming)MemberwiseClone();
        }
    }

    /// <summary>
    /// One animated attribute of the overlay's entrance (translate, rotate, scale or opacity).
    /// NaN marks an end that is not animated.
    /// </summary>
    internal class EntranceElement
    {
        public string Attribute;
        public double FromX = double.NaN;
        public double ToX = double.NaN;
        public double FromY = double.NaN;
        public double ToY = double.NaN;
        public double FromValue = double.NaN;
        public double ToValue = double.NaN;
        public EntranceTiming Timing = new EntranceTiming();
    }

    internal class EntranceTiming
    {
        public TimeSpan Duration;
        public TimeSpan BeginTime;
    }
}
