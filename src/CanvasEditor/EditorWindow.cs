/*
 * Builds a maximized editor window entirely in code: the constructor hooks window events, builds
 * the visual tree through BuildLayout, shows the window, then sets the starting modes and title.
 * BuildLayout creates a root canvas holding a menu strip with a hidden drop bar and a horizontal
 * row of side panels, then an overlay layer and chart views, and finally publishes several of the
 * created objects into static members of ItemKind so other code can reach them. Call order
 * matters: the menu host must exist before the side row is placed from its height, and the side
 * panels must exist before the overlay and chart views, which size themselves from leftPanelBorder
 * and add themselves to fileSaver.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using NoticeBoard;
using App.Strings;
using App.Tree;
using App.Dashboard;
using TaskScheduling;
using GroupPanels;
using ToolTips;
using Bootstrap;
using AnimationTimelines;
using SettingsLookup;
using PointerTools;
using ThemeModels;
using Controls;
using Charts;
using Inserters;
using UndoHistory;
using CanvasTools;
using NoticeStrips;
using NameRegistry;
using AsMxwWeLafowvSYr9iT;
using PreviewTimelines;
using Editors;
using BoardLayout;
using BoardScenes;
using Sessions;
using EditorPages;

namespace CanvasEditor
{
    partial class EditorWindow : Window
    {
        ItemInserter ThirdTimeline;
        private GaugePanel Selection;
        private ConnectorRegistry PreviewPlayer;
        private ChartControl MainTimeline;
        private ChartControl SecondaryTimeline;
        private ItemKind Sequencer;
        private AlbumEditorPage dragRouter;
        private Window1 owner;
        private SessionState cachedSession;
        public SessionState Session;
        private string baseTitle = TextCatalog.b5Q3ja976(4924);
        public bool IsLocked;
        private DataSourceInfo statusSink;
        private ClipControl bridge;
        private Border rightPanelBorder, leftPanelBorder, spacerBorder, navigationBorder, rightGutter, ScrollViewport, centerBorder, headerBorder, rightBorder;
        /// <summary>
        /// Width of each side GroupPanel; the panel borders add 2 for their 1-pixel edges (248 + 2
        /// = 250), and views sized from the border take 10 less (250 - 10 = 240).
        /// </summary>
        double sideColumnWidth = 248;
        private Grid dropBar;
        private TextBox ValueTextBox;
        private TextBox commandBox;
        private GroupPanel fileLoader;
        private GroupPanel fileSaver;

        Canvas rootCanvas, menuBarHost, OverlayCanvas, LowerCanvas, tertiaryCanvas, contentCanvas, hostCanvas;
        public Canvas MainCanvas;
        MenuItem fileMenuItem, viewMenuItem, helpMenuItem, toolsMenuItem, fileMenuItem2, saveMenuItem, exitMenuItem, editMenuItem;
        Menu menuBar;
        StackPanel sidePanelStack;
        EditorPageBase ActivePlayer;
        ItemKind.DisplayMode ActiveTool;
        PointerTool.PointerSource leftSelection, currentMode;
        ArrowButton primaryDocument, secondaryDocument, tertiaryDocument, quaternaryDocument;
        Storyboard fadeStoryboard;
        object pendingState, lastState, PendingItem, pendingItem;
        public object CurrentObject;
        Size screenSize;
        Point dragStartPoint, dragOffset, lastMousePoint;
        Ellipse indicator;
        List<object> SelectedItems;
        string lastDialogResult = null;
        List<ImageItem> imageItems;
        ConnectionInfo connection;
        ConnectorTool colorApplier;
        CommandHandler activeTool;
        ItemKind.DockMode dockState;
        UndoManager ClipTracker;
        ProcessStartInfo launchInfo;
        Process launchedProcess;
        string currentFilePath;
        private bool IsPaused = false;
        /// <summary>
        /// Event handlers are attached before Show so the first Loaded and SizeChanged after
        /// display reach them; the modes and title are set only after the window is shown.
        /// </summary>
        public EditorWindow(Window1 a)
        {
            AppBootstrapper.Initialize();
            owner = a;
            // The owner window is also stored in a static member of ItemKind, beside the private
            // field.
            ItemKind.NoticeWindow = a;
            // Primary screen size, used to size the overlay canvas and the default queue entry
            // rectangle.
            screenSize = new Size(SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
            InitializeCollections();
            BuildLayout();
            this.SizeChanged += new SizeChangedEventHandler(IGUJws2tqA);
            Closed += HandleUnloaded;
            Loaded += QFw5LViiN;
            Closing += HandleWindowClosing;
            LocationChanged += pq;
            Show();
            // Both fields take their enum zero value.
            currentMode = 0;
            dockState = 0;
            // Overwrites the value BuildLayout took from oJxJgKNCjX, so this is the starting
            // display mode after construction.
            ActiveTool = ItemKind.DisplayMode.calculator;
            // Replaces the field initializer's text before the title is assembled as prefix,
            // separator and this base title.
            baseTitle = TextCatalog.b5Q3ja976(4934);
            Title = AttributeNames.Ug5eTB6atb + TextCatalog.b5Q3ja976(4950) + baseTitle;
            // ItemKind.ProgressBar is the ErrorCatalog created in BuildLayout, so this check
            // depends on BuildLayout having run first.
            if (!ItemKind.IsRecording)
            {
                ItemKind.ProgressBar.ShowError(ErrorCatalog.ErrorKind.on);
            }
        }

        /// <summary>
        /// Replaces the static ChartItem.bft list with an empty one, discarding any list left from
        /// an earlier window; sideColumnWidth is reset to the same 248 as its initializer.
        /// </summary>
        void InitializeCollections()
        {
            SelectedItems = new List<object>();
            ChartItem.bft = new List<ChartItem>();
            sideColumnWidth = 248;
        }
        void BuildLayout()
        {
            WindowState = WindowState.Maximized;
            Background = Brushes.Black;
            rootCanvas = new Canvas();
            // Canvas is not focusable by default; without this the root canvas could not take
            // keyboard focus for its KeyUp handler.
            rootCanvas.Focusable = true;
            rootCanvas.KeyUp += hsd3NPfLPc;
            BuildMenuBar();

            sidePanelStack = new StackPanel();
            sidePanelStack.Orientation = Orientation.Horizontal;
            // The side row sits directly under the menu strip at y = 22, which requires
            // BuildMenuBar to have set menuBarHost.Height first.
            ItemKind.YDk3oa3tVX(rootCanvas, sidePanelStack, new Point(0, menuBarHost.Height));
            ItemKind.YDk3oa3tVX(rootCanvas, menuBarHost, new Point(0, 0));

            Content = rootCanvas;
            BuildSidePanels();
            InitializeLeftPanel();
            ox();
            f9loQDyby();
            BuildOverlayLayer();
            BuildChartViews();
            ElZBHiYly();
            // These static assignments come after BuildOverlayLayer and BuildChartViews because
            // Sequencer and MainTimeline are created there.
            ItemKind.ZoomPanel = this;
            ItemKind.ActiveToolbar = Sequencer;
            ItemKind.Source = Selection;
            ItemKind.Subtitles = MainTimeline;
            ItemKind.Thumbnails = ThirdTimeline;
            ItemKind.Chapters = dragRouter;
            // The error display sits inside the menu host at (30, 22), collapsed until needed, and
            // becomes ItemKind.ProgressBar for the constructor's recording check.
            ErrorCatalog a = new ErrorCatalog();
            ItemKind.YDk3oa3tVX(menuBarHost, a, new Point(30, menuBarHost.Height));
            a.Visibility = System.Windows.Visibility.Collapsed;
            ItemKind.ProgressBar = a;
            ClipTracker = new UndoManager();
            // Temporary value; the constructor sets ActiveTool again after Show.
            ActiveTool = oJxJgKNCjX();
            bridge.Attach(this);
        }
        /// <summary>
        /// Builds the 22-pixel menu strip and, under it, a two-column drop bar holding a label in
        /// column 0 and an input box in column 1; the drop bar starts hidden.
        /// </summary>
        void BuildMenuBar()
        {
            menuBarHost = new Canvas();
            menuBarHost.Height = 22;
            menuBarHost.Background = new SolidColorBrush(ItemKind.BackgroundColor);
            menuBar = new Menu();
            menuBar.Background = new SolidColorBrush(ItemKind.BackgroundColor);
            menuBar.Width = Width - 6;
            LayoutHelper.PlaceAt(menuBarHost, menuBar, new Point(0, 0));
            m0rZNcpYd();
            dropBar = new Grid();
            dropBar.Height = 20;
            dropBar.Background = new SolidColorBrush(ItemKind.PrimaryColor);
            dropBar.RowDefinitions.Add(new RowDefinition());
            dropBar.ColumnDefinitions.Add(new ColumnDefinition());
            dropBar.ColumnDefinitions.Add(new ColumnDefinition());
            // Placed at y = 22, just below the menu in the same host canvas.
            ItemKind.YDk3oa3tVX(menuBarHost, dropBar, new Point(0, 22));
            //create Drag Events
            dropBar.AllowDrop = true;
            // DragEnter and Drop reach these handlers only because AllowDrop is set above.
            dropBar.DragEnter += new DragEventHandler(afd83Zhgi);
            dropBar.Drop += new DragEventHandler(tbRxe0MYN);
            TextBlock m = new TextBlock();
            // The right margin of 2 separates the label from the input box in the next column.
            m.VerticalAlignment = VerticalAlignment.Center; m.Margin = new Thickness(0, 0, 2, 0);
            m.Text = PropertyPaths.LookupKeyField(AttributeNames.Qr83grupgw);
            m.Foreground = new SolidColorBrush(ItemKind.IconColor);
            m.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey._n_4);
            ValueTextBox = new TextBox();
            // The label and the input box share one tooltip message.
            ValueTextBox.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey._n_4);
            ValueTextBox.Foreground = new SolidColorBrush(ItemKind.IconColor);
            ValueTextBox.Background = Brushes.Transparent;
            ValueTextBox.KeyUp += WMQgrWS26;
            LayoutHelper.iiohdtjQl(dropBar, m, 0, 0);
            LayoutHelper.iiohdtjQl(dropBar, ValueTextBox, 1, 0);
            m.Loaded += jotJqewWOc;

            dropBar.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Fills the side row, left to right: navigation (30), left panel (250), a 20-wide
        /// viewport, a spacer, a 20-wide gutter and the right panel (250); the viewport and gutter
        /// start collapsed and take no space. Both GroupPanels share GH4J5lmdKj, while only
        /// fileSaver also gets tCAJiDLOec.
        /// </summary>
        void BuildSidePanels()
        {
            ScrollViewport = new Border();
            ScrollViewport.Width = 20;
            leftPanelBorder = new Border();
            leftPanelBorder.Width = sideColumnWidth + 2;
            leftPanelBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            leftPanelBorder.BorderBrush = new SolidColorBrush(ItemKind.AccentColor);
            fileSaver = new GroupPanel(new Size(sideColumnWidth, 800));
            fileSaver.HorizontalAlignment = HorizontalAlignment.Left;
            fileSaver.vQdFcVsWh = GroupPanel.ChartOrientation.LEFT_RIGHT_EQUAL;
            fileSaver.SetColors(Brushes.LightSteelBlue, new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.PrimaryColor));
            fileSaver.Background = new SolidColorBrush(ItemKind.PrimaryColor);
            fileSaver.Ur2M0S49L += tCAJiDLOec;
            fileSaver.wpoDKtdQk += GH4J5lmdKj;
            leftPanelBorder.Child = fileSaver;
            navigationBorder = new Border();
            navigationBorder.Width = 30;
            spacerBorder = new Border();
            rightPanelBorder = new Border();
            rightPanelBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            rightPanelBorder.BorderBrush = new SolidColorBrush(ItemKind.AccentColor);
            rightPanelBorder.Width = sideColumnWidth + 2;
            fileLoader = new GroupPanel(new Size(sideColumnWidth, 800));
            fileLoader.HorizontalAlignment = HorizontalAlignment.Left;
            fileLoader.vQdFcVsWh = GroupPanel.ChartOrientation.LEFT_RIGHT_EQUAL;
            fileLoader.SetColors(Brushes.LightSteelBlue, new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.PrimaryColor));
            fileLoader.Background = new SolidColorBrush(ItemKind.PrimaryColor);
            fileLoader.wpoDKtdQk += GH4J5lmdKj;
            rightPanelBorder.Child = fileLoader;
            rightGutter = new Border();
            rightGutter.Width = 20;
            sidePanelStack.Children.Add(navigationBorder);
            sidePanelStack.Children.Add(leftPanelBorder);
            sidePanelStack.Children.Add(ScrollViewport);
            sidePanelStack.Children.Add(spacerBorder);
            sidePanelStack.Children.Add(rightGutter);
            sidePanelStack.Children.Add(rightPanelBorder);
            ScrollViewport.Visibility = Visibility.Collapsed;
            rightGutter.Visibility = Visibility.Collapsed;
            // Draws the navigation column above its siblings where they overlap.
            Panel.SetZIndex(navigationBorder, 1);
        }
        /// <summary>
        /// Puts a PointerToolStrip into the 30-wide navigation column, edged in white only on its
        /// right and bottom, and routes its ToolChanged to OnToolChanged.
        /// </summary>
        void InitializeLeftPanel()
        {
            PointerToolStrip b = new PointerToolStrip();
            navigationBorder.BorderBrush = Brushes.White;
            navigationBorder.BorderThickness = new Thickness(0, 0, 1, 1);
            navigationBorder.Child = b;
            b.ToolChanged += OnToolChanged;

        }
        /// <summary>
        /// Creates a screen-sized overlay canvas with mouse-down, move and up handlers, builds
        /// Sequencer over it at 240 wide and adds it to fileSaver, then attaches the overlay to
        /// hostCanvas collapsed.
        /// </summary>
        void BuildOverlayLayer()
        {
            OverlayCanvas = new Canvas(); OverlayCanvas.Width = screenSize.Width; OverlayCanvas.Height = screenSize.Height;
            Sequencer = new ItemKind(OverlayCanvas, new Size(leftPanelBorder.Width - 10, 700), ItemKind.PrimaryColor, ItemKind.BackgroundColor, ItemKind.HoverColor);
            Sequencer.LeftResizeHandle += DispatchItemChange;
            Sequencer.RightResizeHandle += ClearBoard;
            fileSaver.H5mJp30sD(Sequencer);
            OverlayCanvas.MouseLeftButtonDown += u3U3KdaDQr;
            OverlayCanvas.MouseMove += gZO3cG7fBW;
            OverlayCanvas.MouseLeftButtonUp += l1H3EBankL;
            // Gives the overlay its own name scope, so names registered under it resolve within
            // the overlay.
            NameScope.SetNameScope(OverlayCanvas, new NameScope());
            // Scales both axes by the same factor, so the overlay keeps its proportions.
            OverlayCanvas.RenderTransform = new ScaleTransform(ItemKind.MarginLeft, ItemKind.MarginLeft);
            // The default entry is added only when no list exists yet; an existing list, even an
            // empty one, is kept as is.
            if (ItemKind.QueueItems == null)
            {
                ItemKind.QueueItems = new List<QueueEntry>();
                QueueEntry g00 = new QueueEntry();
                // The default entry covers the whole primary screen, for example (0, 0, 1920,
                // 1080) on a 1920 by 1080 display.
                g00.unU3xKsT4 = 1; g00.VgDJpN1NL = 1; g00.R28d98nsP = new Rect(0, 0, screenSize.Width, screenSize.Height);
                ItemKind.QueueItems.Add(g00);
            }
            xOcV4xhMQ();
            hostCanvas.Children.Add(OverlayCanvas);
            OverlayCanvas.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Builds two ChartControls and a ConnectorRegistry, all 240 wide, and adds them to
        /// fileSaver after Sequencer in the order main, preview, secondary; only the main chart
        /// starts visible.
        /// </summary>
        void BuildChartViews()
        {
            MainTimeline = new ChartControl(MainCanvas, new Size(leftPanelBorder.Width - 10, 700), ItemKind.PrimaryColor, ItemKind.BackgroundColor, ItemKind.HoverColor);
            MainTimeline.vGk3dJ31pS += rPnJbAE6KA;
            MainTimeline.QAb3QfPb5o += OnElementRemoved;
            fileSaver.H5mJp30sD(MainTimeline);
            PreviewPlayer = new ConnectorRegistry(new Size(leftPanelBorder.Width - 10, 700), ItemKind.PrimaryColor, ItemKind.BackgroundColor, ItemKind.HoverColor);
            fileSaver.H5mJp30sD(PreviewPlayer);
            PreviewPlayer.Visibility = Visibility.Collapsed;
            PreviewPlayer.uiaXocO8D += YZxJoI9agW;
            PreviewPlayer.Vnk1ABRwn += UM6Je7JKAQ;
            SecondaryTimeline = new ChartControl(MainCanvas, new Size(leftPanelBorder.Width - 10, 700), ItemKind.PrimaryColor, ItemKind.BackgroundColor, ItemKind.HoverColor);
            SecondaryTimeline.SetTitle(PropertyPaths.LookupKeyField(AttributeNames.oKN3VOcncJ));
            SecondaryTimeline.Visibility = Visibility.Collapsed;
            // The secondary chart uses the same two handlers as the main chart, so those handlers
            // receive events from both.
            SecondaryTimeline.vGk3dJ31pS += rPnJbAE6KA;
            SecondaryTimeline.QAb3QfPb5o += OnElementRemoved;
            fileSaver.H5mJp30sD(SecondaryTimeline);
        }
    }
}
