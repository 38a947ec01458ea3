using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace PhotoSlideshow
{
    /// <summary>
    /// State of a photo slide: the values read from the project, the items it plays, its clock,
    /// storyboards and the property-panel values.
    /// </summary>
    internal partial class PhotoSlide
    {
        public enum DisplayMode
        {
            None,
            Slideshow,
            TriggerPGMTimer,
            TriggerVirtualSet,
            debug,
            error,
            fail,
            info,
            question,
            success,
            warning,
        }

        public enum PanelState
        {
            Horizontal,
            Vertical,
            no,
            yes,
        }

        public enum DragState
        {
            normal,
            animation,
            delay,
            hyperlink,
        }

        public enum ThemeKind
        {
            success,
            warning,
            error,
        }

        // Read from the slide's attributes (ReadAttributes).
        public double duration;
        public double interval;
        public double delay;
        public double speed;
        public string slideName;
        public string title;
        public string folder;
        public string filter;
        public string captionText;
        public bool randomOrder;
        public bool loop;
        public bool showText;
        public int columns;
        public bool autoStart;
        public bool stretch;
        public bool blur;
        public double blurRadius;
        public bool shadow;
        public string logoFile;
        public double logoWidth;
        public bool showLogo;
        public bool showTitle;
        public string fontFamily;
        public bool repeat;
        public Color backgroundColor;
        public double opacity;
        public double margin;
        public double frameHeight;
        public double frameWidth;
        public bool vertical;
        public bool horizontal;
        public TransitionKind transition;
        public DirectionKind direction;
        public AlignmentKind alignment;
        public double animationTime;
        public AnimationKind animation;
        // The loader may replace these from the slide's child elements before the attributes are
        // read; the attributes then only change their time and style flags.
        public SlideAnimation enterAnimation = new SlideAnimation();
        public SlideAnimation exitAnimation = new SlideAnimation();

        // Presentation state (StartPresentation, ResetState).
        public bool isStarting;
        public AudioItems.AudioItem mediaTrack;
        public TimeSpan startOffset;
        public string storyboardXaml;
        public string basePath;
        public Image logoImage;
        public OverlaySet overlays = new OverlaySet();
        public TimeSpan trackLength;
        public System.Collections.IList markers;
        public double trackVolume;
        public string trackSource;
        public bool hasMarkers;

        // Items, clock and element.
        public List<object> Animations = new List<object>();
        public Playback.PlaybackClock Clock;
        public UIElement Target;
        public Rect Bounds;
        public Rect Bounds2;
        public Storyboard IntroStoryboard;
        public Storyboard OutroStoryboard;
        public Timeline opacityAnimation;
        public List<ElementSnapshots.ElementSnapshot> pageQueue;
        public ElementSnapshots.ElementSnapshot Snapshot;
        public List<ElementAnnotations.Annotation> annotations = new List<ElementAnnotations.Annotation>();
        public ScalableBlocks.ScalableItem pageRenderer;
        public TextBlock pageNumberLabel;
        public Image previewImage;
        public MediaViewer.BoxItem cacheStore;
        public DisplayMode Mode;

        // Timer-driven animation (OnTimerTick).
        public int TickCount;
        public int MaxTicks;
        public TimeSpan idleTimeout;
        public int RepeatCount;
        public DispatcherTimer RefreshTimer;

        // Playback settings edited in the schedule panel.
        public App.Tree.ItemKind.ItemKind3 pageSource;
        public TimeSpan elapsedTime;
        public List<ScheduleBookmarks.Bookmark> pageBookmarks = new List<ScheduleBookmarks.Bookmark>();
        public bool isReady;
        public bool isLoaded;
        public bool isZoomed;

        // Property-panel flags, metrics and colour.
        public bool IsAutoReversed;
        public bool IsLocked;
        public bool IsEnabled;
        public bool IsHitTestVisible;
        public bool IsCollapsed;
        public bool IsExpanded;
        public bool IsSmooth;
        public bool IsHighlighted;
        public bool IsBold;
        public bool IsRunning;
        public bool IsPaused;
        public bool IsFrozen;
        public double Offset;
        public double MarginLeft;
        public double ScaleX;
        public double ScaleY;
        public double Rotation;
        public double LeftPadding;
        public double SkewY;
        public double BorderWidth;
        public double BorderRadius;
        public double LineSpacing;
        public Color AccentColor;
        public int qualityPercent;
        public PanelState Panel;
        public DragState Zoom;
        public string PrimaryFontName;
        public string SecondaryFontName;
        public string HeaderFontName;
        public string documentTitle;
        public string documentPath;

        // Settings written with the slide.
        public ValueRanges.InverseFormula leftPanelSettings = new ValueRanges.InverseFormula();
        public ValueRanges.InverseFormula rightPanelSettings = new ValueRanges.InverseFormula();
        public App.Layout.AnimationController pageMargin;
        public App.Styling.LoaderStyle watermark = new App.Styling.LoaderStyle();
        public App.Layout.LayoutState styleSheet = new App.Layout.LayoutState();
        public InputGate InputGate = new InputGate();
        public SlideDescriptor Descriptor = new SlideDescriptor();

        // Player process and the parts StopAll stops.
        public Process ChildProcess;
        public TextWriter OutputSink;
        public bool IsUpdating;
        public MediaElement pageBorder;
        public DispatcherTimer commandQueue;
        public Window OwnerWindow;
        public App.Animation.AnimationDriver PrimaryLayer;
        public App.Animation.AnimationDriver SecondaryLayer;
        public App.Animation.AnimationDriver TertiaryLayer;
        public App.Animation.AnimationDriver Animator;
        public List<string> Status;

        // The same values under the names the editor, the board and the package reader use.
        public Rect area { get { return Bounds; } set { Bounds = value; } }
        public Rect sourceArea { get { return Bounds2; } set { Bounds2 = value; } }
        public string Title { get { return title; } set { title = value; } }
        public string Caption { get { return captionText; } set { captionText = value; } }
        public string titleText { get { return slideName; } set { slideName = value; } }
        public List<object> Children { get { return Animations; } set { Animations = value; } }
        public Size Size { get { return Bounds.Size; } }
        public InputGate iqcRmnaBj { get { return InputGate; } set { InputGate = value; } }

        public enum TransitionKind
        {
            None,
            Fade,
            Slide,
            Zoom,
            Rotate,
            Push,
            Wipe,
            Effect,
        }

        public enum DirectionKind
        {
            Horizontal,
            Vertical,
        }

        public enum AlignmentKind
        {
            Top,
            Bottom,
            Left,
            Right,
        }

        public enum AnimationKind
        {
            None,
            FadeIn,
            SlideIn,
            ZoomIn,
        }

        /// <summary>
        /// Time and style of the slide's enter or exit animation.
        /// </summary>
        public class SlideAnimation
        {
            public double AnimationTime;
            public bool FadeIn;
            public bool SlideIn;
            public bool ZoomIn;
        }

        /// <summary>
        /// Drives the Effect transition: ticks the slide's animations with its refresh timer, every
        /// interval milliseconds, until OnTimerTick stops the timer (after MaxTicks ticks or once
        /// the ticks pass the slide's shown time, from its clock's first to last key frame).
        /// </summary>
        public class EffectController
        {
            public EffectController(PhotoSlide slide)
            {
                slide.TickCount = 0;
                slide.idleTimeout = slide.Clock == null ? TimeSpan.Zero : slide.Clock.End - slide.Clock.Begin;
                slide.RefreshTimer = new DispatcherTimer();
                slide.RefreshTimer.Interval = TimeSpan.FromMilliseconds(slide.interval);
                slide.RefreshTimer.Tick += slide.OnTimerTick;
                slide.RefreshTimer.Start();
            }
        }

        /// <summary>
        /// Loads every photo of the slide's folder (those matching filter, when one is set) and
        /// adds them to the items, in random order when randomOrder is set. Files that do not load
        /// as an image are left out.
        /// </summary>
        public void LoadFolder()
        {
            List<string> files = new List<string>(filter != null ? Directory.GetFiles(folder, filter) : Directory.GetFiles(folder));
            if (randomOrder)
            {
                Random random = new Random();
                for (int i = files.Count - 1; i > 0; i--)
                {
                    int j = random.Next(i + 1);
                    string file = files[i];
                    files[i] = files[j];
                    files[j] = file;
                }
            }
            foreach (string file in files)
            {
                Handles.PhotoItem item = LoadPhotoItem(file);
                if (item != null)
                {
                    Animations.Add(item);
                }
            }
        }

        /// <summary>
        /// Stops the slide's media track and rewinds it.
        /// </summary>
        public void StopMedia()
        {
            if (mediaTrack != null)
            {
                mediaTrack.Reset();
            }
        }

        /// <summary>
        /// A copy with its own item and bookmark lists; the element and its entries are built
        /// again for the copy when it is placed.
        /// </summary>
        public PhotoSlide Clone()
        {
            PhotoSlide copy = (PhotoSlide)MemberwiseClone();
            copy.Animations = new List<object>(Animations);
            copy.pageBookmarks = new List<ScheduleBookmarks.Bookmark>(pageBookmarks);
            copy.annotations = new List<ElementAnnotations.Annotation>();
            copy.Target = null;
            copy.pageQueue = null;
            return copy;
        }

        /// <summary>
        /// Text values for the property panel: the mode in its looked-up form for BaseName, and
        /// the caption. Other kinds have no text.
        /// </summary>
        public string GetText(App.Tree.ItemKind.ClipDirection kind)
        {
            if (kind == App.Tree.ItemKind.ClipDirection.BaseName)
                return SettingsLookup.PropertyPaths.LookupKeyField(App.Tree.ItemKind.GetCategoryLabel(Mode));
            if (kind == App.Tree.ItemKind.ClipDirection.Caption)
                return Caption;
            return null;
        }

        /// <summary>
        /// The element's value of a layout property, as GetPropertyValue reads it.
        /// </summary>
        public double GetPropertyMetric(DependencyProperty property)
        {
            return GetPropertyValue(property);
        }

        /// <summary>
        /// Writes a property-panel edit of a layout property through ApplySnapshot, so that
        /// GetPropertyValue reads it back.
        /// </summary>
        public void SetPropertyMetric(DependencyProperty property, double value)
        {
            ElementSnapshots.ElementSnapshot snapshot = new ElementSnapshots.ElementSnapshot();
            snapshot.Property = property;
            snapshot.RepeatCount = (int)value;
            snapshot.Left = value;
            snapshot.Top = value;
            snapshot.Width = value;
            snapshot.Height = value;
            ApplySnapshot(snapshot);
        }

        /// <summary>
        /// Writes a property-panel flag edit to the field GetFlag reads.
        /// </summary>
        public void SetFlag(App.Tree.ItemKind.ClipDirection kind, bool flag)
        {
            switch (kind)
            {
                case App.Tree.ItemKind.ClipDirection.AutoReverse: IsAutoReversed = flag; break;
                case App.Tree.ItemKind.ClipDirection.Locked: IsLocked = flag; break;
                case App.Tree.ItemKind.ClipDirection.Enabled: IsEnabled = flag; break;
                case App.Tree.ItemKind.ClipDirection.HitTestVisible: IsHitTestVisible = flag; break;
                case App.Tree.ItemKind.ClipDirection.Collapsed: IsCollapsed = flag; break;
                case App.Tree.ItemKind.ClipDirection.Expanded: IsExpanded = flag; break;
                case App.Tree.ItemKind.ClipDirection.Smooth: IsSmooth = flag; break;
                case App.Tree.ItemKind.ClipDirection.Highlighted: IsHighlighted = flag; break;
                case App.Tree.ItemKind.ClipDirection.Bold: IsBold = flag; break;
                case App.Tree.ItemKind.ClipDirection.Running: IsRunning = flag; break;
                case App.Tree.ItemKind.ClipDirection.Paused: IsPaused = flag; break;
                case App.Tree.ItemKind.ClipDirection.Frozen: IsFrozen = flag; break;
            }
        }

        /// <summary>
        /// Writes a property-panel number edit to the field GetMetric reads.
        /// </summary>
        public void SetMetric(App.Tree.ItemKind.ClipDirection kind, double value)
        {
            switch (kind)
            {
                case App.Tree.ItemKind.ClipDirection.Offset: Offset = value; break;
                case App.Tree.ItemKind.ClipDirection.MarginLeft: MarginLeft = value; break;
                case App.Tree.ItemKind.ClipDirection.ScaleX: ScaleX = value; break;
                case App.Tree.ItemKind.ClipDirection.ScaleY: ScaleY = value; break;
                case App.Tree.ItemKind.ClipDirection.Rotation: Rotation = value; break;
                case App.Tree.ItemKind.ClipDirection.LeftPadding: LeftPadding = value; break;
                case App.Tree.ItemKind.ClipDirection.SkewY: SkewY = value; break;
                case App.Tree.ItemKind.ClipDirection.BorderWidth: BorderWidth = value; break;
                case App.Tree.ItemKind.ClipDirection.BorderRadius: BorderRadius = value; break;
                case App.Tree.ItemKind.ClipDirection.ClipX: Bounds2.X = value; break;
                case App.Tree.ItemKind.ClipDirection.ClipY: Bounds2.Y = value; break;
                case App.Tree.ItemKind.ClipDirection.ClipWidth: Bounds2.Width = value; break;
                case App.Tree.ItemKind.ClipDirection.ClipHeight: Bounds2.Height = value; break;
                case App.Tree.ItemKind.ClipDirection.LineSpacing: LineSpacing = value; break;
            }
        }

        /// <summary>
        /// Writes a property-panel text edit back: the mode whose looked-up label is the text for
        /// BaseName, the caption for Caption.
        /// </summary>
        public void SetText(App.Tree.ItemKind.ClipDirection kind, string text)
        {
            if (kind == App.Tree.ItemKind.ClipDirection.BaseName)
            {
                foreach (DisplayMode mode in Enum.GetValues(typeof(DisplayMode)))
                {
                    if (SettingsLookup.PropertyPaths.LookupKeyField(App.Tree.ItemKind.GetCategoryLabel(mode)) == text)
                    {
                        Mode = mode;
                        return;
                    }
                }
            }
            if (kind == App.Tree.ItemKind.ClipDirection.Caption)
                Caption = text;
        }

        /// <summary>
        /// Moves the slide to new bounds; the element follows on its canvas.
        /// </summary>
        public void SetBounds(Rect bounds)
        {
            Bounds = bounds;
            if (Target != null)
            {
                Canvas.SetLeft(Target, bounds.X);
                Canvas.SetTop(Target, bounds.Y);
            }
        }

        /// <summary>
        /// The playable items that an update has not removed, in list order.
        /// </summary>
        public List<object> GetAnimationItems()
        {
            List<object> list = new List<object>();
            foreach (object item in Animations)
            {
                if (item.GetType() == typeof(Disposables.ItemGroup) && ((Disposables.ItemGroup)item).IsRemoved) continue;
                if (item.GetType() == typeof(Handles.PhotoItem) && ((Handles.PhotoItem)item).IsRemoved) continue;
                if (item.GetType() == typeof(Overlays.OverlayItem) && ((Overlays.OverlayItem)item).IsRemoved) continue;
                if (item.GetType() == typeof(Markers.ElementItem) && ((Markers.ElementItem)item).IsRemoved) continue;
                list.Add(item);
            }
            return list;
        }
    }

    /// <summary>
    /// Images shown over a slide. StartPresentation loads each entry and keeps only those that
    /// load.
    /// </summary>
    internal class OverlaySet
    {
        public List<OverlayEntry> Entries = new List<OverlayEntry>();
    }

    /// <summary>
    /// One overlay image: its file, the canvas it goes on and where.
    /// </summary>
    internal class OverlayEntry
    {
        public string FilePath;
        public Canvas Host;
        public Point Position;
        public Image Target;

        /// <summary>
        /// Reads the image file; Target stays null when the file is missing.
        /// </summary>
        public void Load()
        {
            Image image = LoadImage(FilePath);
            if (image != null) Target = image;
        }

        /// <summary>
        /// An image of the file, read whole on load; null when there is no such file.
        /// </summary>
        public static Image LoadImage(string path)
        {
            if (path == null || !File.Exists(path)) return null;
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(Path.GetFullPath(path));
            bitmap.EndInit();
            Image image = new Image();
            image.Source = bitmap;
            return image;
        }

        /// <summary>
        /// Puts the image on its canvas at its position.
        /// </summary>
        public void Attach()
        {
            if (Host == null) return;
            Canvas.SetLeft(Target, Position.X);
            Canvas.SetTop(Target, Position.Y);
            Host.Children.Add(Target);
        }
    }

    /// <summary>
    /// Whether the player process takes commands as text.
    /// </summary>
    internal class InputGate
    {
        public bool IsEnabled;
    }

    /// <summary>
    /// The slide's name as the update log reports it.
    /// </summary>
    internal class SlideDescriptor
    {
        public string Name;
    }
}
