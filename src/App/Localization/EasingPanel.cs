/*
 * Builds a fixed-layout editing panel on a Canvas from a ClipBinding. The constructor stores the
 * model's size and creates the item lists, then BuildLayout places every child at absolute
 * coordinates. The top strip holds four item buttons and four value text boxes, and below it sits
 * a vertical item list with a column of clip buttons on its right. A running vertical offset then
 * stacks a loop row, a horizontal scroller, a speed row, a ruler and a title row, each followed by
 * an 8-pixel gap. The content canvas takes whatever height remains, and the triangle in each of
 * the three rows sends its click to one shared expander handler.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using PathEditor;
using BoardLayout;
using ToolTips;
using App.Visuals;
using App.Tree;
using App.Strings;
using AnimationTimelines;
using Bootstrap;
using Controls;
using SettingsLookup;
using Strings2;
using Formulas;
using Scripting;
using GroupPanels;
using App.Localization.Theming;

namespace App.Localization
{
    internal partial class EasingPanel : Canvas
    {
        public MarkerHandle StartBoundary;
        public MarkerHandle EndBoundary;
        private SolidColorBrush NormalBrush;
        private SolidColorBrush HoverBrush;
        private SolidColorBrush PressedBrush;
        public ColumnFormula ActiveItem;
        public ClipBinding ViewModel;
        private ColorPalette Palette;
        private bool IsDirty;
        private double ZoomLevel;
        /// <summary>
        /// Copied from the model in the constructor; every row width and the content canvas height
        /// derive from it, so it must be set before BuildLayout runs.
        /// </summary>
        private Size CanvasSize;
        private List<ClipControl> Tracks;
        private List<UIElement> Elements;
        /// <summary>
        /// Vertical stack inside the item list viewer; assigned by CreateItemListViewer.
        /// </summary>
        private StackPanel ListPanel;
        private CheckBox LoopToggle;
        private CheckBox SnapToggle;
        /// <summary>
        /// Horizontal stack inside the lower scroller; assigned by CreateHorizontalScroller.
        /// </summary>
        private StackPanel HeaderPanel;
        private object Tag;
        private TextBox FirstValueBox;
        private TextBox SecondValueBox;
        private TextBox ThirdValueBox;
        private TextBox FourthValueBox;
        private List<Timeline> Animations;
        private List<PathNode> Keyframes;
        private Timeline ActiveAnimation;
        /// <summary>
        /// Built in CreateArrowShapes as a 5-wide, 8-tall triangle whose apex points right, at
        /// (5,4).
        /// </summary>
        private PointCollection DownArrowPoints;
        /// <summary>
        /// An 8-wide, 5-tall triangle with its apex at the bottom middle, (4,5); all three row
        /// polygons share this single collection.
        /// </summary>
        private PointCollection UpArrowPoints;
        private Polygon SecondaryArrow;
        private Polygon PrimaryArrow;
        private Polygon TertiaryArrow;
        private Canvas RulerCanvas;
        private Canvas ContentCanvas;
        private ScriptBuilder SourceData;
        private ScrollViewer LowerScroller;
        private Grid GridLayout;
        private Canvas LoopRow;
        private Canvas SpeedRow;
        private Canvas TitleRow;
        /// <summary>
        /// Created empty in the constructor and handed to BuildTiles at the end of BuildLayout.
        /// </summary>
        private List<ClipControl> PendingItems;
        private GroupPanel Layout;
        private Grid FooterGrid;
        private Label StatusLabel;
        private ClipControl SelectedItem;
        private ClipControl HoveredItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EasingPanel(ClipBinding model)
        {
            // The model's Size is read next, so the model must not be null; only the Height of the
            // panel is set here, not its Width.
            AppBootstrapper.Initialize();
            ActiveItem = null;
            CanvasSize = model.Size;
            ViewModel = model;
            this.Height = CanvasSize.Height;
            // All three lists are created before BuildLayout, because BuildLayout passes
            // PendingItems to BuildTiles, which then receives an empty list.
            Tracks = new List<ClipControl>();
            Elements = new List<UIElement>();
            PendingItems = new List<ClipControl>();
            BuildLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayout()
        {
            // Must run first: the loop, speed and title rows add PrimaryArrow, SecondaryArrow and
            // TertiaryArrow, which would still be null otherwise.
            CreateArrowShapes();
            // The four top buttons are 18 pixels wide and placed at x = 6, 26, 46 and 66, leaving
            // a 2-pixel gap between them.
            ArrowButton moveUpButton = new ArrowButton(ArrowButton.ToolIcon.Up, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            ItemKind.Place(this, moveUpButton, new Point(6, 0));
            moveUpButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Move);
            moveUpButton.MouseLeftButtonUp += MoveItemUp;
            ArrowButton moveDownButton = new ArrowButton(ArrowButton.ToolIcon.Down, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            moveDownButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Move);
            ItemKind.Place(this, moveDownButton, new Point(26, 0));
            moveDownButton.MouseLeftButtonUp += MoveItemDown;
            ArrowButton removeButton = new ArrowButton(ArrowButton.ToolIcon.Minus, new Size(18, 18), new Size(10, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            ItemKind.Place(this, removeButton, new Point(46, 0));
            removeButton.MouseLeftButtonUp += RemoveItem;
            removeButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Remove);
            ArrowButton addButton = new ArrowButton(ArrowButton.ToolIcon.Plus, new Size(18, 18), new Size(10, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            ItemKind.Place(this, addButton, new Point(66, 0));
            addButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Add);
            addButton.MouseLeftButtonUp += AddItem;
            StackPanel valuePanel = CreateValueInputPanel();
            // The value boxes start at x = 100, just past the last top button, which ends at 84.
            LayoutHelper.AddAt(this, valuePanel, new Point(100, 0));
            ScrollViewer scroller = CreateItemListViewer();
            // The list sits at y = 22 under the 18-pixel top strip; its width is CanvasSize.Width
            // minus 50, so the side column fits in the remaining strip.
            LayoutHelper.AddAt(this, scroller, new Point(0, 22));
            ArrowButton previousClipButton = new ArrowButton(ArrowButton.ToolIcon.Up, new Size(18, 18), new Size(8, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor));
            previousClipButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.MoveClip);
            // The side column starts 4 pixels right of the list and steps down by 20: previous
            // clip at y = 20, next at 40, cut at 60, paste at 80. With a width of 400 the list is
            // 350 wide and the column sits at x = 354.
            LayoutHelper.AddAt(this, previousClipButton, new Point(scroller.Width + 4, 20));
            previousClipButton.MouseLeftButtonUp += MoveToPreviousClip;
            ArrowButton nextClipButton = new ArrowButton(ArrowButton.ToolIcon.Down, new Size(18, 18), new Size(8, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor));
            nextClipButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.MoveClip);
            LayoutHelper.AddAt(this, nextClipButton, new Point(scroller.Width + 4, 40));
            nextClipButton.MouseLeftButtonUp += MoveToNextClip;
            // The locals are reused for the cut and paste buttons; the first remove and add
            // buttons stay on the canvas with their handlers still attached.
            removeButton = new ArrowButton(ArrowButton.ToolIcon.Minus, new Size(18, 18), new Size(10, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            removeButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Cut);
            ItemKind.Place(this, removeButton, new Point(scroller.Width + 4, 60));
            removeButton.MouseLeftButtonUp += CutSelection;
            addButton = new ArrowButton(ArrowButton.ToolIcon.Plus, new Size(18, 18), new Size(10, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            ItemKind.Place(this, addButton, new Point(scroller.Width + 4, 80));
            addButton.MouseLeftButtonUp += PasteFromClipboard;
            addButton.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Add);
            // The running offset starts 32 pixels below the list; with its fixed 120-pixel height
            // the loop row lands at y = 152.
            double offset = scroller.Height + 32;
            LoopRow = new Canvas();
            LoopRow.Height = 10;
            LoopRow.Width = CanvasSize.Width;
            LayoutHelper.AddAt(LoopRow, PrimaryArrow, new Point(0, 0));
            CheckBox loopCheck = new CheckBox();
            loopCheck.Checked += OnLoopChecked;
            loopCheck.Unchecked += OnLoopUnchecked;
            // Within the loop row the arrow sits at x = 0, the check box at 10 and the caption at
            // 30; the other rows put their caption at 15.
            LayoutHelper.AddAt(LoopRow, loopCheck, new Point(10, 0));
            TextBlock caption = CreateCaption(AttributeNames.LoopCaption);
            LayoutHelper.AddAt(LoopRow, caption, new Point(30, 0));
            LayoutHelper.AddAt(this, LoopRow, new Point(0, offset));
            LoopToggle = loopCheck;
            // Each 10-pixel row adds 18 to the offset: the horizontal scroller goes to y = 170
            // and, being 90 tall, moves the speed row to y = 268.
            offset = (offset + (LoopRow.Height + 8));
            scroller = CreateHorizontalScroller();
            LayoutHelper.AddAt(this, scroller, new Point(0, offset));
            offset = (offset + (scroller.Height + 8));
            LowerScroller = scroller;
            SpeedRow = new Canvas();
            SpeedRow.Height = 10;
            SpeedRow.Width = CanvasSize.Width;
            LayoutHelper.AddAt(SpeedRow, SecondaryArrow, new Point(0, 0));
            LayoutHelper.AddAt(this, SpeedRow, new Point(0, offset));
            // The caption joins two looked-up field names with a catalog string between them.
            caption = CreateCaption(PropertyPaths.LookupKeyField(AttributeNames.SpeedStartCaption) + TextCatalog.GetString(8614) + PropertyPaths.LookupKeyField(AttributeNames.SpeedEndCaption));
            LayoutHelper.AddAt(SpeedRow, caption, new Point(15, 0));
            offset = (offset + (SpeedRow.Height + 8));
            // The ruler canvas is placed right after these two calls, and its Height feeds the
            // next offset step.
            CreateTrackBlocks();
            CreateRuler();
            LayoutHelper.AddAt(this, RulerCanvas, new Point(0, offset));
            offset = (offset + (RulerCanvas.Height + 8));
            TitleRow = new Canvas();
            TitleRow.Height = 10;
            TitleRow.Width = CanvasSize.Width;
            LayoutHelper.AddAt(TitleRow, TertiaryArrow, new Point(0, 0));
            caption = CreateCaption(AttributeNames.TitleCaption);
            LayoutHelper.AddAt(TitleRow, caption, new Point(15, 0));
            LayoutHelper.AddAt(this, TitleRow, new Point(0, offset));
            offset = (offset + (TitleRow.Height + 8));
            ContentCanvas = new Canvas();
            ContentCanvas.Width = CanvasSize.Width;
            // The content canvas gets the height left below the title row; a model height smaller
            // than the final offset would give a negative Height, which WPF rejects.
            ContentCanvas.Height = (CanvasSize.Height - offset);
            LayoutHelper.AddAt(this, ContentCanvas, new Point(0, offset));
            // Runs last, after ContentCanvas exists.
            BuildTiles(PendingItems);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateArrowShapes()
        {
            DownArrowPoints = new PointCollection();
            DownArrowPoints.Add(new Point(0, 0));
            DownArrowPoints.Add(new Point(5, 4));
            DownArrowPoints.Add(new Point(0, 8));
            UpArrowPoints = new PointCollection();
            UpArrowPoints.Add(new Point(8, 0));
            UpArrowPoints.Add(new Point(4, 5));
            UpArrowPoints.Add(new Point(0, 0));
            PrimaryArrow = new Polygon();
            PrimaryArrow.Points = UpArrowPoints;
            PrimaryArrow.Fill = new SolidColorBrush(ItemKind.ForegroundColor);
            // All three triangles route to the same OnExpanderClick handler, so the handler has to
            // tell them apart by sender.
            PrimaryArrow.MouseLeftButtonUp += OnExpanderClick;
            SecondaryArrow = new Polygon();
            SecondaryArrow.Points = UpArrowPoints;
            SecondaryArrow.Fill = new SolidColorBrush(ItemKind.ForegroundColor);
            SecondaryArrow.MouseLeftButtonUp += OnExpanderClick;
            TertiaryArrow = new Polygon();
            TertiaryArrow.Points = UpArrowPoints;
            TertiaryArrow.Fill = new SolidColorBrush(ItemKind.ForegroundColor);
            TertiaryArrow.MouseLeftButtonUp += OnExpanderClick;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StackPanel CreateValueInputPanel()
        {
            // One brush instance is shared by all four boxes and the three separators.
            Brush textBrush = new SolidColorBrush(ItemKind.IconColor);
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            FirstValueBox = new TextBox();
            FirstValueBox.Foreground = textBrush;
            FirstValueBox.Background = Brushes.Transparent;
            FirstValueBox.Text = TextCatalog.GetString(8624);
            // KeyUp, not KeyDown, is wired here, and all four boxes use the same handler.
            FirstValueBox.KeyUp += OnTimeBoxKeyDown;
            panel.Children.Add(FirstValueBox);
            FirstValueBox.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.FirstValue);
            // Separators are plain TextBlocks between the boxes, giving box, text, box, text, box,
            // text, box in one horizontal row.
            TextBlock separator = new TextBlock();
            separator.Foreground = textBrush;
            separator.Text = TextCatalog.GetString(8630);
            panel.Children.Add(separator);
            SecondValueBox = new TextBox();
            SecondValueBox.Background = Brushes.Transparent;
            SecondValueBox.Foreground = textBrush;
            SecondValueBox.Text = TextCatalog.GetString(8636);
            SecondValueBox.KeyUp += OnTimeBoxKeyDown;
            panel.Children.Add(SecondValueBox);
            SecondValueBox.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.SecondValue);
            separator = new TextBlock();
            separator.Foreground = textBrush;
            separator.Text = TextCatalog.GetString(8642);
            panel.Children.Add(separator);
            ThirdValueBox = new TextBox();
            ThirdValueBox.Background = Brushes.Transparent;
            ThirdValueBox.Foreground = textBrush;
            ThirdValueBox.Text = TextCatalog.GetString(8648);
            ThirdValueBox.KeyUp += OnTimeBoxKeyDown;
            panel.Children.Add(ThirdValueBox);
            ThirdValueBox.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.ThirdValue);
            separator = new TextBlock();
            separator.Foreground = textBrush;
            separator.Text = TextCatalog.GetString(8654);
            panel.Children.Add(separator);
            FourthValueBox = new TextBox();
            FourthValueBox.Foreground = textBrush;
            FourthValueBox.Background = Brushes.Transparent;
            FourthValueBox.Text = TextCatalog.GetString(8660);
            FourthValueBox.KeyUp += OnTimeBoxKeyDown;
            panel.Children.Add(FourthValueBox);
            FourthValueBox.ToolTip = ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.FourthValue);
            StackPanel result = panel;
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ScrollViewer CreateItemListViewer()
        {
            ScrollViewer viewer = new ScrollViewer();
            // With horizontal scrolling disabled the stack is limited to the viewer's width, and
            // items scroll only vertically.
            viewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Vertical;
            viewer.Content = panel;
            viewer.Width = (CanvasSize.Width - 50);
            // This fixed height sets where the rows below the list begin in BuildLayout.
            viewer.Height = 120;
            ListPanel = panel;
            ScrollViewer result = viewer;
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ScrollViewer CreateHorizontalScroller()
        {
            ScrollViewer viewer = new ScrollViewer();
            // The reverse of the item list: items run left to right, and a horizontal bar appears
            // only when they overflow the full panel width.
            viewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            viewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            viewer.Content = panel;
            viewer.Width = CanvasSize.Width;
            // Fixed at 90, so the speed row always starts 98 pixels below this scroller.
            viewer.Height = 90;
            HeaderPanel = panel;
            ScrollViewer result = viewer;
            return result;
        }

    }
}
