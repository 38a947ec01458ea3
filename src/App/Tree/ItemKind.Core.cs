using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using AnimatedLayout;
using AnimationTimelines;
using App.Strings;
using App.Visuals;
using BoardLayout;
using Controls;
using Diagramming;
using Editors;
using LabelItems;
using Hosting;
using MediaViewer;
using PhotoSlideshow;
using Playback;
using FrameItems;
using TaskScheduling;
using ItemChanges;
using ScalableBlocks;
using UndoHistory;
using Dialogs;

namespace App.Tree
{
    internal partial class ItemKind
    {
        public enum ClipDirection
        {
            /// <summary>
            /// Members are numbered 0, 1, 2 and on in the order written. Inserting, removing or
            /// reordering a name renumbers every later member, so any value stored as a number then
            /// reads back as a different name.
            /// </summary>
            AccentColor,
            ActionButtons,
            ActionsMarker,
            ActionsValue,
            Active,
            AdjustBounds,
            AlarmLevel,
            Alpha,
            Amount,
            Amplitude,
            Angle,
            AngleX,
            AngleY,
            AngleZ,
            Attack,
            AttackShape,
            AutoReverse,
            AxisMode,
            BackgroundColor,
            BackgroundEnabled,
            Backward,
            Band,
            BarFirst,
            BarFourth,
            BarSecond,
            BarThird,
            BaseName,
            Beta,
            BlendMode,
            Blue,
            BlurRadius,
            Bold,
            BookedByMarker,
            BookedByValue,
            BorderColor,
            BorderEnabled,
            BorderRadius,
            BorderThickness,
            BorderWidth,
            BottomInset,
            BoundsHeight,
            BoundsWidth,
            Brightness,
            BrushAngle,
            BrushRadius,
            BrushScale,
            BrushSpacing,
            BrushTop,
            BufferSize,
            Bypass,
            Capacity,
            Caption,
            Choice1,
            Choice2,
            Choice3,
            Choice4,
            Choice5,
            Choice6,
            Choice7,
            Choice8,
            Clearance,
            Click,
            ClipHeight,
            ClipInBottom,
            ClipInCenter,
            ClipInHorizontal,
            ClipInLeft,
            ClipInRight,
            ClipInTop,
            ClipInVertical,
            ClipOutBottom,
            ClipOutCenter,
            ClipOutHorizontal,
            ClipOutLeft,
            ClipOutRight,
            ClipOutTop,
            ClipOutVertical,
            ClipWidth,
            ClipX,
            ClipY,
            Coefficient1,
            Coefficient10,
            Coefficient11,
            Coefficient12,
            Coefficient2,
            Coefficient3,
            Coefficient4,
            Coefficient5,
            Coefficient6,
            Coefficient7,
            Coefficient8,
            Coefficient9,
            Collapsed,
            Color1,
            Color2,
            Color3,
            ColorBlue,
            ColorGreen,
            ColorRed,
            Columns,
            Content,
            Contrast,
            Count1,
            Count2,
            Count3,
            Count4,
            Count5,
            Count6,
            Crossover,
            Damping,
            DateTimeMarker,
            DateTimeValue,
            Decimals,
            Density,
            Depth,
            Detector,
            DisplaySeconds,
            Distance,
            DragDrop,
            DragOver,
            Duration,
            Duration1,
            Duration2,
            Duration3,
            Duration4,
            Ellipsis,
            Enabled,
            EndAngle,
            EntranceMilliseconds,
            EntranceSeconds,
            EntranceTotalSeconds,
            Epsilon,
            ExitMilliseconds,
            ExitSeconds,
            ExitTotalSeconds,
            Expanded,
            Fade,
            FillColor,
            FillMode,
            FillOpacity,
            Flag1,
            Flag2,
            Flag3,
            Flag4,
            Flag5,
            Flag6,
            Flag7,
            ForegroundColor,
            Forward,
            Frequency,
            FromLabel,
            FromValue,
            Frozen,
            Gain,
            GapOffset,
            GapWidth,
            GasTight,
            GasTightAvcd,
            GasTightAvcdUpperBound,
            GasTightDefine,
            GasTightDefineLowerBound,
            GasTightDetails,
            GasTightLowerBound,
            GasTightMode,
            GasTightPercentage,
            GasTightPercentageUpperBound,
            Green,
            HasBorder,
            Height,
            Hidden,
            Highlighted,
            HistoryLength,
            HitTestVisible,
            Hold,
            Horizontal,
            Index,
            InnerRadius,
            InputGain,
            ItemHeight,
            ItemMargin,
            ItemWidth,
            ItemX,
            ItemY,
            KeepAspect,
            KeyColor,
            KeyFlag1,
            KeyFlag2,
            KeyFlag3,
            KeyFlag4,
            KeyFlag5,
            KeyFlag6,
            KeyFlag7,
            Knee,
            LabelCount,
            Left,
            LeftInset,
            LeftPadding,
            LeftSkew,
            LeftToRight,
            LegendPosition,
            LengthX,
            LengthY,
            LengthZ,
            LineSpacing,
            LineStyle,
            LineThickness,
            LoadCase,
            Loaded,
            LocationChanged,
            LockPosition,
            LockScaleX,
            LockScaleY,
            LockScaleZ,
            Locked,
            Lookahead,
            Loop,
            Makeup,
            MarginLeft,
            MarkerHeight,
            MarkerWidth,
            Material,
            MaxValue,
            Maximum,
            MaximumLevel,
            MaximumSize,
            MaximumThickness,
            Meter,
            MinValue,
            Minimum,
            MinimumLevel,
            MinimumSize,
            MinimumThickness,
            Mix,
            Mode,
            MouseDown,
            MouseEnter,
            None,
            Offset,
            OffsetX,
            OffsetY,
            OffsetZ,
            Opacity,
            Orientation,
            OuterRadius,
            OutputGain,
            OverloadControlDetails,
            OverloadControlLoadingGeometry,
            OverloadControlTM,
            Padding,
            Paused,
            Percentage,
            Pinned,
            Placement,
            Position,
            Precision,
            Preview,
            PrimaryWeight,
            Property10,
            Property109,
            Property11,
            Property110,
            Property111,
            Property12,
            Property13,
            Property130,
            Property14,
            Property151,
            Property152,
            Property153,
            Property154,
            Property155,
            Property156,
            Property157,
            Property158,
            Property17,
            Property19,
            Property198,
            Property199,
            Property20,
            Property200,
            Property201,
            Property202,
            Property203,
            Property21,
            Property22,
            Property23,
            Property24,
            Property25,
            Property26,
            Property27,
            Property28,
            Property29,
            Property30,
            Property31,
            Property34,
            Property35,
            Property38,
            Property41,
            Property43,
            Property44,
            Property45,
            Property46,
            Property47,
            Property49,
            Property50,
            Property51,
            Property52,
            Property53,
            Property54,
            Property55,
            Property56,
            Property59,
            Property60,
            Property61,
            Property62,
            Property63,
            Property76,
            Property80,
            Property81,
            Property82,
            Property84,
            Property85,
            Property86,
            Property87,
            Property88,
            Property89,
            Property90,
            Property91,
            Property92,
            Property93,
            Property94,
            Property95,
            Radius,
            Range,
            Ratio,
            ReadOnly,
            Red,
            RefreshInterval,
            Release,
            ReleaseShape,
            Resize,
            Right,
            RightInset,
            RightSkew,
            Rotation,
            Running,
            SampleCount,
            Scale,
            ScaleX,
            ScaleY,
            ScaleZ,
            SecondaryWeight,
            ShowAxes,
            ShowEllipsis,
            ShowFill,
            ShowGrid,
            ShowLabels,
            ShowLegend,
            ShowMarkers,
            ShowOrigin,
            SideChain,
            SideChainFilter,
            SideChainListen,
            Similarity,
            SkewX,
            SkewY,
            Smooth,
            Smoothing,
            Smoothness,
            SourceColor,
            Spacing,
            Spill,
            SpreadColumns,
            StartDelaySeconds,
            StatusValue,
            Step,
            StopTolerance,
            Stretch,
            StrokeDashOffset,
            Style,
            SweepScale,
            TargetColor,
            Tension,
            Text,
            Text1,
            Text11,
            Text17,
            Text2,
            Text200,
            Text201,
            Text24,
            Text48,
            Text52,
            Text76,
            Text80,
            ThemeColor1,
            ThemeColor2,
            ThemeColor3,
            Threshold,
            TickCount,
            TickGap,
            TickLength,
            Tilt,
            ToLabel,
            ToValue,
            Tolerance,
            TopCenter,
            TopInset,
            TopLeft,
            TopRight,
            TopToBottom,
            UniformScale,
            Unit,
            UnitMarker,
            UnitValue,
            Value1,
            Value10,
            Value11,
            Value12,
            Value13,
            Value14,
            Value15,
            Value151,
            Value152,
            Value153,
            Value154,
            Value155,
            Value156,
            Value157,
            Value158,
            Value16,
            Value17,
            Value18,
            Value19,
            Value2,
            Value20,
            Value202,
            Value203,
            Value21,
            Value22,
            Value23,
            Value24,
            Value25,
            Value26,
            Value27,
            Value28,
            Value29,
            Value3,
            Value30,
            Value31,
            Value32,
            Value33,
            Value34,
            Value35,
            Value36,
            Value37,
            Value38,
            Value39,
            Value4,
            Value40,
            Value41,
            Value42,
            Value43,
            Value44,
            Value46,
            Value47,
            Value49,
            Value5,
            Value50,
            Value51,
            Value53,
            Value54,
            Value55,
            Value56,
            Value6,
            Value60,
            Value61,
            Value62,
            Value63,
            Value7,
            Value8,
            Value84,
            Value85,
            Value86,
            Value87,
            Value88,
            Value89,
            Value9,
            Value90,
            Value91,
            Value92,
            Value93,
            Value94,
            Value95,
            Vertical,
            ViewWidth,
            WarningLevel,
            Width,
            X,
            Y,
            Zoom,
            // The particle overlay lists its settings under these names; the export writes them under
            // the PropertyNN names with the same numbers, so each is the same setting.
            Direction12 = Property12,
            /// <summary>
            /// These share their values with the PropertyNN members. A switch can't have case
            /// labels for both names of one value, and ToString or Enum.GetName on such a value may
            /// give either name.
            /// </summary>
            Direction151 = Property151,
            Direction152 = Property152,
            Direction153 = Property153,
            Direction154 = Property154,
            Direction155 = Property155,
            Direction156 = Property156,
            Direction157 = Property157,
            Direction158 = Property158,
            Direction19 = Property19,
            Direction198 = Property198,
            Direction199 = Property199,
            Direction200 = Property200,
            Direction201 = Property201,
            Direction202 = Property202,
            Direction203 = Property203,
            Direction25 = Property25,
            Direction34 = Property34,
            Direction35 = Property35,
            Direction41 = Property41,
            Direction43 = Property43,
            Direction50 = Property50,
            Direction51 = Property51,
            Direction56 = Property56,
            Direction59 = Property59,
        }

        public enum ClipKind
        {
            ButtonPanel,
            Choice,
            Clip,
            Clock,
            Color,
            Column_WOStorno,
            Contents,
            Detail,
            Image,
            Int,
            Label,
            Marker,
            Message,
            Number,
            Numeric,
            Online,
            Points_Path,
            Preview,
            Range,
            Selector,
            Slider,
            Spinner,
            Text,
            TextValue,
            Ticker,
            Toggle,
            Transform,
            Video,
            Weather,
            Web,
            nlu1CuyKylnoJXuNHkp,
            saElQYCvdEFHkdLaZZx,
            uLFm4yAGnDGCc9mQaUE,
            vjKvNMyfu5keBCH7EHl,
            zA5MSSKvvb,
        }

        public enum StripKind
        {
            Advanced,
            Animated,
            Animation,
            Buttons,
            ClipIn,
            ClipOut,
            Dimensions,
            Effects,
            Format,
            General,
            Horizontal,
            Kind10,
            Kind11,
            Kind17,
            Kind18,
            Kind2,
            Kind5,
            Kind9,
            Number,
            Range,
            ReadOnly,
            Scale,
            Shapes,
            Special1,
            Special2,
            Style,
            Symbol,
            Vertical,
            aisnRlev,
            cTScurrlev,
            currlevel,
            cxScurrlev,
            rxScurrlev,
            sarlevel,
            siglevel,
            snrlevel,
        }

        public enum BlockKind
        {
            Block,
            Boolean,
            CaptionAndBar,
            Color,
            Content,
            Double,
            Element,
            FullAndCaptionAndBar,
            Group,
            List,
            Notice,
            Overlay,
            Photo,
            Segment,
            Size,
            SortedBoard,
            String,
            Title,
            ViewCount,
            WideBoard,
        }

        public enum DisplayMode
        {
            Edit,
            Editing,
            Group,
            Item,
            Loading,
            Lower,
            Main,
            Overlay,
            Preview,
            calculator,
            // The change handlers name the three canvases by their players: the sequencer's
            // overlay, the timeline's main canvas, the inserter's lower canvas.
            Sequence = Overlay,
            /// <summary>
            /// Each of these equals its canvas name, so Timeline == Main. A switch can hold only
            /// one of the two, and ToString on the value may print either name.
            /// </summary>
            Timeline = Main,
            Inserter = Lower,
        }

        public enum DockMode
        {
            Drawing,
            EditPath,
            Idle,
            Moving,
            ToolActive,
        }

        public enum ActionKind
        {
            // First, so a change built without an action is one no handler tests for.
            TimeChanged,
            Convert,
            ObjectsInitialized,
            PreviewChange,
            Seek,
            TimedShow,
            TypePropertiesFinalized,
        }

        public enum ItemKind2
        {
            Moved,
            Selected,
            Duplicate,
            Modified,
        }

        public enum ItemKind3
        {
            Change,
            Duration,
            Interval,
            Move,
            None,
            Slide,
            connection_error,
            none_connection,
            overload_account,
            preparing,
            serve_error,
            sheet_not_found,
        }

        public enum ItemMode
        {
            Arrow,
            Custom,
            Dashed,
            Dotted,
            Flat,
            None,
            Round,
            Solid,
            Square,
            connection_error,
            if_you_are_still_having_problems,
            register_limp_connection,
            register_not_successed,
            report_write_access_denied,
        }

        public enum ItemOrder
        {
            NoticeBoard_Changed,
            NoticeBoard_Closing,
            NoticeBoard_Created,
            NoticeBoard_DocumentChanged,
            NoticeBoard_Startup,
            NoticeBoard_ViewActivated,
        }

        public enum FillMode
        {
            Gradient,
            None,
            Pattern,
            Solid,
        }

        public enum ResolveState
        {
            Background,
            Foreground,
            GradientStop,
            None,
        }

        public enum ScheduleEventKind
        {
            DateTimeSelected,
            TimeSpanSelected,
        }


        public enum EasingMode2
        {
            /// <summary>
            /// None is 0, and each family after it takes three values in the order In, Out, InOut.
            /// For example Back is 1 to 3 and Cubic is 7 to 9. The families are not alphabetical
            /// (Bounce comes after Cubic), so keep new families at the end to leave stored numbers
            /// as they are.
            /// </summary>
            None,
            BackEaseIn,
            BackEaseOut,
            BackEaseInOut,
            CircleEaseIn,
            CircleEaseOut,
            CircleEaseInOut,
            CubicEaseIn,
            CubicEaseOut,
            CubicEaseInOut,
            BounceEaseIn,
            BounceEaseOut,
            BounceEaseInOut,
            ElasticEaseIn,
            ElasticEaseOut,
            ElasticEaseInOut,
            ExponentialEaseIn,
            ExponentialEaseOut,
            ExponentialEaseInOut,
            QuadraticEaseIn,
            QuadraticEaseOut,
            QuadraticEaseInOut,
            QuarticEaseIn,
            QuarticEaseOut,
            QuarticEaseInOut,
            QuinticEaseIn,
            QuinticEaseOut,
            QuinticEaseInOut,
            SineEaseIn,
            SineEaseOut,
            SineEaseInOut,
        }

        public enum NdJMyDJkl7el8jkll0S
        {
            hBXLtSb3vfJ40qkzfeN,
            mRu5Nu2BS7NNNBjYdSZ,
            prdhKQFe9MnOON9YzHN,
            scLMFdpZ0AVgxlBWCdq,
        }

        /// <summary>
        /// Directory of the package last opened.
        /// </summary>
        public static string Jdr3QSyD9M;
        /// <summary>
        /// Created once with the type, so every page shares this instance.
        /// </summary>
        public static UpdateLog Logger = new UpdateLog();

        /// <summary>
        /// Trace of slide updates and package loading, with the lookup of update targets.
        /// </summary>
        internal class UpdateLog
        {
            public void Write(string text)
            {
                // Text goes only to the registered Trace listeners. With just the default listener
                // it shows in an attached debugger and is otherwise not kept.
                System.Diagnostics.Trace.WriteLine(text);
            }

            /// <summary>
            /// The first item of the kind (Group, Photo, Overlay or Element) whose Options.Name is
            /// the id; null when there is none.
            /// </summary>
            public object FindItem(List<object> items, BlockKind kind, object id)
            {
                foreach (object item in items)
                {
                    // The `is` tests also accept subclasses. Equals here is object.Equals(object,
                    // object): two nulls match, so a null id finds the first item of that kind
                    // with no name, and a boxed id matches only a Name of the same type and value.
                    if (kind == BlockKind.Group && item is Disposables.ItemGroup && Equals(((Disposables.ItemGroup)item).Options.Name, id))
                        return item;
                    if (kind == BlockKind.Photo && item is Handles.PhotoItem && Equals(((Handles.PhotoItem)item).Options.Name, id))
                        return item;
                    if (kind == BlockKind.Overlay && item is Overlays.OverlayItem && Equals(((Overlays.OverlayItem)item).Options.Name, id))
                        return item;
                    if (kind == BlockKind.Element && item is Markers.ElementItem && Equals(((Markers.ElementItem)item).Options.Name, id))
                        return item;
                }
                // Also reached for every kind other than Group, Photo, Overlay and Element,
                // whatever the list holds. A null list throws in the foreach above.
                return null;
            }
        }

        // Names the board and dashboard code use for the shared colours and values.
        public static Color BaseColor { get { return PrimaryColor; } }
        /// <summary>
        /// Each getter reads its source at every access, so a later change to BorderColor and the
        /// others shows through these names.
        /// </summary>
        public static Color EdgeColor { get { return BorderColor; } }
        public static Color HighlightColor { get { return ForegroundColor; } }
        public static Color IconHoverColor { get { return HoverColor; } }
        public static Color IconPressedColor { get { return PressedColor; } }

        /// <summary>
        /// The block whose rows take new visual items; null while a segment itself is active.
        /// </summary>
        private BoxItem activeBlock;

        /// <summary>
        /// Builds the sequencer page: the tool palette, the window, row and time buttons on top,
        /// and under them the row tree (left half) beside the lane canvas of row bars (right
        /// half). Board visuals of the items live on `canvas`.
        /// </summary>
        public ItemKind(Canvas canvas, Size size, Color primary, Color background, Color hover) : base(size)
        {
            dropCanvas = canvas;
            normalBrush = new SolidColorBrush(primary);
            accentBrush = new SolidColorBrush(background);
            pressedBrush = new SolidColorBrush(hover);
            Background = normalBrush;
            // The button row is 50 high. Its canvas is 50 + 20 = 70 high, and the tree and lanes
            // start 22 below the row, at y = 72.
            groupOffsetX = 100d;
            buttonRowY = 50d;
            rowOffset = 0d;
            blockSize = size;
            // Runs before buttonCanvas exists; the Build calls below run only after the canvas is
            // placed on the page.
            InitializeButtonList();
            buttonCanvas = new Canvas();
            buttonCanvas.Width = size.Width;
            buttonCanvas.Height = buttonRowY + 20d;
            LayoutHelper.PlaceAt(this, buttonCanvas, new Point(0d, 0d));
            BuildPrimaryButtons();
            BuildSecondaryButtons();
            toolbarCanvas = new Canvas();
            toolbarCanvas.Width = size.Width;
            // Math.Max keeps the height at 0 or more, since WPF throws on a negative Height. This
            // happens when the page is under 72 high; at a height of 600 the area is 528.
            toolbarCanvas.Height = Math.Max(0d, size.Height - buttonRowY - 22d);
            // Rows that outgrow the area are cut at its edge instead of drawing over the button
            // row.
            toolbarCanvas.ClipToBounds = true;
            LayoutHelper.PlaceAt(this, toolbarCanvas, new Point(0d, buttonRowY + 22d));
            overflowPanel = new StackPanel();
            overflowPanel.Orientation = Orientation.Vertical;
            // The tree takes half the width and the lanes the rest. At a width of 801 both are
            // 400.5, because the division is in double.
            overflowPanel.Width = blockSize.Width / 2;
            // With a Background set and at least the full height, the empty part of the tree still
            // takes hits, so a drop below the last row reaches OnPanelDrop.
            overflowPanel.MinHeight = toolbarCanvas.Height;
            overflowPanel.Background = normalBrush;
            overflowPanel.AllowDrop = true;
            overflowPanel.Drop += OnPanelDrop;
            LayoutHelper.PlaceAt(toolbarCanvas, overflowPanel, new Point(0d, 0d));
            Host = new ItemHost(new Size(size.Width - blockSize.Width / 2, toolbarCanvas.Height), accentBrush);
            LayoutHelper.PlaceAt(toolbarCanvas, Host, new Point(blockSize.Width / 2, 0d));
            // Nothing is active yet, so the Block button and the four visual item buttons start
            // disabled.
            RefreshButtons();
        }

        #region Images and placing

        /// <summary>
        /// The picture of that name from the program's folder, or an empty Image when there is none.
        /// </summary>
        public static Image XGI3eyJ69r(string name)
        {
            Image image = new Image();
            // A null name throws here. A rooted name replaces the base directory in Path.Combine,
            // and a relative one such as "a.png" becomes that file in the program's folder.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            // A missing file gives an Image with no Source. It measures to zero size instead of
            // throwing.
            if (File.Exists(path))
                image.Source = new BitmapImage(new Uri(path, UriKind.Absolute));
            return image;
        }

        /// <summary>
        /// Each call builds a new Image. WPF gives an element only one parent, so a picture shown
        /// in two places needs two calls.
        /// </summary>
        public static Image CreateImage(string name) { return XGI3eyJ69r(name); }
        public static Image LoadImage(string name) { return XGI3eyJ69r(name); }
        public static Image CreateIcon(string name) { return XGI3eyJ69r(name); }
        private static Image CreateIconImage(string name) { return XGI3eyJ69r(name); }

        // Names the other pages use for LayoutHelper.PlaceAt.
        public static void YDk3oa3tVX(Canvas canvas, UIElement element, Point position) { LayoutHelper.PlaceAt(canvas, element, position); }
        public static void PlaceElement(Canvas canvas, UIElement element, Point position) { LayoutHelper.PlaceAt(canvas, element, position); }
        public static void PlaceOnCanvas(Canvas canvas, UIElement element, Point position) { LayoutHelper.PlaceAt(canvas, element, position); }
        public static void Place(Canvas canvas, UIElement element, Point position) { LayoutHelper.PlaceAt(canvas, element, position); }
        public static void AddChild(Canvas canvas, UIElement element, Point position) { LayoutHelper.PlaceAt(canvas, element, position); }
        public static void PlaceAt(Canvas canvas, UIElement element, Point position) { LayoutHelper.PlaceAt(canvas, element, position); }
        public static void PlaceClip(Canvas canvas, ClipControl clip, Point position) { LayoutHelper.PlaceAt(canvas, clip, position); }

        private void AddToolButton(Canvas canvas, ArrowButton button, Point position)
        {
            LayoutHelper.PlaceAt(canvas, button, position);
        }

        #endregion

        #region Rows

        /// <summary>
        /// The 20-high row of an item in a segment or block: the item's title, as its card shows
        /// it, and a bar on the lanes. Its Tag is the item.
        /// </summary>
        public ClipControl CreateClip(object item, double width)
        {
            TextBlock title = new TextBlock();
            title.Foreground = new SolidColorBrush(ForegroundColor);
            title.Margin = new Thickness(4d, 2d, 0d, 0d);
            // GetType() == matches the exact class only. An item of a subclass or of any other
            // type keeps an empty title. A null item throws here.
            if (item.GetType() == typeof(PhotoSlide)) title.Text = ((PhotoSlide)item).titleText;
            if (item.GetType() == typeof(EffectHostBase)) title.Text = ((EffectHostBase)item).Label;
            if (item.GetType() == typeof(FrameItem)) title.Text = ((FrameItem)item).Name;
            if (item.GetType() == typeof(LabelItem)) title.Text = ((LabelItem)item).Name;
            // The height 20 matches the Size(width, 20) the Add methods give the row, so the bar
            // and the row line up.
            ClipControl clip = new ClipControl(new ClipBinding(ClipKind.Clip, new Size(width, 20d), title));
            clip.Children.Add(title);
            clip.Tag = item;
            clip.rUF3IBJQJ7 = Host.CreateNode(item, clip);
            clip.MouseLeftButtonUp += OnClipMouseUp;
            return clip;
        }

        public ClipControl CreateBlockClip(object item, double width) { return CreateClip(item, width); }
        public ClipControl Arrange(object item, double width) { return CreateClip(item, width); }

        /// <summary>
        /// Empties the tree and the lanes; the models in ButtonModels are left to the caller.
        /// </summary>
        public void ClearTracks()
        {
            // Board visuals on dropCanvas stay where they are; only the tree and lane children go.
            overflowPanel.Children.Clear();
            Host.Children.Clear();
            activeButton = null;
            activeBlock = null;
            hoverTarget = null;
            // With nothing active, the Block and item buttons go back to disabled.
            RefreshButtons();
        }

        /// <summary>
        /// Puts the lane bars at the height of their rows and renumbers the board's drawing order.
        /// </summary>
        public void RefreshLayout()
        {
            ArrangeRows();
            UpdateZOrder();
        }

        public void ArrangeSegments() { RefreshLayout(); }

        /// <summary>
        /// A block needs an active segment; the visual items need an active segment or block.
        /// </summary>
        private void RefreshButtons()
        {
            foreach (UIElement child in buttonCanvas.Children)
            {
                // Only exact ArrowButtons are enabled or disabled; every other child is left as it
                // is.
                if (child.GetType() != typeof(ArrowButton))
                    continue;
                ArrowButton button = (ArrowButton)child;
                if (button.Name == AttributeNames.Block)
                    button.IsEnabled = activeButton != null;
                if (button.Name == AttributeNames.CanvasItem || button.Name == AttributeNames.RectangleItem || button.Name == AttributeNames.OvalItem || button.Name == AttributeNames.MediaItem)
                    button.IsEnabled = activeButton != null || activeBlock != null;
            }
        }

        private void OnSegmentMouseUp(object sender, MouseButtonEventArgs e)
        {
            ScalableItem view = (ScalableItem)sender;
            activeButton = (ImageItem)view.Tag;
            // Clearing the block makes the segment what ActiveRow returns, because ActiveRow looks
            // at the block first.
            activeBlock = null;
            hoverTarget = view;
            RefreshButtons();
            if (LeftResizeHandle != null)
                LeftResizeHandle(this, new ItemChangeArgs(activeButton));
        }

        /// <summary>
        /// Makes the block and its segment active. The click is marked handled so the segment row
        /// around the block does not take it back.
        /// </summary>
        private void OnBlockMouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            ScalableItem view = (ScalableItem)sender;
            activeBlock = (BoxItem)view.Tag;
            ScalableItem owner = view.Owner;
            // activeButton changes only when the owner row carries a segment; otherwise the
            // segment chosen earlier stays.
            if (owner != null && owner.Tag != null && owner.Tag.GetType() == typeof(ImageItem))
                activeButton = (ImageItem)owner.Tag;
            hoverTarget = view;
            RefreshButtons();
            if (LeftResizeHandle != null)
                LeftResizeHandle(this, new ItemChangeArgs(activeBlock));
        }

        private void OnClipMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The click is marked handled so the block or segment row around the clip does not
            // take it. The active block and segment stay as they were, so Close and the move
            // buttons still act on them, not on the clip.
            e.Handled = true;
            ClipControl clip = (ClipControl)sender;
            hoverTarget = clip;
            if (LeftResizeHandle != null)
                LeftResizeHandle(this, new ItemChangeArgs(clip.Tag));
        }

        /// <summary>
        /// The row of the active block, else of the active segment.
        /// </summary>
        private ScalableItem ActiveRow()
        {
            // The block is checked first, so while a block is active the segment's own row is
            // never returned.
            if (activeBlock != null)
                return activeBlock.Handler;
            if (activeButton != null)
                return activeButton.Handler;
            return null;
        }

        /// <summary>
        /// Moves the active row one place up (-1) or down (+1) among its siblings, in the tree
        /// and in the model, which also changes the board's drawing order.
        /// </summary>
        private void MoveActiveRow(int step)
        {
            ScalableItem row = ActiveRow();
            if (row == null)
                return;
            Panel panel = (Panel)row.Parent;
            int index = panel.Children.IndexOf(row);
            // A move past either end does nothing, so -1 on the first row and +1 on the last leave
            // both the tree and the model alone.
            if (index + step < 0 || index + step >= panel.Children.Count)
                return;
            panel.Children.RemoveAt(index);
            panel.Children.Insert(index + step, row);
            if (activeBlock != null)
            {
                List<object> children = activeButton.Children;
                int modelIndex = children.IndexOf(activeBlock);
                // A segment's Children can hold clips as well as blocks, so the model index need
                // not equal the row index. The end check is made again here, and at an end of the
                // list the model stays where it is while the row moves.
                if (modelIndex + step >= 0 && modelIndex + step < children.Count)
                {
                    children.RemoveAt(modelIndex);
                    children.Insert(modelIndex + step, activeBlock);
                }
            }
            else
            {
                // Segments are shown newest first, so ButtonModels is the panel in reverse.
                ButtonModels.Clear();
                // For segment rows C, B, A from top to bottom, ButtonModels becomes A, B, C.
                for (int i = overflowPanel.Children.Count - 1; i >= 0; i--)
                    ButtonModels.Add((ImageItem)((ScalableItem)overflowPanel.Children[i]).Tag);
            }
            hoverTarget = row;
            // Bars and drawing order are redone after the model change, so the board draws in the
            // new order.
            RefreshLayout();
            if (RightResizeHandle != null)
                RightResizeHandle(this, new ItemChangeArgs(row.Tag));
        }

        private void OnUpClick(object sender, MouseButtonEventArgs e) { MoveActiveRow(-1); }
        private void OnDownClick(object sender, MouseButtonEventArgs e) { MoveActiveRow(1); }

        /// <summary>
        /// The add button: a new empty segment.
        /// </summary>
        private void OnItemClick(object sender, MouseButtonEventArgs e)
        {
            ImageItem segment = AddSegment(null);
            if (RightResizeHandle != null)
                RightResizeHandle(this, new ItemChangeArgs(segment));
            RefreshButtons();
            RefreshLayout();
        }

        private void SetCollapsed(ScalableItem row, bool collapsed)
        {
            row.dfPxSnCR2 = collapsed;
            // The flag alone does not change the view; Refresh must follow it.
            row.Refresh();
        }

        private void OnFirstImageClick(object sender, MouseButtonEventArgs e)
        {
            ScalableItem row = ActiveRow();
            if (row == null)
                return;
            SetCollapsed(row, true);
            RefreshLayout();
        }

        private void OnSecondImageClick(object sender, MouseButtonEventArgs e)
        {
            ScalableItem row = ActiveRow();
            if (row == null)
                return;
            SetCollapsed(row, false);
            RefreshLayout();
        }

        #endregion

        #region Window row

        private void OnButtonMouseEnter(object sender, MouseEventArgs e)
        {
            ((ArrowButton)sender).Background = pressedBrush;
        }

        private void OnButtonMouseLeave(object sender, MouseEventArgs e)
        {
            ((ArrowButton)sender).Background = normalBrush;
        }

        /// <summary>
        /// Minimize: every segment collapsed.
        /// </summary>
        private void OnFirstButtonClick(object sender, MouseButtonEventArgs e)
        {
            foreach (ScalableItem row in overflowPanel.Children)
                SetCollapsed(row, true);
            RefreshLayout();
        }

        /// <summary>
        /// Maximize: every segment open.
        /// </summary>
        private void OnSecondButtonClick(object sender, MouseButtonEventArgs e)
        {
            foreach (ScalableItem row in overflowPanel.Children)
                SetCollapsed(row, false);
            RefreshLayout();
        }

        private void OnCloseMouseDown(object sender, MouseButtonEventArgs e)
        {
            ((ArrowButton)sender).Background = accentBrush;
            // Handled stops the press from reaching the rows behind the button and changing the
            // active row before the click.
            e.Handled = true;
        }

        /// <summary>
        /// Close: removes the active block from its segment, or else the active segment, through
        /// DetachHoverTarget, which reports the removal for undo.
        /// </summary>
        private void OnCloseClick(object sender, MouseButtonEventArgs e)
        {
            ((ArrowButton)sender).Background = normalBrush;
            ScalableItem row = ActiveRow();
            if (row == null)
                return;
            if (activeBlock != null)
            {
                activeButton.Children.Remove(activeBlock);
                activeBlock = null;
            }
            else
            {
                ButtonModels.Remove(activeButton);
                activeButton = null;
            }
            // hoverTarget must be the row being removed before DetachHoverTarget runs, and the
            // models are already changed by then.
            hoverTarget = row;
            DetachHoverTarget();
            RefreshButtons();
        }

        /// <summary>
        /// Undo of a removal: the node's row goes back into the tree through RenderTree and its
        /// model back into the node's Source.
        /// </summary>
        public void RestoreNode(DiagramNode node, Canvas canvas)
        {
            RenderTree(node, canvas);
            SetModel(node, true);
        }

        /// <summary>
        /// Redo of a removal: the node's model and row are taken off again, as the first time.
        /// </summary>
        public void RemoveNode(DiagramNode node)
        {
            SetModel(node, false);
            // The block control is preferred; the clip row is used only when the node has no
            // control.
            hoverTarget = node.Control != null ? (UIElement)node.Control : node.Item;
            if (node.Control != null)
                MoveGroup(node.Control, node);
            else
                MoveClip(node.Item, node);
        }

        private void SetModel(DiagramNode node, bool present)
        {
            System.Collections.IList models = null;
            if (node.Source == this)
                models = ButtonModels;
            if (node.Source != null && node.Source.GetType() == typeof(ImageItem))
                models = ((ImageItem)node.Source).Children;
            if (node.Source != null && node.Source.GetType() == typeof(BoxItem))
                models = ((BoxItem)node.Source).Items2;
            // Nothing happens when the model is already present or absent as asked, so running the
            // undo or the redo twice does not add or remove a second copy.
            if (models == null || models.Contains(node.Payload) == present)
                return;
            // The row goes back at ChildIndex of its parent's panel (AddNodeToPanel), which lists
            // a segment's blocks and a block's clips in model order; the page's rows stand in
            // the reverse order of ButtonModels, so a row put back on top is the last model.
            if (!present)
                models.Remove(node.Payload);
            else if (node.Source == this)
                models.Add(node.Payload);
            else
                models.Insert(Math.Min(Math.Max(node.ChildIndex, 0), models.Count), node.Payload);
        }

        /// <summary>
        /// Help: tool tips on or off for the whole button area.
        /// </summary>
        private void OnFourthButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowTooltips = !ShowTooltips;
            // Covers every child of the button area, not only the ArrowButtons.
            foreach (UIElement child in buttonCanvas.Children)
                ToolTipService.SetIsEnabled(child, ShowTooltips);
        }

        /// <summary>
        /// Settings: hands the active block or segment to the listeners, as a click on its row does.
        /// </summary>
        private void OnFifthButtonClick(object sender, MouseButtonEventArgs e)
        {
            ScalableItem row = ActiveRow();
            if (row != null && LeftResizeHandle != null)
                LeftResizeHandle(this, new ItemChangeArgs(row.Tag));
        }

        /// <summary>
        /// Pin: switches auto-hide.
        /// </summary>
        private void OnSixthButtonClick(object sender, MouseButtonEventArgs e)
        {
            IsAutoHide = !IsAutoHide;
        }

        private void OnOptionsClick(object sender, MouseButtonEventArgs e)
        {
            // Hidden keeps the picker's place and size, so the items around it do not move when it
            // shows.
            volumeSlider.Visibility = volumeSlider.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }

        private void OnRefreshClick(object sender, MouseButtonEventArgs e)
        {
            RefreshButtons();
            RefreshLayout();
        }

        /// <summary>
        /// The time label gives way to the picker while it shows.
        /// </summary>
        private void OnVolumeVisibilityChanged(object sender, EventArgs e)
        {
            // IsVisible is false both when the picker is hidden and when a parent of it is not
            // shown. The label comes back whenever the picker is not on screen.
            timeLabel.Visibility = volumeSlider.IsVisible ? Visibility.Hidden : Visibility.Visible;
        }

        #endregion

        #region Drops

        private void OnItemDrop(object sender, DragEventArgs e)
        {
            OnGroupDrop(sender, e);
        }

        /// <summary>
        /// A drop on a block's header puts the dropped rows first in that block.
        /// </summary>
        private void OnBlockDropped(object sender, DragEventArgs e)
        {
            // The point (0, 0) always gives index 0 in DropElement, because the first row's height
            // already passes the threshold 0 minus the header height. So the dropped rows go
            // first, even into an empty block.
            foreach (object item in AlbumEditorPage.GetDroppedItems(e, new Point(0d, 0d)))
            {
                // Only DiagramNode items are handled; other kinds of dropped object are ignored.
                if (item.GetType() == typeof(DiagramNode))
                    DropElement((ScalableItem)sender, (DiagramNode)item, new Point(0d, 0d));
            }
        }

        /// <summary>
        /// Puts a dragged row (a block's row or a clip row) into the target block above the row
        /// under the point, moves its model from the node's Source to the target's item, and puts
        /// its lane bars and board visual back.
        /// </summary>
        private void DropElement(ScalableItem target, DiagramNode node, Point point)
        {
            UndoManager.ClearSelected(node);
            UIElement element = node.Control != null ? (UIElement)node.Control : node.Item;
            // Dropping a row onto itself, or a node with neither a control nor a clip, changes
            // nothing.
            if (element == null || element == target)
                return;
            int index = 0;
            double bottom = 0d;
            // The index is the count of rows whose bottom, summed from the top, is at or above
            // point.Y less the header height. With 20-high rows and a 20-high header, a point at Y
            // = 65 gives a threshold of 45. The bottoms 20 and 40 count and 60 stops the loop, so
            // the row goes in at index 2.
            foreach (UIElement child in target.ContentPanel.Children)
            {
                bottom += ((FrameworkElement)child).Height;
                // A row whose Height was never set is NaN. That makes the sum NaN, the test is
                // never true, and the row goes in at the end.
                if (bottom > point.Y - target.dkKj2iX6b.Height)
                    break;
                index++;
            }
            target.FT8wE6DTm(element, node.DesiredSize, index);
            if (node.Source != null && node.Source.GetType() == typeof(ImageItem))
                ((ImageItem)node.Source).Children.Remove(node.Payload);
            if (node.Source != null && node.Source.GetType() == typeof(BoxItem))
                ((BoxItem)node.Source).Items2.Remove(node.Payload);
            if (target.Tag != null && target.Tag.GetType() == typeof(ImageItem))
                ((ImageItem)target.Tag).Children.Add(node.Payload);
            if (target.Tag != null && target.Tag.GetType() == typeof(BoxItem))
                ((BoxItem)target.Tag).Items2.Add(node.Payload);
            if (node.Control != null && node.Control.beg != null)
                Host.Pcjr8BndI(node.Control.beg);
            if (node.Item != null)
            {
                Host.Pcjr8BndI(node.Item.rUF3IBJQJ7);
                UIElement visual = LayoutHelper.tkBQrxSqy(node.Item.Tag);
                // The Contains check keeps the visual from being added twice; WPF allows an
                // element only one parent.
                if (visual != null && !dropCanvas.Children.Contains(visual))
                    dropCanvas.Children.Add(visual);
            }
            hoverTarget = element;
            RefreshLayout();
            if (RightResizeHandle != null)
                RightResizeHandle(this, new ItemChangeArgs(node));
        }

        /// <summary>
        /// Tells the listeners of a change of the kind to the item.
        /// </summary>
        private void SeU33vqoUa(ItemKind2 kind, object item)
        {
            if (LeftResizeHandle != null)
                LeftResizeHandle(this, new ItemChangeArgs(item) { Kind = kind });
        }

        #endregion

        #region Playback

        public void Stop()
        {
            // Only the flag is cleared. The position label and the visibilities stay as the last
            // seek left them.
            IsPlaying = false;
        }

        public void Rewind()
        {
            // At zero, every item whose first key frame comes later is hidden.
            SeekTo(TimeSpan.Zero);
        }

        /// <summary>
        /// Shows the board as it stands at the position: each item's visual takes the state of its
        /// last key frame at or before the position (hidden before the first), and a block that is
        /// hidden hides its items. Items without a clock stay visible.
        /// </summary>
        public void SeekTo(TimeSpan position)
        {
            // TimeSpan.ToString gives [-][d.]hh:mm:ss[.fffffff]. For example 65.5 seconds shows as
            // 00:01:05.5000000.
            timeLabel.Content = position.ToString();
            // Each model in ButtonModels is cast to ImageItem; any other type there throws.
            foreach (ImageItem segment in ButtonModels)
            {
                foreach (object child in segment.Children)
                {
                    if (child.GetType() == typeof(BoxItem))
                    {
                        BoxItem block = (BoxItem)child;
                        // A hidden block hides all its items, whatever their own clocks say.
                        bool shown = StateAt(block.Timeline, position) == Visibility.Visible;
                        foreach (object item in block.Items2)
                            ShowAt(item, position, shown);
                    }
                    else
                        ShowAt(child, position, true);
                }
            }
        }

        private static Visibility StateAt(PlaybackClock clock, TimeSpan position)
        {
            // With no clock, or no key frames, the item is always visible.
            if (clock == null || clock.KeyFrames == null || clock.KeyFrames.Count == 0)
                return Visibility.Visible;
            Visibility state = Visibility.Hidden;
            // Every frame is visited, and the last one in list order with Time at or before the
            // position wins, so the frames must be in time order. With frames at 2 s Visible and 5
            // s Hidden, the item is hidden at 1 s, visible from 2 s to just under 5 s, and hidden
            // again from 5 s. A frame exactly at the position already counts.
            foreach (KeyFrame frame in clock.KeyFrames)
            {
                if (frame.Time <= position)
                    state = frame.State;
            }
            return state;
        }

        private static void ShowAt(object item, TimeSpan position, bool shown)
        {
            UIElement visual = null;
            PlaybackClock clock = null;
            if (item.GetType() == typeof(PhotoSlide)) { visual = ((PhotoSlide)item).Target; clock = ((PhotoSlide)item).Clock; }
            if (item.GetType() == typeof(EffectHostBase)) { visual = ((EffectHostBase)item).Element; clock = ((EffectHostBase)item).Clock; }
            if (item.GetType() == typeof(FrameItem)) { visual = ((FrameItem)item).Element; clock = ((FrameItem)item).Clock; }
            if (item.GetType() == typeof(LabelItem)) { visual = ((LabelItem)item).Element; clock = ((LabelItem)item).Clock; }
            // Items of any other type, or of subclasses, are left as they are.
            if (visual != null)
                visual.Visibility = shown ? StateAt(clock, position) : Visibility.Hidden;
        }

        /// <summary>
        /// Takes an item's position back from where its visual was dragged on the board.
        /// </summary>
        public void UpdateItem(object item)
        {
            if (item.GetType() == typeof(PhotoSlide))
            {
                PhotoSlide slide = (PhotoSlide)item;
                // Only Left and Top are read back; width and height stay. If Left or Top was never
                // set, Canvas.GetLeft or GetTop gives NaN and the bounds take it.
                slide.Bounds = new Rect(Canvas.GetLeft(slide.Target), Canvas.GetTop(slide.Target), slide.Bounds.Width, slide.Bounds.Height);
            }
            if (item.GetType() == typeof(EffectHostBase))
            {
                EffectHostBase effect = (EffectHostBase)item;
                effect.Bounds = new Rect(Canvas.GetLeft(effect.Element), Canvas.GetTop(effect.Element), effect.Bounds.Width, effect.Bounds.Height);
            }
            if (item.GetType() == typeof(FrameItem))
            {
                FrameItem frameItem = (FrameItem)item;
                frameItem.Bounds = new Rect(Canvas.GetLeft(frameItem.Element), Canvas.GetTop(frameItem.Element), frameItem.Bounds.Width, frameItem.Bounds.Height);
            }
            if (item.GetType() == typeof(LabelItem))
            {
                LabelItem labelItem = (LabelItem)item;
                labelItem.Bounds = new Rect(Canvas.GetLeft(labelItem.Element), Canvas.GetTop(labelItem.Element), labelItem.Bounds.Width, labelItem.Bounds.Height);
            }
        }

        #endregion

        #region Oval and media items

        /// <summary>
        /// Same as AddOvalItem, but the item goes into the block's Items2 and view.
        /// </summary>
        FrameItem AddOvalItemToTrack(BoxItem block, FrameItem frameItem)
        {
            // A missing block or view returns null before any dialog opens.
            if (block == null || block.Handler == null) return null;
            if (frameItem == null)
            {
                frameItem = NewItem<FrameItem>(AttributeNames.OvalItem, ref FourthAnchor, ref FourthExtent, ref FourthStart, ref AnimationSpeed, Brushes.Silver, Brushes.BlanchedAlmond);
                if (frameItem == null) return null;
                block.Items2.Add(frameItem);
            }
            // A passed-in item is not added to Items2. Only its row is built, so the caller must
            // already have it in the block's list.
            double width = block.Handler.ContentWidth;
            block.Handler.AddChild(CreateClip(frameItem, width), new Size(width, 20));
            return frameItem;
        }

        /// <summary>
        /// Media items remember their own position, size and times between dialogs.
        /// </summary>
        LabelItem AddMediaItem(ImageItem segment, LabelItem labelItem)
        {
            if (segment == null || segment.Handler == null) return null;
            if (labelItem == null)
            {
                // The two media item methods share ThirdAnchor, ThumbSize, Opacity and
                // FadeDuration, so an answer in either one seeds the next dialog of both.
                labelItem = NewItem<LabelItem>(AttributeNames.MediaItem, ref ThirdAnchor, ref ThumbSize, ref Opacity, ref FadeDuration, Brushes.Gray, Brushes.Maroon);
                if (labelItem == null) return null;
                segment.Children.Add(labelItem);
            }
            double width = segment.Handler.ContentWidth;
            segment.Handler.AddChild(CreateClip(labelItem, width), new Size(width, 20));
            return labelItem;
        }

        /// <summary>
        /// Same as AddMediaItem, but the item goes into the block's Items2 and view.
        /// </summary>
        LabelItem AddMediaItemToTrack(BoxItem block, LabelItem labelItem)
        {
            if (block == null || block.Handler == null) return null;
            if (labelItem == null)
            {
                labelItem = NewItem<LabelItem>(AttributeNames.MediaItem, ref ThirdAnchor, ref ThumbSize, ref Opacity, ref FadeDuration, Brushes.Gray, Brushes.Maroon);
                if (labelItem == null) return null;
                block.Items2.Add(labelItem);
            }
            double width = block.Handler.ContentWidth;
            block.Handler.AddChild(CreateClip(labelItem, width), new Size(width, 20));
            return labelItem;
        }

        /// <summary>
        /// The dialog flow of the frame and label items: asks from the remembered values, stores
        /// the answers back, builds the card at the chosen place and, for a positive duration, the
        /// show and hide key frames. Null when the dialog is cancelled.
        /// </summary>
        private T NewItem<T>(string title, ref Point anchor, ref Size extent, ref double start, ref double duration, Brush background, Brush frame) where T : class, new()
        {
            // The dialog starts from the remembered values, which are the answers of the last
            // accepted dialog of the same kind.
            PercentFormula dialog = new PercentFormula(new Rect(anchor.X, anchor.Y, extent.Width, extent.Height), title, start, duration);
            dialog.ShowDialog();
            // On cancel, the ref values keep their earlier contents, because they are assigned
            // only after this check.
            if (!dialog.Accepted)
                return null;
            anchor = new Point(dialog.Area.X, dialog.Area.Y);
            extent = new Size(dialog.Area.Width, dialog.Area.Height);
            start = dialog.StartSeconds;
            duration = dialog.DurationSeconds;
            // The new() constraint requires T to have a parameterless constructor.
            T item = new T();
            Border card = CreateItemBorder(item, background, frame, extent);
            Canvas.SetLeft(card, dialog.Area.X);
            Canvas.SetTop(card, dialog.Area.Y);
            PlaybackClock clock = null;
            // A duration of 0 or less gives no clock, and such an item stays visible at every
            // seek. With a start of 2 and a duration of 3, it shows at 2 s and hides at 5 s.
            if (dialog.DurationSeconds > 0)
            {
                clock = new PlaybackClock();
                clock.KeyFrames = new List<KeyFrame>();
                clock.KeyFrames.Add(new KeyFrame(TimeSpan.FromSeconds(dialog.StartSeconds), Visibility.Visible));
                clock.KeyFrames.Add(new KeyFrame(TimeSpan.FromSeconds(dialog.StartSeconds + dialog.DurationSeconds), Visibility.Hidden));
            }
            // For any T other than these two, the card is built but not attached, and the returned
            // item has no Element.
            if (typeof(T) == typeof(FrameItem))
            {
                FrameItem frameItem = (FrameItem)(object)item;
                frameItem.Element = card;
                frameItem.Bounds = dialog.Area;
                if (clock != null)
                    frameItem.Clock = clock;
            }
            if (typeof(T) == typeof(LabelItem))
            {
                LabelItem labelItem = (LabelItem)(object)item;
                labelItem.Element = card;
                labelItem.Bounds = dialog.Area;
                if (clock != null)
                    labelItem.Clock = clock;
            }
            return item;
        }

        #endregion
    }
}
