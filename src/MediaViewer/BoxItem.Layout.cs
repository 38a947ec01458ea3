/*
 * Turns the entries of Items2 into AnimatedFrame objects, lays them out on canvases, and opens a
 * separate viewer window with a navigation toolbar. BuildStrip handles entries that are not known
 * effect hosts. It sorts their frames into a timed strip list, places running media along
 * firstCanvas when isSplit is set, and hands the rest as fixedItems to InitializeContent.
 * InitializeContent picks a layout mode and lets LayoutGrid or LayoutSingle position those frames
 * on contentCanvas. BuildFrames handles the known effect hosts, turning each visible key frame of
 * a host's clock into its own timed frame. The layout methods share stripItems, fixedItems,
 * layoutMode and contentOffset, so fixedItems and layoutMode must be set before LayoutGrid or
 * LayoutSingle runs, and OpenViewer builds the ViewerWindow, its toolbar and the LayoutItem list
 * it loads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TaskScheduling;
using System.Windows.Media;
using PhotoSlideshow;
using LayoutItems;
using Playback;
using ElementNodes;
using Slides;

namespace MediaViewer
{
    partial class BoxItem
    {
        #region 方法
        /// <summary>
        /// Rebuilds stripItems and fixedItems from scratch on each call, with one AnimatedFrame per
        /// entry of Items2 that is not a known effect host and loads without error. The settled and
        /// running checks are independent, so one frame can land in the strip and also on
        /// firstCanvas or in fixedItems.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BuildStrip()
        {
            // Running offset along firstCanvas: on the x axis when IsPinned, on the y axis
            // otherwise. It ends as the canvas extent.
            double position = 0d;
            int mediaCount = 0;
            // Sum of FrameDelay over the settled frames seen so far, which becomes the next
            // settled frame's ElapsedTime. Delays of 2s and 3s give start times 0s and 2s.
            TimeSpan elapsed = TimeSpan.Zero;
            // Every frame gets the item bounds with the height shortened by ItemMargin.
            Rect frameRect = new Rect(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height - ItemMargin);
            stripItems = new List<App.Animation.AnimatedFrame>();
            fixedItems = new List<App.Animation.AnimatedFrame>();
            foreach (object item in Items2)
            {
                // Known effect hosts are left to BuildFrames, which takes exactly those entries.
                if (AnimatedLayout.EffectHostBase.IsKnownType(item))
                {
                    continue;
                }
                App.Animation.AnimatedFrame frame = new App.Animation.AnimatedFrame(item, this, frameRect);
                // Frames flagged with an error are dropped and never reach any list or canvas.
                if (frame.HasError)
                {
                    continue;
                }
                if (frame.IsSettled)
                {
                    stripItems.Add(frame);
                    frame.ElapsedTime = elapsed;
                    //长度累加
                    elapsed += frame.FrameDelay;
                }
                if (frame.IsRunning)
                {
                    mediaCount++;
                    // Without isSplit, running frames are only counted.
                    if (isSplit)
                    {
                        // Border size comes from WrapInBorder, so the step below depends on
                        // IsReadOnly, IsPinned and the image's source size.
                        Border border = WrapInBorder(frame.FrameImage);
                        if (IsPinned)
                        {
                            AnimationTimelines.LayoutHelper.AddAt(firstCanvas, border, new Point(position, 0));
                            // Each border is followed by a gap of 10% of its own size. With
                            // IsPinned, widths 50 and 80 put the borders at 0 and 55 and leave
                            // position at 143.
                            position += border.Width + border.Width * 0.1;
                        }
                        else
                        {
                            AnimationTimelines.LayoutHelper.AddAt(firstCanvas, border, new Point(0, position));
                            position += border.Height + border.Height * 0.1;
                        }
                        // Tag links the image back to its frame; running media get the media
                        // handlers, while fixed frames get the item handlers below.
                        Image image = frame.FrameImage;
                        image.Tag = frame;
                        image.IsManipulationEnabled = true;
                        image.TouchUp += new EventHandler<System.Windows.Input.TouchEventArgs>(OnMediaTouchUp);
                        image.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnMediaMouseUp);
                    }
                }
                else
                {
                    // Every frame that is not running goes to fixedItems, whether or not it also
                    // joined the strip; these are the frames LayoutGrid and LayoutSingle place.
                    fixedItems.Add(frame);
                    Image image = frame.FrameImage;
                    image.Tag = frame;
                    image.IsManipulationEnabled = true;
                    image.TouchUp += new EventHandler<System.Windows.Input.TouchEventArgs>(OnItemTouchUp);
                    image.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnItemMouseUp);
                }
                // A CurrentLayout is started during the loop, whichever list its frame went to.
                if (frame.CurrentLayout != null)
                {
                    frame.CurrentLayout.Begin();
                }
            }
            // firstCanvas is sized to the summed extent only when isSplit is set; otherwise its
            // size is left as it was.
            if (isSplit)
            {
                if (IsPinned)
                {
                    firstCanvas.Width = position;
                }
                else
                {
                    firstCanvas.Height = position;
                }
                //提示信息
                if (mediaCount > 5)
                {
                    // With six or more running media, a hint image is put in front of the borders,
                    // so every child, the hint included, has to be placed again.
                    Image hintImage = App.Tree.ItemKind.CreateImage(App.Strings.AttributeNames.MoreImage);
                    Border border = WrapInBorder(hintImage);
                    // Inserting at index 0 makes the hint the first child, and the restep loop
                    // walks the children in that order.
                    firstCanvas.Children.Insert(0, border);
                    hintImage.IsManipulationEnabled = true;
                    hintImage.TouchUp += new EventHandler<System.Windows.Input.TouchEventArgs>(OnHintTouchUp);
                    hintImage.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnHintMouseUp);
                    // Every child is restepped by its own size, with the same 10% gap as above.
                    // For example, a 100-wide hint then a 200-wide border end at 0 and 110, and
                    // the canvas becomes 330 wide.
                    double offset = 0;
                    foreach (UIElement child in firstCanvas.Children)
                    {
                        if (IsPinned)
                        {
                            Canvas.SetLeft(child, offset);
                            offset += ((FrameworkElement)child).Width + ((FrameworkElement)child).Width * 0.1;
                        }
                        else
                        {
                            Canvas.SetTop(child, offset);
                            offset += ((FrameworkElement)child).Height + ((FrameworkElement)child).Height * 0.1;
                        }
                    }
                    if (IsPinned)
                    {
                        firstCanvas.Width = offset;
                    }
                    else
                    {
                        firstCanvas.Height = offset;
                    }
                }
            }
            // The content area is set up only when at least one fixed frame exists; with none,
            // InitializeContent's handlers are never attached.
            if (fixedItems.Count > 0)
            {
                InitializeContent();
            }
        }

        /// <summary>
        /// Sets layoutMode from IsCollapsed (Vertical when collapsed, Horizontal otherwise), then
        /// lays out fixedItems through LayoutGrid. It then puts scrollViewer in secondBorder and
        /// subscribes contentCanvas to manipulation and mouse events. layoutMode must be set first
        /// because every placement branch reads it. Each call adds one more subscription per
        /// handler, since += on an event does not replace earlier ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void InitializeContent()
        {
            if (IsCollapsed)
            {
                layoutMode = PhotoSlide.PanelState.Vertical;
            }
            else
            {
                layoutMode = PhotoSlide.PanelState.Horizontal;
            }
            LayoutGrid();
            secondBorder.Child = scrollViewer;
            contentCanvas.IsManipulationEnabled = true;
            contentCanvas.ManipulationStarting += new EventHandler<System.Windows.Input.ManipulationStartingEventArgs>(OnManipulationStarting);
            contentCanvas.ManipulationInertiaStarting += new EventHandler<System.Windows.Input.ManipulationInertiaStartingEventArgs>(OnManipulationInertiaStarting);
            contentCanvas.ManipulationDelta += new EventHandler<System.Windows.Input.ManipulationDeltaEventArgs>(OnManipulationDelta);
            contentCanvas.MouseMove += new System.Windows.Input.MouseEventHandler(OnCanvasMouseMove);
            contentCanvas.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCanvasMouseDown);
            contentCanvas.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnCanvasMouseUp);
        }

        /// <summary>
        /// Places fixedItems in a single column (Vertical) or a single row (Horizontal), skipping
        /// frames without Source. Images are only shrunk, never enlarged. The factor drops below 1
        /// only for a frame wider than ViewWidth in Vertical mode or taller than Brightness in
        /// Horizontal mode. Each image is centred on the cross axis and stacked along the main
        /// axis, with contentOffset before it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void LayoutSingle()
        {
            // contentOffset is taken from Padding here; LayoutGrid reads the same field for its
            // margins.
            contentOffset = Padding;
            double left = 0d;
            double top = 0d;
            foreach (App.Animation.AnimatedFrame frame in fixedItems)
            {
                if (frame.Source == null)
                {
                    continue;
                }
                // Frames with a custom image are measured by their image source, the others by
                // FrameBounds.
                double width = frame.UseCustomImage ? frame.FrameImage.Source.Width : frame.FrameBounds.Width;
                double height = frame.UseCustomImage ? frame.FrameImage.Source.Height : frame.FrameBounds.Height;
                double factor = 1;
                if (layoutMode == PhotoSlide.PanelState.Vertical)
                {
                    if (width > ViewWidth)
                    {
                        factor = ViewWidth / width;
                    }
                    top += contentOffset;
                    // Centres the scaled width within ViewWidth. An 800-wide frame in a 400 view
                    // gets factor 0.5 and left 200 - 800 / 2 * 0.5 = 0.
                    left = ViewWidth / 2 - width / 2 * factor;
                }
                else
                {
                    if (height > Brightness)
                    {
                        factor = Brightness / height;
                    }
                    left += contentOffset;
                    top = Brightness / 2 - height / 2 * factor;
                }
                System.Windows.Media.ScaleTransform transform = new System.Windows.Media.ScaleTransform();
                transform.ScaleX = factor;
                transform.ScaleY = factor;
                frame.FrameImage.RenderTransform = transform;
                // Origin (0,0) scales toward the top-left corner, so the Canvas position is where
                // the scaled image starts and the advance below uses the scaled size.
                frame.FrameImage.RenderTransformOrigin = new Point(0, 0);
                Canvas.SetLeft(frame.FrameImage, left);
                Canvas.SetTop(frame.FrameImage, top);
                contentCanvas.Children.Add(frame.FrameImage);
                if (layoutMode == PhotoSlide.PanelState.Vertical)
                {
                    // Continuing the example, a 600-high frame at factor 0.5 moves top on by 300.
                    top += height * factor;
                }
                if (layoutMode == PhotoSlide.PanelState.Horizontal)
                {
                    left += width * factor;
                }
            }
            // The main-axis extent is the last advance plus a trailing offset. The cross axis only
            // grows, to at least the view size plus an offset on each side, and is never reduced.
            if (layoutMode == PhotoSlide.PanelState.Vertical)
            {
                contentCanvas.Height = top + contentOffset;
                double minWidth = ViewWidth + contentOffset + contentOffset;
                if (minWidth > contentCanvas.Width)
                {
                    contentCanvas.Width = minWidth;
                }
            }
            else
            {
                contentCanvas.Width = left + contentOffset;
                double minHeight = Brightness + contentOffset + contentOffset;
                if (minHeight > contentCanvas.Height)
                {
                    contentCanvas.Height = minHeight;
                }
            }
        }

        /// <summary>
        /// Arranges fixedItems in a grid, with columns cells per row in Vertical mode or per column
        /// in Horizontal mode, and hands off to LayoutSingle when the count is exactly 1. Each
        /// image is scaled to fit a ViewWidth by Brightness box, which can also enlarge small
        /// images, and is centred on that box. Frames without Source are skipped and take no cell.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void LayoutGrid()
        {
            // Only an exact 1 takes the single-line path, since the count is a double.
            double columns = IsCollapsed ? SpreadColumns : Duration;//显示屏的列数
            if (columns == 1)
            {
                LayoutSingle();
                return;
            }
            // GetCellSize gives the step between cells, while the fit and centring below use
            // ViewWidth and Brightness.
            Size cellSize = GetCellSize(columns);
            double left = 0d;
            double top = 0d;
            int index = 0;
            foreach (App.Animation.AnimatedFrame frame in fixedItems)
            {
                if (frame.Source == null)
                {
                    continue;
                }
                Point location = new Point();
                if (layoutMode == PhotoSlide.PanelState.Vertical)
                {
                    // Fills a row left to right and wraps after columns cells. With 3 columns,
                    // five frames take slots 0, 1, 2 at top 0, then slots 0 and 1 one cell height
                    // lower.
                    if (index >= columns)
                    {
                        index = 0;
                        left = 0;
                        top += cellSize.Height;
                    }
                    location.X = index * cellSize.Width;
                    location.Y = top;
                    index = index + 1;
                }
                else
                {
                    // Transposed: slots fill a column top to bottom, then left moves on by one
                    // cell width.
                    if (index >= columns)
                    {
                        index = 0;
                        top = 0;
                        left += cellSize.Width;
                    }
                    location.Y = index * cellSize.Height;
                    location.X = left;
                    index = index + 1;
                }
                System.Windows.Media.ScaleTransform transform = new System.Windows.Media.ScaleTransform();
                double factor = 1;
                if (frame.UseCustomImage)
                {
                    // Picks the tighter axis so the whole image fits. An 800 by 300 image in a 400
                    // by 300 box gives ratios 2 and 1, so factor is 400/800 = 0.5 and the image
                    // shows as 400 by 150.
                    if (frame.FrameImage.Source.Width / ViewWidth > frame.FrameImage.Source.Height / Brightness)
                    {
                        factor = ViewWidth / frame.FrameImage.Source.Width;
                    }
                    else
                    {
                        factor = Brightness / frame.FrameImage.Source.Height;
                    }
                }
                else
                {
                    if (frame.FrameBounds.Width / ViewWidth > frame.FrameBounds.Height / Brightness)
                    {
                        factor = ViewWidth / frame.FrameBounds.Width;
                    }
                    else
                    {
                        factor = Brightness / frame.FrameBounds.Height;
                    }
                }
                transform.ScaleX = factor;
                transform.ScaleY = factor;
                frame.FrameImage.RenderTransform = transform;
                // A centre origin keeps the image's centre fixed while scaling, which the centring
                // shifts below rely on.
                frame.FrameImage.RenderTransformOrigin = new Point(0.5, 0.5);
                if (layoutMode == PhotoSlide.PanelState.Vertical)
                {
                    // contentOffset is added to X in Vertical mode and to Y in Horizontal mode,
                    // once per image.
                    location.X += contentOffset;
                }
                if (layoutMode == PhotoSlide.PanelState.Horizontal)
                {
                    location.Y += contentOffset;
                }
                // Shifts the unscaled image so its centre sits on the centre of the ViewWidth by
                // Brightness box; a 600-wide source with ViewWidth 400 moves back by 100. These
                // shifts use the image source size even when the factor came from FrameBounds.
                location.X -= frame.FrameImage.Source.Width / 2 - ViewWidth / 2;
                location.Y -= frame.FrameImage.Source.Height / 2 - Brightness / 2;
                Canvas.SetLeft(frame.FrameImage, location.X);
                Canvas.SetTop(frame.FrameImage, location.Y);
                contentCanvas.Children.Add(frame.FrameImage);
            }

            // Height covers the last row's top plus one Brightness and a trailing offset. Width
            // only grows: 3 columns with ViewWidth 200 and offset 10 need at least 3 * 210 + 10 =
            // 640.
            if (layoutMode == PhotoSlide.PanelState.Vertical)
            {
                contentCanvas.Height = top + Brightness + contentOffset;

                double minWidth = columns * (ViewWidth + contentOffset) + contentOffset;
                if (minWidth > contentCanvas.Width)
                {
                    contentCanvas.Width = minWidth;
                }
            }
            else
            {
                contentCanvas.Width = left + ViewWidth + contentOffset;

                double minHeight = columns * (Brightness + contentOffset) + contentOffset;
                if (minHeight > contentCanvas.Height)
                {
                    contentCanvas.Height = minHeight;
                }
            }
        }

        /// <summary>
        /// Rebuilds frameItems from the known effect hosts in Items2, skipping stopped, hidden or
        /// clockless ones, by replaying each host's clock from a reset. overlayItems is recreated
        /// empty and is not filled here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BuildFrames()
        {
            overlayItems = new List<App.Animation.AnimatedFrame>();
            frameItems = new List<App.Animation.AnimatedFrame>();
            Rect frameRect = new Rect(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height - ItemMargin);
            foreach (object item in Items2)
            {
                if (!AnimatedLayout.EffectHostBase.IsKnownType(item))
                {
                    continue;
                }
                AnimatedLayout.EffectHostBase effect = (AnimatedLayout.EffectHostBase)item;
                if (effect.IsStopped || effect.IsHidden)
                {
                    continue;
                }
                if (effect.Clock == null)
                {
                    continue;
                }
                App.Animation.AnimatedFrame frame = new App.Animation.AnimatedFrame(effect, this, frameRect);
                // The reset comes before StartTime is read and key frames are pulled, so the
                // replay starts from the clock's beginning.
                effect.Clock.Reset();

                // TotalWidth holds the running start time of the current key frame, beginning at
                // the clock's StartTime.
                TimeSpan TotalWidth = effect.Clock.StartTime;
                KeyFrame keyFrame = effect.Clock.RunController();
                // GetSkipTime is read after the first key frame is pulled, and any positive amount
                // is passed to the effect before the walk.
                TimeSpan skipTime = effect.Clock.GetSkipTime();
                if (skipTime.TotalSeconds > 0)
                {
                    effect.Skip(skipTime);
                }

                // A key frame with zero or negative Duration ends the walk. Visible key frames
                // each become a frame, while hidden ones only advance the time. StartTime 1s with
                // key frames visible 2s, hidden 1s, visible 3s gives frames starting at 1s and 4s
                // with delays 2s and 3s.
                while (keyFrame.Duration > TimeSpan.Zero)
                {
                    if (keyFrame.Visibility == Visibility.Visible)
                    {
                        frame.FrameDelay = keyFrame.Duration;
                        frame.ElapsedTime = TotalWidth;
                        frameItems.Add(frame);

                        // A fresh frame is made after each add, so every list entry is its own
                        // object. The one left over after the walk is not added.
                        frame = new App.Animation.AnimatedFrame(effect, this, frameRect);
                    }
                    TotalWidth += keyFrame.Duration;
                    keyFrame = effect.Clock.RunController();
                }
            }
        }

        /// <summary>
        /// Wraps an image in a Border whose size drives the spacing in BuildStrip; a null image
        /// yields an empty Border with no size set. With IsReadOnly the border is an ItemMargin
        /// square. Otherwise it takes the source width when IsPinned, or the source height when
        /// not, with ItemMargin on the other side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        System.Windows.Controls.Border WrapInBorder(System.Windows.Controls.Image a)
        {
            Border border = new Border();
            if (a == null)
            {
                return border;
            }
            if (IsReadOnly)
            {
                border.Width = ItemMargin;
                border.Height = ItemMargin;
            }
            else
            {
                if (IsPinned)
                {
                    border.Width = a.Source.Width;
                    border.Height = ItemMargin;
                }
                else
                {
                    border.Height = a.Source.Height;
                    border.Width = ItemMargin;
                }
            }
            // Uniform stretch keeps the image's aspect ratio inside a border whose two sides can
            // differ.
            a.Stretch = System.Windows.Media.Stretch.Uniform;
            border.Child = a;
            return border;
        }


        /// <summary>
        /// Opens a ViewerWindow over Bounds with a four-button navigation toolbar and loads it with
        /// a LayoutItem list. The list is either read from FilePath or built in memory with one
        /// default element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OpenViewer()
        {
            // Without Source, pageBounds keeps whatever value it already had.
            if (Source != null)
            {
                pageBounds = AnimationTimelines.LayoutHelper.GetPageBounds(Source);
            }
            double columns = IsCollapsed ? SpreadColumns : Duration;//显示屏的列数
            viewerWindow = new ViewerWindow(Bounds, IsCollapsed, new Size(ViewWidth, Brightness), (int)columns, Padding, Scale, 2d, AccentColor);
            viewerWindow.Manifest = Host;
            viewerWindow.Caption = Title;
            viewerWindow.Show();
            viewerWindow.ItemSelected += new ViewerWindow.ViewerEventHandler(OnViewerEvent);
            toolbarCanvas = new Canvas();
            toolbarCanvas.Background = Brushes.AliceBlue;
            // Collapsed mode builds a 30-wide vertical toolbar with Top, Up, Down and Bottom
            // buttons, otherwise a 30-high horizontal one with First, Previous, Next and Last.
            // Every button gets the same size, brushes and OnNavButtonMouseUp handler.
            if (IsCollapsed)
            {
                toolbarCanvas.Width = 30;
                firstNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Top, new Size(30, 28), new Size(20, 20),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                firstNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
                secondNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Up, new Size(30, 28), new Size(20, 20),
                     new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                secondNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
                thirdNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Down, new Size(30, 28), new Size(20, 20),
                     new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                thirdNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
                fourthNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Bottom, new Size(30, 28), new Size(20, 20),
                     new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                fourthNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
            }
            else
            {
                toolbarCanvas.Height = 30;
                firstNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.First, new Size(30, 28), new Size(18, 20),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                firstNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
                secondNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Previous, new Size(30, 28), new Size(18, 20),
                     new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                secondNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
                thirdNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Next, new Size(30, 28), new Size(18, 20),
                     new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                thirdNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
                fourthNavButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Last, new Size(30, 28), new Size(18, 20),
                     new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 0, 0, 0)),
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White));
                fourthNavButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNavButtonMouseUp);
            }

            // The four buttons go in a column on the vertical toolbar and in a row on the other.
            Controls.ArrowButton[] navButtons = { firstNavButton, secondNavButton, thirdNavButton, fourthNavButton };
            // Vertical steps of 28 match the button height and horizontal steps of 30 match the
            // button width, so the buttons sit edge to edge.
            for (int index = 0; index < navButtons.Length; index++)
                AnimationTimelines.LayoutHelper.PlaceAt(toolbarCanvas, navButtons[index], IsCollapsed ? new Point(0, index * 28) : new Point(index * 30, 1));
            viewerWindow.SetToolbar(toolbarCanvas);
            // Guarantees Items has an entry, so Items[0] in the in-memory branch is always
            // present.
            if (Items.Count < 1)
            {
                LayoutItem item = new LayoutItem();
                item.IsActive = true;
                Items.Add(item);
            }
            // The file is read only when LoadFromFile is set and the file exists; otherwise the
            // in-memory branch runs.
            if (LoadFromFile && System.IO.File.Exists(FilePath))
            {
                SlideLoader loader = new SlideLoader(FilePath, AnimationTimelines.LayoutHelper.GetDefaultEncoding(), false);
                List<LayoutItem> loadedItems = LayoutItem.ParseList(loader.Content);
                bool hasActive = false;
                foreach (LayoutItem item in loadedItems)
                {
                    if (item.IsActive)
                    {
                        hasActive = true;
                    }
                }
                // If no loaded item is active, the first item that is not hidden becomes active.
                // For hidden, shown, shown, the second becomes active, and if all are hidden, none
                // is.
                if (!hasActive)
                {
                    foreach (LayoutItem item in loadedItems)
                    {
                        if (!item.IsHidden)
                        {
                            item.IsActive = true;
                            break;
                        }
                    }
                }
                // An empty parse keeps the current Items, which holds at least one entry from the
                // check above.
                if (loadedItems.Count > 0)
                {
                    this.Items = loadedItems;
                }
                viewerWindow.LoadItems(Source != null ? Source.Poller : null, this.Items, pageBounds);
            }
            else
            {
                // Each pass through this branch appends another element to the first item, so
                // repeated opens add repeated elements.
                LayoutItem item = Items[0];
                ItemBase element = new ItemBase();
                element.LastUpdated = true;
                element.Parent = Strings2.TextCatalog.Lookup(40060);
                element.State = true;
                element.Kind = App.Strings.AttributeNames.DefaultKind;
                item.Elements.Add(element);
                item.IsModified = true;
                item.IsActive = true;
                viewerWindow.LoadItems(Source != null ? Source.Poller : null, Items, pageBounds);
            }
        }
        #endregion
    }
}
