/*
 * Builds an editor page's toolbar on a shared canvas. InitializeButtonList gives ButtonModels a
 * fresh empty list. BuildPrimaryButtons lays out the tool, options and refresh buttons at fixed
 * coordinates. BuildSecondaryButtons adds a row of six buttons shifted by groupOffsetX, a lower
 * row at buttonRowY, two icon images, a hidden TimePicker and a time label. Each control gets a
 * brush made from a static color, a tooltip or handler, and a place on buttonCanvas, so
 * buttonCanvas, normalBrush, groupOffsetX and buttonRowY must be set before the builders run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PhotoSlideshow;
using App.Dashboard;
using Exporting;
using BoardScenes;
using MediaViewer;
using Pickers;
using Charts;
using Packaging;
using Hosting;
using Controls;
using Editors;
using CanvasEditor;
using ToolTips;
using Playlists;
using Rendering.Models;
using AnimationTimelines;
using ThemeModels;
using App.Strings;
using Inserters;
using NoticeStrips;
using TaskScheduling;
using EditorPages;

namespace App.Tree
{
    internal partial class ItemKind : EditorPageBase
    {
        /// <summary>
        /// Static fields belong to the type, not to an instance, so every ItemKind and any other
        /// code that reaches them reads and overwrites the same values; none of them is reset per
        /// page.
        /// </summary>
        public static PlaybackState CurrentState;
        public static Random Randomizer;
        public static string PrimaryLabel;
        public static string SecondaryLabel;
        public static List<string> RecentFiles;
        public static string CurrentFileName;
        public static string StatusText;
        public static double PlaybackRate;
        public static bool IsMuted;
        public static bool IsPlaying;
        public static bool IsRecording;
        public static bool IsLooping;
        public static bool IsFullScreen;
        /// <summary>
        /// The builders copy PrimaryColor, BackgroundColor, ForegroundColor, IconColor and
        /// BorderColor into a new SolidColorBrush for each control at build time; Color is a
        /// struct, so changing these fields later does not recolor controls already built.
        /// </summary>
        public static Color PrimaryColor;
        public static Color BackgroundColor;
        public static Color HoverColor;
        public static Color PressedColor;
        public static Color ForegroundColor;
        public static Color BorderColor;
        public static Color AccentColor;
        public static Color IconColor;
        public static Color DisabledColor;
        public static Size ButtonSize;
        public static Size IconSize;
        public static Size LargeButtonSize;
        public static Size FourthExtent;
        public static Size TrackSize;
        public static Size ThumbSize;
        public static Point CursorPosition;
        public static Point DragStartPoint;
        public static Point LastMousePoint;
        public static Point FourthAnchor;
        public static Point ThirdAnchor;
        public static Point AnchorPoint;
        public static double ButtonSpacing;
        public static double SecondStart;
        public static double Duration;
        public static double FourthStart;
        public static double Opacity;
        public static double FirstDuration;
        public static double MinZoom;
        public static double MaxZoom;
        public static double AnimationSpeed;
        public static double FadeDuration;
        public static double ScaleFactor;
        public static double RotationAngle;
        public static int ColumnCount;
        public static int RowCount;
        public static double MarginLeft;
        public static double MarginTop;
        public static double PaddingRight;
        public static double PaddingBottom;
        public static double LineHeight;
        public static double LetterSpacing;
        public static double BorderThickness;
        public static bool ShowTooltips;
        public static double ElapsedSeconds;
        public static bool IsRunning;
        public static bool IsDragging;
        public static double ThresholdDistance;
        public static double DelayMilliseconds;
        public static double TimeoutSeconds;
        public static double RetryInterval;
        public static bool IsOverlayVisible;
        public static Color ShadowColor;
        public static PhotoSlide.PanelState Timeline;
        public static PhotoSlide.DragState Markers;
        public static NoticeBoard.Window1 NoticeWindow;
        public static bool IsNoticeShown;
        public static ErrorCatalog ProgressBar;
        public static EditorWindow ZoomPanel;
        /// <summary>
        /// Typed as this class itself, so one instance can be held in static state and reached
        /// without a reference to a page.
        /// </summary>
        public static ItemKind ActiveToolbar;
        public static GaugePanel Source;
        public static ChartControl Subtitles;
        public static ItemInserter Thumbnails;
        public static AlbumEditorPage Chapters;
        public static List<ColumnItem> Bookmarks;
        public static PlaylistItem Playlist;
        public static string Caption;
        public static Rect ClipBounds;
        public static List<QueueEntry> QueueItems;
        public static string Footer;
        public static bool IsAutoHide;
        public static double AutoHideDelay;
        public static ExportMode Time;
        public static PackageManifest CurrentPlayhead;
        public static double ProgressPercent;
        public static List<Process> RunningProcesses;
        /// <summary>
        /// From here on the fields are per instance, so each page keeps its own handles, brushes
        /// and layout offsets.
        /// </summary>
        public ResizeHandle LeftResizeHandle;
        public ResizeHandle RightResizeHandle;
        /// <summary>
        /// normalBrush is handed to the TimePicker in BuildSecondaryButtons, so it has to be
        /// assigned before that call.
        /// </summary>
        private SolidColorBrush normalBrush;
        private SolidColorBrush accentBrush;
        private SolidColorBrush pressedBrush;
        /// <summary>
        /// InitializeButtonList replaces this list rather than clearing it, so anything still
        /// holding the previous list keeps its old items.
        /// </summary>
        public List<ImageItem> ButtonModels;
        private ImageItem activeButton;
        private BoxItem currentBox;
        private Canvas toolbarCanvas;
        private StackPanel overflowPanel;
        private DataSourceInfo dataSource;
        /// <summary>
        /// Every control that both builders create is placed on this canvas, so it must be assigned
        /// before either builder runs.
        /// </summary>
        private Canvas buttonCanvas;
        /// <summary>
        /// Shared Y of the lower row (up, down, add and the two images); like any double field it
        /// is 0 until assigned.
        /// </summary>
        private double buttonRowY;
        private double rowOffset;
        /// <summary>
        /// Horizontal shift for the six-button row and the time label; with 0 the row starts at X
        /// 20.
        /// </summary>
        private double groupOffsetX;
        private double zoomLevel;
        private Size blockSize;
        /// <summary>
        /// Created in BuildSecondaryButtons and kept here so it can be shown or hidden later.
        /// </summary>
        private TimePicker volumeSlider;
        /// <summary>
        /// Created in BuildSecondaryButtons with a zero time; kept so its text can be updated.
        /// </summary>
        private Label timeLabel;
        public ItemHost Host;
        private bool isHandlingClick;
        private UIElement hoverTarget;
        private Canvas dropCanvas;
        private ArrowButton playButton;
        private ArrowButton pauseButton;

        /// <summary>
        /// ButtonModels is null until this runs, so it must come before anything adds to it;
        /// calling it again discards existing entries.
        /// </summary>
        private void InitializeButtonList()
        {
            ButtonModels = new List<TaskScheduling.ImageItem>();
        }

        /// <summary>
        /// Places a two-row grid of six tool buttons plus options and refresh buttons at absolute
        /// coordinates. The single local button is reassigned for each new control, so each
        /// tooltip, Name and handler must be attached before the next reassignment or it lands on
        /// the wrong control.
        /// </summary>
        private void BuildPrimaryButtons()
        {
            // Each tool button gets its own new brush from BackgroundColor plus the shared black
            // brush; here the two sizes are 20x20 and 14x14.
            ArrowButton button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Pointer, new System.Windows.Size(20d,20d), new System.Windows.Size(14d,14d), new System.Windows.Media.SolidColorBrush(BackgroundColor), System.Windows.Media.Brushes.Black);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Pointer);
            // All six tool buttons share HandleItemClick, so the Name taken from AttributeNames is
            // what tells them apart on the sender.
            button.Name = App.Strings.AttributeNames.Segment;
            // MouseLeftButtonUp fires on release of the button, not on the press.
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(HandleItemClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(2d,2d));
            // The text tool is larger, 22x22 with a 16x16 second size, so at X 24 it spans 24 to
            // 46, next to the pointer button that spans 2 to 22.
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Text, new System.Windows.Size(22d,22d), new System.Windows.Size(16d,16d), new System.Windows.Media.SolidColorBrush(BackgroundColor), System.Windows.Media.Brushes.Black);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Text);
            button.Name = App.Strings.AttributeNames.Block;
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(HandleItemClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(24d,2d));
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Image, new System.Windows.Size(20d,20d), new System.Windows.Size(14d,14d), new System.Windows.Media.SolidColorBrush(BackgroundColor), System.Windows.Media.Brushes.Black);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Image);
            button.Name = App.Strings.AttributeNames.MediaItem;
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(HandleItemClick);
            // Second row starts at Y 26, below the first row, which is at most 22 tall from Y 2;
            // its buttons sit at X 2, 24, 48 and 72, 20 wide each.
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(2d,26d));
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Line, new System.Windows.Size(20d,20d), new System.Windows.Size(14d,14d), new System.Windows.Media.SolidColorBrush(BackgroundColor), System.Windows.Media.Brushes.Black);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Line);
            button.Name = App.Strings.AttributeNames.CanvasItem;
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(HandleItemClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(24d,26d));
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Rectangle, new System.Windows.Size(20d,20d), new System.Windows.Size(14d,14d), new System.Windows.Media.SolidColorBrush(BackgroundColor), System.Windows.Media.Brushes.Black);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Rectangle);
            button.Name = App.Strings.AttributeNames.RectangleItem;
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(HandleItemClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(48d,26d));
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Ellipse, new System.Windows.Size(20d,20d), new System.Windows.Size(14d,14d), new System.Windows.Media.SolidColorBrush(BackgroundColor), System.Windows.Media.Brushes.Black);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Ellipse);
            button.Name = App.Strings.AttributeNames.OvalItem;
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(HandleItemClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(72d,26d));
            // The options button uses the overload with a third brush from BorderColor and colors
            // from PrimaryColor and IconColor. It is kept in its own variable, gets no Name, and
            // goes to OnOptionsClick instead of HandleItemClick.
            ArrowButton optionsButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Gear, new System.Windows.Size(18d,16d), new System.Windows.Size(18d,16d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(IconColor), new System.Windows.Media.SolidColorBrush(BorderColor));
            // At X 76 to 94 and Y 4 it sits right of the first row's text button, which ends at X
            // 46; the refresh button follows at X 96.
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, optionsButton, new System.Windows.Point(76d,4d));
            optionsButton.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Options);
            optionsButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnOptionsClick);
            // Unlike the tool buttons, refresh takes its second brush from ForegroundColor rather
            // than plain black.
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Refresh, new System.Windows.Size(20d,20d), new System.Windows.Size(16d,16d), new System.Windows.Media.SolidColorBrush(BackgroundColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnRefreshClick);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Refresh);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, button, new System.Windows.Point(96d,2d));
        }

        /// <summary>
        /// Adds six 22x20 buttons at Y 2 through AddToolButton, starting at groupOffsetX + 20 and
        /// stepping 22 so they touch edge to edge; with groupOffsetX 100 they span X 120 to 252.
        /// All six share the hover handlers, while their click handlers are attached later in one
        /// block. Then it builds the lower row, two images, the hidden TimePicker and the time
        /// label.
        /// </summary>
        private void BuildSecondaryButtons()
        {
            ArrowButton button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Minimize, new System.Windows.Size(22d,20d), new System.Windows.Size( 8d, 10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            AddToolButton(buttonCanvas, button, new System.Windows.Point(groupOffsetX + 20d, 2d));
            button.MouseEnter += new System.Windows.Input.MouseEventHandler(OnButtonMouseEnter);
            button.MouseLeave += new System.Windows.Input.MouseEventHandler(OnButtonMouseLeave);
            ArrowButton secondButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Maximize, new System.Windows.Size(22d,20d), new System.Windows.Size( 8d, 10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            AddToolButton(buttonCanvas, secondButton, new System.Windows.Point(groupOffsetX + 42d, 2d));
            secondButton.MouseEnter += new System.Windows.Input.MouseEventHandler(OnButtonMouseEnter);
            secondButton.MouseLeave += new System.Windows.Input.MouseEventHandler(OnButtonMouseLeave);
            ArrowButton closeButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Close, new System.Windows.Size(22d,20d), new System.Windows.Size( 8d, 10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            AddToolButton(buttonCanvas, closeButton, new System.Windows.Point(groupOffsetX + 64d, 2d));
            closeButton.MouseEnter += new System.Windows.Input.MouseEventHandler(OnButtonMouseEnter);
            closeButton.MouseLeave += new System.Windows.Input.MouseEventHandler(OnButtonMouseLeave);
            // Only the close button also listens for the press, so OnCloseMouseDown runs on
            // MouseLeftButtonDown and OnCloseClick on the later release.
            closeButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCloseMouseDown);
            closeButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnCloseClick);
            ArrowButton fourthButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Help, new System.Windows.Size(22d,20d), new System.Windows.Size( 8d, 10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            AddToolButton(buttonCanvas, fourthButton, new System.Windows.Point(groupOffsetX + 86d, 2d));
            fourthButton.MouseEnter += new System.Windows.Input.MouseEventHandler(OnButtonMouseEnter);
            fourthButton.MouseLeave += new System.Windows.Input.MouseEventHandler(OnButtonMouseLeave);
            ArrowButton fifthButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Settings, new System.Windows.Size(22d,20d), new System.Windows.Size( 8d, 10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            AddToolButton(buttonCanvas, fifthButton, new System.Windows.Point(groupOffsetX + 108d, 2d));
            fifthButton.MouseEnter += new System.Windows.Input.MouseEventHandler(OnButtonMouseEnter);
            fifthButton.MouseLeave += new System.Windows.Input.MouseEventHandler(OnButtonMouseLeave);
            ArrowButton sixthButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Pin, new System.Windows.Size(22d,20d), new System.Windows.Size( 8d, 10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor));
            AddToolButton(buttonCanvas, sixthButton, new System.Windows.Point(groupOffsetX + 130d, 2d));
            sixthButton.MouseEnter += new System.Windows.Input.MouseEventHandler(OnButtonMouseEnter);
            sixthButton.MouseLeave += new System.Windows.Input.MouseEventHandler(OnButtonMouseLeave);
            // button still refers to the first button of the row here, because it is not
            // reassigned until the down arrow below; moving this line after that reassignment
            // would attach OnFirstButtonClick to the down button. closeButton is left out because
            // it was wired above.
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFirstButtonClick);
            secondButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnSecondButtonClick);
            fifthButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFifthButtonClick);
            fourthButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFourthButtonClick);
            sixthButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnSixthButtonClick);
            // The lower row uses 18x18 buttons with three brushes at X 6, 24 and 42, so up spans 6
            // to 24, down 24 to 42 and add 42 to 60, touching edges.
            ArrowButton upButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.ArrowUp, new System.Windows.Size(18d,18d), new System.Windows.Size(12d,10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor), new System.Windows.Media.SolidColorBrush(BorderColor));
            AddToolButton(buttonCanvas, upButton, new System.Windows.Point(6d,buttonRowY));
            upButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnUpClick);
            upButton.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.MoveUp);
            button = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.ArrowDown, new System.Windows.Size(18d,18d), new System.Windows.Size(12d,10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor), new System.Windows.Media.SolidColorBrush(BorderColor));
            AddToolButton(buttonCanvas, button, new System.Windows.Point(24d,buttonRowY));
            button.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnDownClick);
            button.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.MoveDown);
            ArrowButton addButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Plus, new System.Windows.Size(18d,18d), new System.Windows.Size(10d,10d), new System.Windows.Media.SolidColorBrush(PrimaryColor), new System.Windows.Media.SolidColorBrush(ForegroundColor), new System.Windows.Media.SolidColorBrush(BorderColor));
            AddToolButton(buttonCanvas, addButton, new System.Windows.Point(42d,buttonRowY));
            // The add button goes to OnItemClick, a different handler from the tool buttons'
            // HandleItemClick.
            addButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnItemClick);
            addButton.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.AddItem);
            // Images are resized to 16x14 after creation and placed at X 68 and 86, leaving an
            // 8-pixel gap after the add button, which ends at X 60.
            System.Windows.Controls.Image firstImage = CreateIconImage(App.Strings.AttributeNames.FirstIcon);
            firstImage.Width = 16d;
            firstImage.Height = 14d;
            firstImage.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFirstImageClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, firstImage, new System.Windows.Point(68d,buttonRowY));
            firstImage.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.FirstIcon);
            System.Windows.Controls.Image secondImage = CreateIconImage(App.Strings.AttributeNames.SecondIcon);
            secondImage.Width = 16d;
            secondImage.Height = 14d;
            secondImage.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnSecondImageClick);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, secondImage, new System.Windows.Point(86d,buttonRowY));
            secondImage.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.SecondIcon);
            // The TimePicker is built with normalBrush and placed at the canvas origin; Hidden,
            // unlike Collapsed, keeps it in layout while invisible.
            volumeSlider = new Pickers.TimePicker((System.Windows.Media.Brush) normalBrush);
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, volumeSlider, new System.Windows.Point(0d,0d));
            volumeSlider.Visibility = System.Windows.Visibility.Hidden;
            // The handler is attached only after Visibility is set to Hidden above.
            volumeSlider.VisibilityChanged += new Pickers.TimePicker.VisibilityChangedHandler(OnVolumeVisibilityChanged);
            timeLabel = new System.Windows.Controls.Label();
            timeLabel.Foreground = System.Windows.Media.Brushes.LightGray;
            // A default TimeSpan is zero, so the label starts as 00:00:00.
            timeLabel.Content = ( new System.TimeSpan()).ToString();
            // At groupOffsetX + 2 and Y 24 the label sits just below the six-button row, which
            // spans Y 2 to 22 and starts 18 pixels further right.
            AnimationTimelines.LayoutHelper.PlaceAt(buttonCanvas, timeLabel, new System.Windows.Point(groupOffsetX + 2d,24d));
        }
    }
}
