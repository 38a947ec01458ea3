using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using BoardScenes;
using AnimatedLayout;
using App.Strings;
using App.Tree;
using App.Visuals;
using BoardLayout;
using Controls;
using LabelItems;
using MediaViewer;
using PhotoSlideshow;
using FrameItems;
using TaskScheduling;
using Albums;

namespace App.Board
{
    /// <summary>
    /// The board window's state, its construction and its event handlers. The window opens the
    /// board file given to it, shows its items in the history tree, and edits the selected item's
    /// details through the strips bound to it.
    /// </summary>
    internal partial class BoardWindow
    {
        private Brush outerBrush;
        private Brush borderBrush;
        private Brush backgroundBrush;
        private Brush hoverBrush;
        private Brush buttonBrush;
        private Brush labelBrush;
        private Brush trackBrush;

        private Grid rootGrid;
        private Grid headerGrid;
        private Grid dropGrid;
        private Grid secondaryGrid;
        private Grid toolGrid;
        private Grid contentGrid;
        /// <summary>
        /// The details grid, shown in the middle pane; its Tag holds the descriptor of the
        /// selected item.
        /// </summary>
        private Grid ContentGrid;
        private Border outerBorder;
        private Canvas rulerCanvas;
        private Canvas trackCanvas;
        private Canvas leftPaneCanvas;
        private Canvas WorkCanvas;
        private Canvas buttonCanvas;
        private Canvas sliderCanvas;
        private Canvas labelCanvas;
        private Canvas ZoomCanvas;
        private Canvas SourceCell;
        private Canvas secondarySlot;
        private Canvas toolbarCanvas;
        private Canvas detailCanvas;
        private Grid dropHost;
        private Canvas slotHost;
        private Rectangle gradientBar;

        private ArrowButton firstButton;
        private ArrowButton prevButton;
        private ArrowButton nextButton;
        private ArrowButton lastButton;
        private ArrowButton rewindButton;
        private ArrowButton fastForwardButton;
        private ArrowButton stepButton;
        private ArrowButton altStepButton;
        private ArrowButton replayButton;
        private ArrowButton zoomInButton;
        private ArrowButton zoomOutButton;
        private ArrowButton zoomInButton2;
        private ArrowButton fitButton;
        private ArrowButton firstZoomButton;
        private ArrowButton collapseButton;
        private ArrowButton expandButton;

        private Border leftTabBorder;
        private Border centerTabBorder;
        private Border rightTabBorder;
        private List<Border> tabBorders;
        private List<UIElement> paneElements;

        private List<ClipControl> items;
        private List<ClipControl> trackClips;
        private ClipControl playheadClip;
        private ClipControl Toolbar;
        private ClipControl rulerClip;
        private RulerPanel rulerPanel;
        private DataSourceInfo dataSource;

        private TimelineHost History;
        private List<ImageItem> RootItems;
        private List<ItemDescriptor> Layers;
        private UIElement Selection;

        private bool isRunning;
        private bool isRepeating;
        private bool IsDirty;
        private double Brightness;
        private double Contrast;
        private double Position;
        private double Duration;
        private double Zoom;
        private double playbackRatio;

        /// <summary>
        /// Opens the board file at the path. A merge (append) loads the file without its
        /// templates; a missing or unreadable file gives an empty board.
        /// </summary>
        public BoardWindow(string path, bool append)
        {
            outerBrush = new SolidColorBrush(ItemKind.BackgroundColor);
            borderBrush = new SolidColorBrush(ItemKind.BorderColor);
            backgroundBrush = new SolidColorBrush(ItemKind.BackgroundColor);
            hoverBrush = new SolidColorBrush(ItemKind.HoverColor);
            buttonBrush = new SolidColorBrush(ItemKind.PrimaryColor);
            labelBrush = new SolidColorBrush(ItemKind.ForegroundColor);
            trackBrush = new SolidColorBrush(ItemKind.AccentColor);

            Width = 1024;
            Height = 700;
            Background = outerBrush;
            Zoom = 1.0;

            PackageReader.PackageLoader loader = new PackageReader.PackageLoader(path, !append);
            RootItems = loader.IsLoaded ? loader.Records : new List<ImageItem>();

            items = new List<ClipControl>();
            paneElements = new List<UIElement>();
            tabBorders = new List<Border>();
            Layers = new List<ItemDescriptor>();

            // Row 0 holds the slider canvas with the history tree, row 1 the tool grid and the
            // label canvas, row 2 the panes (column 0), the collapse strip (1) and the drop zone
            // (2).
            rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(180) });
            rootGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(40) });
            rootGrid.RowDefinitions.Add(new RowDefinition());
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(248) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Content = rootGrid;

            sliderCanvas = new Canvas();
            Grid.SetColumnSpan(sliderCanvas, 3);
            rootGrid.Children.Add(sliderCanvas);
            toolGrid = new Grid();
            toolGrid.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(toolGrid, 1);
            rootGrid.Children.Add(toolGrid);
            labelCanvas = new Canvas();
            Grid.SetRow(labelCanvas, 1);
            Grid.SetColumn(labelCanvas, 2);
            rootGrid.Children.Add(labelCanvas);
            detailCanvas = new Canvas();
            detailCanvas.Height = 120;
            ContentGrid = new Grid();

            BuildLayout();
            BuildLayout2();
            // The scene with the zoom canvas fills the drop zone above the source slot.
            dropGrid.RowDefinitions.Add(new RowDefinition());
            dropGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(40) });
            ScrollViewer sceneView = new ScrollViewer();
            sceneView.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            sceneView.Content = dataSource.Scene;
            dropGrid.Children.Insert(0, sceneView);
            Grid.SetRow(SourceCell, 1);
            ItemDescriptor layer = new ItemDescriptor();
            Layers.Add(layer);
            ZoomCanvas.Children.Add(layer);

            BuildTracks();
            BuildItems();
            AddLabel();
        }

        /// <summary>
        /// GetProperty under the name the strips use.
        /// </summary>
        public object GetResult(ItemKind.ClipDirection direction)
        {
            return GetProperty(direction);
        }


        /// <summary>
        /// The strips updated with each new selection.
        /// </summary>
        private List<ClipControl> snIdeaktNv
        {
            get { return trackClips; }
        }

        /// <summary>
        /// The cells of the drop zone.
        /// </summary>
        private IEnumerable<UIElement> GridElements
        {
            get { return dropGrid.Children.Cast<UIElement>(); }
        }

        private ClipControl CreateClipControl(ClipBinding binding)
        {
            return CreateControl(binding);
        }

        /// <summary>
        /// A strip bound to this window: it shows GetProperty's value and sends edits to
        /// SetProperty.
        /// </summary>
        private ClipControl CreateControl(ClipBinding binding)
        {
            ClipControl control = new ClipControl(binding);
            control.Attach(this);
            return control;
        }

        /// <summary>
        /// The first strip of the details toolbar bound to the direction, or null.
        /// </summary>
        private ClipControl FindControl(ItemKind.ClipDirection direction)
        {
            foreach (ClipControl control in items)
            {
                if (control.Address.Binding == direction)
                {
                    return control;
                }
            }
            return null;
        }

        /// <summary>
        /// The strips that edit the selected item: the details strips, with the text strip made
        /// the first time it is asked for.
        /// </summary>
        private List<ClipControl> GetControls(object item)
        {
            if (FindControl(ItemKind.ClipDirection.Text) == null)
            {
                ClipBinding binding = new ClipBinding(ItemKind.ClipKind.Text, ItemKind.ClipDirection.Text, AttributeNames.Text, new Size(400, detailCanvas.Height));
                items.Add(CreateControl(binding));
            }
            return new List<ClipControl>(items);
        }

        private Border CreateTabBorder(string text, Brush background, bool hasFrame)
        {
            TextBlock label = new TextBlock();
            label.Text = text;
            label.Foreground = labelBrush;
            Border tab = new Border();
            tab.Background = background;
            tab.Padding = new Thickness(4, 0, 4, 0);
            if (hasFrame)
            {
                tab.BorderBrush = hoverBrush;
                tab.BorderThickness = new Thickness(1);
            }
            tab.Child = label;
            return tab;
        }

        /// <summary>
        /// Shows the pane in the tab's Tag and hides the other panes. The left and right tabs
        /// share a place, so clicking one of them shows the other in its stead.
        /// </summary>
        private void OnTabUp(object sender, MouseButtonEventArgs e)
        {
            Border tab = (Border)sender;
            foreach (UIElement pane in paneElements)
            {
                pane.Visibility = pane == tab.Tag ? Visibility.Visible : Visibility.Hidden;
            }
            if (tab == leftTabBorder)
            {
                leftTabBorder.Visibility = Visibility.Hidden;
                rightTabBorder.Visibility = Visibility.Visible;
            }
            if (tab == rightTabBorder)
            {
                rightTabBorder.Visibility = Visibility.Hidden;
                leftTabBorder.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Collapse and expand hide and show the panes and swap with each other; the ruler's plus
        /// and minus buttons zoom in and out by a tenth.
        /// </summary>
        private void OnToolButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender == collapseButton)
            {
                headerGrid.Visibility = Visibility.Collapsed;
                collapseButton.Visibility = Visibility.Hidden;
                expandButton.Visibility = Visibility.Visible;
            }
            if (sender == expandButton)
            {
                headerGrid.Visibility = Visibility.Visible;
                expandButton.Visibility = Visibility.Hidden;
                collapseButton.Visibility = Visibility.Visible;
            }
            if (sender == zoomInButton)
            {
                SetProperty(ItemKind.ClipDirection.Zoom, Zoom + 0.1);
            }
            if (sender == zoomOutButton && Zoom > 0.1)
            {
                SetProperty(ItemKind.ClipDirection.Zoom, Zoom - 0.1);
            }
        }

        /// <summary>
        /// Board files dropped on the drop zone are added to the root items.
        /// </summary>
        private void OnGridDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                PackageReader.PackageLoader loader = new PackageReader.PackageLoader(file, false);
                if (loader.IsLoaded)
                {
                    RootItems.AddRange(loader.Records);
                }
            }
            History.SetItems(RootItems);
        }

        /// <summary>
        /// The clicked slot becomes the source cell and is shown highlighted.
        /// </summary>
        private void OnSlotMouseUp(object sender, MouseButtonEventArgs e)
        {
            slotHost.Background = backgroundBrush;
            secondarySlot.Background = backgroundBrush;
            SourceCell = (Canvas)sender;
            SourceCell.Background = hoverBrush;
        }

        private void OnGridToggleClick(object sender, MouseButtonEventArgs e)
        {
            dropGrid.ShowGridLines = !dropGrid.ShowGridLines;
        }

        private void OnLayersToggleClick(object sender, MouseButtonEventArgs e)
        {
            buttonCanvas.Visibility = buttonCanvas.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Zoom-in enlarges the board by a quarter and gives way to Fit; Fit goes back to the
        /// board's own size and gives way to zoom-in.
        /// </summary>
        private void OnZoomInClick(object sender, MouseButtonEventArgs e)
        {
            if (sender == fitButton)
            {
                SetProperty(ItemKind.ClipDirection.Zoom, 1.0);
                fitButton.Visibility = Visibility.Hidden;
                zoomInButton2.Visibility = Visibility.Visible;
            }
            else
            {
                SetProperty(ItemKind.ClipDirection.Zoom, Zoom + 0.25);
                zoomInButton2.Visibility = Visibility.Hidden;
                fitButton.Visibility = Visibility.Visible;
            }
        }

        private void OnZoomResetClick(object sender, MouseButtonEventArgs e)
        {
            SetProperty(ItemKind.ClipDirection.Zoom, 1.0);
        }

        private void OnFirstClick(object sender, MouseButtonEventArgs e)
        {
            SetProperty(ItemKind.ClipDirection.Position, 0.0);
        }

        private void OnPreviousClick(object sender, MouseButtonEventArgs e)
        {
            SetProperty(ItemKind.ClipDirection.Position, Position - 1);
        }

        /// <summary>
        /// Next moves one second on; the last button goes to the end.
        /// </summary>
        private void OnNextClick(object sender, MouseButtonEventArgs e)
        {
            SetProperty(ItemKind.ClipDirection.Position, sender == lastButton ? Duration : Position + 1);
        }

        private void OnLastClick(object sender, MouseButtonEventArgs e)
        {
            SetProperty(ItemKind.ClipDirection.Position, Duration);
        }

        /// <summary>
        /// The selected media element, or null when the selection shows none.
        /// </summary>
        private MediaElement GetSelectedMedia()
        {
            ItemDescriptor data = (ItemDescriptor)ContentGrid.Tag;
            if (data == null || data.Visual == null || data.Visual.GetType() != typeof(MediaElement))
            {
                return null;
            }
            MediaElement media = (MediaElement)data.Visual;
            media.LoadedBehavior = MediaState.Manual;
            media.MediaEnded -= OnMediaEnded;
            media.MediaEnded += OnMediaEnded;
            return media;
        }

        /// <summary>
        /// Plays or pauses the selected media.
        /// </summary>
        private void OnPlayClick(object sender, MouseButtonEventArgs e)
        {
            MediaElement media = GetSelectedMedia();
            if (media == null)
            {
                return;
            }
            if (isRunning)
            {
                media.Pause();
            }
            else
            {
                media.Play();
            }
            isRunning = !isRunning;
        }

        private void OnRepeatClick(object sender, MouseButtonEventArgs e)
        {
            isRepeating = !isRepeating;
        }

        private void OnMediaEnded(object sender, RoutedEventArgs e)
        {
            MediaElement media = (MediaElement)sender;
            if (isRepeating)
            {
                media.Position = TimeSpan.Zero;
                media.Play();
            }
            else
            {
                isRunning = false;
                replayButton.Visibility = Visibility.Visible;
                stepButton.Visibility = Visibility.Hidden;
                altStepButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Fast-forward plays the selected media at double speed and gives way to rewind, which
        /// goes back to normal speed.
        /// </summary>
        private void OnSpeedClick(object sender, MouseButtonEventArgs e)
        {
            MediaElement media = GetSelectedMedia();
            bool fast = sender == fastForwardButton;
            if (media != null)
            {
                media.SpeedRatio = fast ? 2.0 : 1.0;
            }
            fastForwardButton.Visibility = fast ? Visibility.Hidden : Visibility.Visible;
            rewindButton.Visibility = fast ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// The step buttons start and stop the selected media; replay starts it from the
        /// beginning. The visible button follows the running state.
        /// </summary>
        private void OnStepClick(object sender, MouseButtonEventArgs e)
        {
            MediaElement media = GetSelectedMedia();
            if (media == null)
            {
                return;
            }
            if (sender == replayButton)
            {
                media.Position = TimeSpan.Zero;
                isRunning = false;
            }
            if (isRunning)
            {
                media.Pause();
            }
            else
            {
                media.Play();
            }
            isRunning = !isRunning;
            replayButton.Visibility = Visibility.Hidden;
            stepButton.Visibility = isRunning ? Visibility.Visible : Visibility.Hidden;
            altStepButton.Visibility = isRunning ? Visibility.Hidden : Visibility.Visible;
        }

        private void OnToolButtonEnter(object sender, MouseEventArgs e)
        {
            ((UIElement)sender).Opacity = 0.6;
        }

        private void OnToolButtonLeave(object sender, MouseEventArgs e)
        {
            ((UIElement)sender).Opacity = 1.0;
        }

        private void OnArrowEnter(object sender, MouseEventArgs e)
        {
            ((Polygon)sender).Fill = new SolidColorBrush(ItemKind.AccentColor);
        }

        private void OnArrowLeave(object sender, MouseEventArgs e)
        {
            ((Polygon)sender).Fill = new SolidColorBrush(ItemKind.BaseColor);
        }

        /// <summary>
        /// A click on the progress bar seeks to that share of the media.
        /// </summary>
        private void OnGradientBarClick(object sender, MouseButtonEventArgs e)
        {
            double ratio = e.GetPosition(gradientBar).X / gradientBar.Width;
            SetProperty(ItemKind.ClipDirection.Position, ratio * Duration);
        }

        /// <summary>
        /// The upper arrow adds the step to the horizontal field, the lower one to the vertical
        /// field.
        /// </summary>
        private void OnUpperArrowClick(object sender, MouseButtonEventArgs e)
        {
            AddStep(FindControl(ItemKind.ClipDirection.Horizontal));
        }

        private void OnLowerArrowClick(object sender, MouseButtonEventArgs e)
        {
            AddStep(FindControl(ItemKind.ClipDirection.Vertical));
        }

        private void AddStep(ClipControl target)
        {
            TextBox stepBox = (TextBox)FindControl(ItemKind.ClipDirection.Step).GetElement(typeof(TextBox));
            TextBox box = (TextBox)target.GetElement(typeof(TextBox));
            double step;
            double value;
            double.TryParse(stepBox.Text, out step);
            double.TryParse(box.Text, out value);
            box.Text = (value + step).ToString();
        }

        /// <summary>
        /// Keeps the share of the media to seek to, and shows it on the progress bar.
        /// </summary>
        private void SetPlaybackRatio(double ratio)
        {
            playbackRatio = ratio;
            if (gradientBar != null)
            {
                GradientStopCollection stops = ((LinearGradientBrush)gradientBar.Fill).GradientStops;
                stops[1].Offset = ratio;
                stops[2].Offset = ratio;
            }
        }

        /// <summary>
        /// Moves the media element to the kept share of its length, and takes its length as the
        /// board's duration.
        /// </summary>
        private void RefreshMedia(MediaElement element)
        {
            if (element.NaturalDuration.HasTimeSpan)
            {
                Duration = element.NaturalDuration.TimeSpan.TotalSeconds;
                element.Position = TimeSpan.FromSeconds(element.NaturalDuration.TimeSpan.TotalSeconds * playbackRatio);
            }
        }

        /// <summary>
        /// The descriptor of an element in a layer: the element itself when it is one, otherwise
        /// the one kept in its Tag.
        /// </summary>
        private object GetDescriptor(object element)
        {
            if (element.GetType() == typeof(ItemDescriptor))
            {
                return element;
            }
            return ((FrameworkElement)element).Tag;
        }

        /// <summary>
        /// A linked descriptor with no item of its own stands for its container's item.
        /// </summary>
        private ItemDescriptor ResolveDescriptor(ItemDescriptor parent, ItemDescriptor descriptor)
        {
            if (descriptor.IsLinked && descriptor.Item == null)
            {
                return parent;
            }
            return descriptor;
        }

        /// <summary>
        /// Takes the item out of its container's list (or out of the root items).
        /// </summary>
        private void DetachItem(object item)
        {
            object container = FindInRoots(item, item);
            if (container == null)
            {
                return;
            }
            if (container.GetType() == typeof(BoardWindow))
            {
                RootItems.Remove((ImageItem)item);
            }
            if (container.GetType() == typeof(ImageItem))
            {
                ((ImageItem)container).Children.Remove(item);
            }
            if (container.GetType() == typeof(BoxItem))
            {
                ((BoxItem)container).Children.Remove(item);
            }
            if (container.GetType() == typeof(PhotoSlide))
            {
                ((PhotoSlide)container).Children.Remove(item);
            }
            if (container.GetType() == typeof(EffectHostBase))
            {
                ((EffectHostBase)container).Children.Remove(item);
                ((EffectHostBase)container).Effects.Remove(item);
            }
            if (container.GetType() == typeof(LabelItem))
            {
                ((LabelItem)container).Children.Remove(item);
            }
            if (container.GetType() == typeof(FrameItem))
            {
                ((FrameItem)container).Children.Remove(item);
            }
            if (container.GetType() == typeof(PhotoAlbum))
            {
                ((PhotoAlbum)container).Children.Remove(item);
            }
        }

        /// <summary>
        /// A pick in the item tree: the item's descriptor goes in ContentGrid.Tag, where the
        /// property strips read the selection, and the details grid and the selection panel show it.
        /// </summary>
        private void SelectItem(object item)
        {
            ItemDescriptor descriptor = new ItemDescriptor();
            descriptor.Item = item;
            descriptor.Visual = AnimationTimelines.LayoutHelper.tkBQrxSqy(item);
            ContentGrid.Tag = descriptor;
            RenderDetails(descriptor);
            // A slide or host read from the package gets the card the editor gives it (AttachItem),
            // which their property readers cast.
            if (item is PhotoSlide slide && slide.Target == null)
            {
                slide.Target = ItemKind.CreateItemBorder(slide, Brushes.Gray, Brushes.SteelBlue, new Size(slide.Bounds.Width, slide.Bounds.Height));
                Canvas.SetLeft(slide.Target, slide.Bounds.X);
                Canvas.SetTop(slide.Target, slide.Bounds.Y);
            }
            if (item is EffectHostBase host && host.Element == null)
            {
                host.Element = ItemKind.CreateItemBorder(host, Brushes.Gray, Brushes.SteelBlue, new Size(host.Bounds.Width, host.Bounds.Height));
                Canvas.SetLeft(host.Element, host.Bounds.X);
                Canvas.SetTop(host.Element, host.Bounds.Y);
            }
            UpdateSelection(item);
        }

        /// <summary>
        /// Clears the details and the selection panel when they show the removed item, and marks
        /// the board changed.
        /// </summary>
        private void DeleteItem(object item)
        {
            ItemDescriptor data = (ItemDescriptor)ContentGrid.Tag;
            if (data != null && data.Item == item)
            {
                ContentGrid.Children.Clear();
                ContentGrid.Tag = null;
                UpdateSelection(null);
            }
        }
    }
}
