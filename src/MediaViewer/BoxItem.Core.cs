using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using AnimationTimelines;
using App.Strings;
using LayoutItems;
using Playback;
using PhotoSlideshow;

namespace MediaViewer
{
    /// <summary>
    /// State of a media box: its bounds and look, the items it plays in turn, the overlay window
    /// with its strip and grid, and the viewer window.
    /// </summary>
    internal partial class BoxItem
    {
        // Read from the box's attributes and edited in the property panel.
        public string Id;
        public string BaseName;
        public Rect Bounds;
        public bool IsActive;
        public double Rotation;
        public double Opacity = 1;
        public Color AccentColor;
        public string Caption;
        public bool AdjustBounds;
        public double Radius;
        public string ImageFile;
        public bool IsHidden;
        public double Scale;
        public double Padding;
        public int Index;
        public bool HasBorder;
        public double BorderWidth;
        public Color BackgroundColor;
        public double ItemMargin;
        public double SpreadColumns;
        public double Duration;
        public double ViewWidth;
        public double Brightness;
        public bool IsCollapsed;
        public bool all;
        public bool IsPinned;
        public bool IsReadOnly;
        public bool LoadFromFile;
        public string FilePath;
        public bool SD0JdorDWp;
        public string Folder;
        public string Title;
        public string Mode;
        public string Content;

        // Contents and timing.
        public List<LayoutItem> Items = new List<LayoutItem>();
        public List<object> Items2 = new List<object>();
        public PlaybackClock Timeline;
        public System.Windows.Media.Animation.Timeline Animation;
        public App.Tree.ItemKind.ItemKind3 RunMode;
        public TimeSpan RemainTime;
        public int WaitTime;
        public bool IsLoop;
        public List<ScheduleBookmarks.Bookmark> Bookmarks = new List<ScheduleBookmarks.Bookmark>();
        public List<ElementSnapshots.ElementSnapshot> VisibilityEntries;
        public bool IsSelected;

        // Editor views of the box.
        public ScalableBlocks.ScalableItem Handler;
        // The box's key is its stored Id (the merge matches boxes by it).
        public string Key { get { return Id; } set { Id = value; } }
        public object ParentNode;
        public UIElement Target;

        // Overlay window.
        public Window OverlayWindow;
        public bool isSplit = true;
        public Canvas firstCanvas;
        public Border firstBorder;
        public ScrollViewer firstScroll;
        public Border secondBorder;
        public Canvas contentCanvas;
        public ScrollViewer scrollViewer;
        public List<App.Animation.AnimatedFrame> stripItems;
        public List<App.Animation.AnimatedFrame> fixedItems;
        public List<App.Animation.AnimatedFrame> overlayItems;
        public List<App.Animation.AnimatedFrame> frameItems;
        public PhotoSlide.PanelState layoutMode;
        public double contentOffset;
        // Drag state of the strip and of the grid: where the press was, the scroll offset then,
        // and whether the pointer has moved since.
        private Point dragStart;
        private double dragOffset;
        private bool isDragging;
        private bool hasMoved;

        // Viewer window.
        public PageSource Source = new PageSource();
        public Rect pageBounds;
        public Packaging.PackageManifest Host;
        public ViewerWindow viewerWindow;
        public Canvas toolbarCanvas;
        public Controls.ArrowButton firstNavButton;
        public Controls.ArrowButton secondNavButton;
        public Controls.ArrowButton thirdNavButton;
        public Controls.ArrowButton fourthNavButton;

        // The same values under the names the editor, the exporter and the package reader use.
        public Size Size { get { return Bounds.Size; } }
        public List<object> Children { get { return Items2; } set { Items2 = value; } }
        public List<object> alf { get { return Items2; } set { Items2 = value; } }
        public string ImageFolder { get { return Folder; } set { Folder = value; } }
        public List<ElementSnapshots.ElementSnapshot> VisibilityQueue { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public App.Tree.ItemKind.ItemKind3 Kind { get { return RunMode; } set { RunMode = value; } }
        public TimeSpan AnimationSpeed { get { return RemainTime; } set { RemainTime = value; } }
        public int AnimationMode { get { return WaitTime; } set { WaitTime = value; } }
        public bool HasBookmarks { get { return IsLoop; } set { IsLoop = value; } }
        public bool IsExcluded { get { return IsSelected; } set { IsSelected = value; } }
        public ScalableBlocks.ScalableItem Panel { get { return Handler; } }
        public ScalableBlocks.ScalableItem Lane { get { return Handler; } }

        /// <summary>
        /// Where the box puts the slides it plays: the first page's item rectangle (ItemX, ItemY,
        /// ItemWidth, ItemHeight), or the box's own bounds while it has no page.
        /// </summary>
        public Rect ItemBounds
        {
            get { return Items.Count > 0 ? Items[0].Bounds : Bounds; }
        }

        /// <summary>
        /// Reads the box's attributes as the exporter writes them. Unknown attributes are ignored.
        /// </summary>
        public void lXH3g6Dw5(XmlNode node, string packagePath)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == AttributeNames.Id) Id = attribute.Value;
                if (attribute.Name == AttributeNames.Ellipsis) BaseName = attribute.Value;
                if (attribute.Name == AttributeNames.Bounds) Bounds = Rect.Parse(attribute.Value);
                if (attribute.Name == AttributeNames.Active) IsActive = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.Rotation) Rotation = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Opacity) Opacity = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Color) AccentColor = (Color)ColorConverter.ConvertFromString(attribute.Value);
                if (attribute.Name == AttributeNames.Caption) Caption = attribute.Value;
                if (attribute.Name == AttributeNames.Adjust + AttributeNames.Bounds) AdjustBounds = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.Corner + AttributeNames.Value) Radius = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Image) ImageFile = attribute.Value;
                if (attribute.Name == AttributeNames.Hidden) IsHidden = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.Scale) Scale = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Padding) Padding = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Index) Index = LayoutHelper.ParseInteger(attribute.Value);
                if (attribute.Name == AttributeNames.Has + AttributeNames.Border) HasBorder = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.Border + AttributeNames.Width) BorderWidth = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Border + AttributeNames.Color) BackgroundColor = (Color)ColorConverter.ConvertFromString(attribute.Value);
                if (attribute.Name == AttributeNames.Margin) ItemMargin = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Spread) SpreadColumns = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Duration) Duration = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.View + AttributeNames.Size) ViewWidth = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.View + AttributeNames.Brightness) Brightness = LayoutHelper.ParseNumber(attribute.Value);
                if (attribute.Name == AttributeNames.Collapsed) { IsCollapsed = Convert.ToBoolean(attribute.Value); all = !IsCollapsed; }
                if (attribute.Name == AttributeNames.Lock + AttributeNames.Collapsed) IsPinned = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.Lock + AttributeNames.ReadOnly) IsReadOnly = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.Load + AttributeNames.File + AttributeNames.Path) LoadFromFile = Convert.ToBoolean(attribute.Value);
                if (attribute.Name == AttributeNames.File + AttributeNames.Path) FilePath = attribute.Value;
            }
        }

        /// <summary>
        /// The box's value of a layout property: its position and size on the canvas, or 0.
        /// </summary>
        public double GetPropertyDouble(DependencyProperty property)
        {
            if (property == Canvas.LeftProperty) return Bounds.X;
            if (property == Canvas.TopProperty) return Bounds.Y;
            if (property == FrameworkElement.WidthProperty) return Bounds.Width;
            if (property == FrameworkElement.HeightProperty) return Bounds.Height;
            return 0;
        }

        /// <summary>
        /// The element the property belongs to, as PhotoSlide.ReadProperty gives it: the box's
        /// element, or null.
        /// </summary>
        public object ReadProperty(DependencyProperty property)
        {
            return Target;
        }

        /// <summary>
        /// One photo slide showing the images in turn, each for WaitTime seconds, at the box's
        /// bounds. Its clock shows it from 0 to the end of the last image.
        /// </summary>
        private PhotoSlide CreatePhotoSlide(List<string> images)
        {
            PhotoSlide slide = new PhotoSlide();
            slide.Bounds = Bounds;
            slide.area = Bounds;
            slide.Mode = PhotoSlide.DisplayMode.Slideshow;
            foreach (string image in images)
            {
                Handles.PhotoItem item = slide.LoadPhotoItem(image);
                if (item != null)
                {
                    slide.Animations.Add(item);
                }
            }
            slide.Clock = new PlaybackClock();
            slide.Clock.KeyFrames = new List<KeyFrame>();
            slide.Clock.KeyFrames.Add(new KeyFrame(TimeSpan.Zero, Visibility.Visible));
            slide.Clock.KeyFrames.Add(new KeyFrame(TimeSpan.FromSeconds(WaitTime * images.Count), Visibility.Hidden));
            return slide;
        }

        /// <summary>
        /// A grid cell: the view size plus the padding that separates cells.
        /// </summary>
        private Size GetCellSize(double columns)
        {
            contentOffset = Padding;
            return new Size(ViewWidth + contentOffset, Brightness + contentOffset);
        }

        /// <summary>
        /// Gives the box its element on the editor canvas, at its bounds.
        /// </summary>
        public void Initialize()
        {
            Target = App.Tree.ItemKind.CreateItemBorder(this, Brushes.Gray, Brushes.SteelBlue, Bounds.Size);
            Canvas.SetLeft(Target, Bounds.X);
            Canvas.SetTop(Target, Bounds.Y);
        }

        /// <summary>
        /// Closes the overlay and viewer windows so they are built again from the current values.
        /// </summary>
        public void ResetState()
        {
            if (OverlayWindow != null)
            {
                OverlayWindow.Close();
                OverlayWindow = null;
            }
            if (viewerWindow != null)
            {
                viewerWindow.Close();
                viewerWindow = null;
            }
            if (Timeline != null)
            {
                Timeline.Restart();
            }
        }

        /// <summary>
        /// Builds the box's visibility entries again from its timeline.
        /// </summary>
        public void Refresh()
        {
            VisibilityEntries = LayoutHelper.BuildVisibilityEntries(null, this);
        }

        /// <summary>
        /// A copy with its own item lists and no windows.
        /// </summary>
        public BoxItem Clone()
        {
            BoxItem copy = (BoxItem)MemberwiseClone();
            copy.Items = new List<LayoutItem>(Items);
            copy.Items2 = new List<object>(Items2);
            copy.Bookmarks = new List<ScheduleBookmarks.Bookmark>(Bookmarks);
            copy.OverlayWindow = null;
            copy.viewerWindow = null;
            copy.Target = null;
            copy.VisibilityEntries = null;
            return copy;
        }

        /// <summary>
        /// The box's picture for a preview clip, or null when the box has none on disk.
        /// </summary>
        public Image CreatePreview(App.Tree.ItemKind.ClipDirection kind)
        {
            if (ImageFile == null) return null;
            return OverlayEntry.LoadImage(Folder + ImageFile);
        }

        // Strip (thumbnails of the running items): dragged or swiped along its axis.

        private void OnStripManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            e.ManipulationContainer = firstBorder;
            e.Mode = IsPinned ? ManipulationModes.TranslateX : ManipulationModes.TranslateY;
            e.Handled = true;
        }

        private void OnStripManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            e.TranslationBehavior.DesiredDeceleration = 10.0 * 96.0 / (1000.0 * 1000.0);
            e.Handled = true;
        }

        private void OnStripManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            ScrollBy(firstScroll, IsPinned, IsPinned ? e.DeltaManipulation.Translation.X : e.DeltaManipulation.Translation.Y);
            e.Handled = true;
        }

        private void OnStripMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BeginDrag(firstScroll, IsPinned, e.GetPosition(firstBorder));
        }

        private void OnStripMouseMove(object sender, MouseEventArgs e)
        {
            DragTo(firstScroll, IsPinned, e.GetPosition(firstBorder));
        }

        private void OnStripMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isDragging = false;
        }

        // Grid of the other items: dragged or swiped along its layout axis.

        private void OnManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            e.ManipulationContainer = secondBorder;
            e.Mode = layoutMode == PhotoSlide.PanelState.Horizontal ? ManipulationModes.TranslateX : ManipulationModes.TranslateY;
            e.Handled = true;
        }

        private void OnManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            e.TranslationBehavior.DesiredDeceleration = 10.0 * 96.0 / (1000.0 * 1000.0);
            e.Handled = true;
        }

        private void OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            bool horizontal = layoutMode == PhotoSlide.PanelState.Horizontal;
            ScrollBy(scrollViewer, horizontal, horizontal ? e.DeltaManipulation.Translation.X : e.DeltaManipulation.Translation.Y);
            e.Handled = true;
        }

        private void OnCanvasMouseDown(object sender, MouseButtonEventArgs e)
        {
            BeginDrag(scrollViewer, layoutMode == PhotoSlide.PanelState.Horizontal, e.GetPosition(secondBorder));
        }

        private void OnCanvasMouseMove(object sender, MouseEventArgs e)
        {
            DragTo(scrollViewer, layoutMode == PhotoSlide.PanelState.Horizontal, e.GetPosition(secondBorder));
        }

        private void OnCanvasMouseUp(object sender, MouseButtonEventArgs e)
        {
            isDragging = false;
        }

        private void BeginDrag(ScrollViewer viewer, bool horizontal, Point position)
        {
            dragStart = position;
            dragOffset = horizontal ? viewer.HorizontalOffset : viewer.VerticalOffset;
            isDragging = true;
            hasMoved = false;
        }

        private void DragTo(ScrollViewer viewer, bool horizontal, Point position)
        {
            if (!isDragging) return;
            double delta = horizontal ? position.X - dragStart.X : position.Y - dragStart.Y;
            if (delta != 0) hasMoved = true;
            if (horizontal) viewer.ScrollToHorizontalOffset(dragOffset - delta);
            else viewer.ScrollToVerticalOffset(dragOffset - delta);
        }

        /// <summary>
        /// Moving the content by delta scrolls the other way, as when dragging a page.
        /// </summary>
        private void ScrollBy(ScrollViewer viewer, bool horizontal, double delta)
        {
            if (horizontal) viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset - delta);
            else viewer.ScrollToVerticalOffset(viewer.VerticalOffset - delta);
        }

        // Taps on the thumbnails, the grid items and the "more" hint. A mouse release that ends a
        // drag is not a tap. The strip and the grid do not capture the mouse while dragging, so
        // the release still reaches the image under the pointer before its canvas.

        private void OnMediaTouchUp(object sender, TouchEventArgs e)
        {
            PlayFrame((App.Animation.AnimatedFrame)((Image)sender).Tag);
        }

        private void OnMediaMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (hasMoved) return;
            PlayFrame((App.Animation.AnimatedFrame)((Image)sender).Tag);
        }

        private void OnItemTouchUp(object sender, TouchEventArgs e)
        {
            PlayFrame((App.Animation.AnimatedFrame)((Image)sender).Tag);
        }

        private void OnItemMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (hasMoved) return;
            PlayFrame((App.Animation.AnimatedFrame)((Image)sender).Tag);
        }

        private void OnHintTouchUp(object sender, TouchEventArgs e)
        {
            OpenViewer();
        }

        private void OnHintMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (hasMoved) return;
            OpenViewer();
        }

        /// <summary>
        /// Restarts the tapped item's layout animation from its beginning.
        /// </summary>
        private void PlayFrame(App.Animation.AnimatedFrame frame)
        {
            if (frame.CurrentLayout != null)
            {
                frame.CurrentLayout.Reset();
                frame.CurrentLayout.Start();
            }
        }

        /// <summary>
        /// The toolbar buttons page the viewer: first/top, previous/up, next/down, last/bottom.
        /// </summary>
        private void OnNavButtonMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender == firstNavButton) viewerWindow.ShowPage(0);
            if (sender == secondNavButton) viewerWindow.ShowPage(viewerWindow.PageIndex - 1);
            if (sender == thirdNavButton) viewerWindow.ShowPage(viewerWindow.PageIndex + 1);
            if (sender == fourthNavButton) viewerWindow.ShowPage(viewerWindow.Pages.Count - 1);
        }

        /// <summary>
        /// The page picked in the viewer becomes the box's only active page.
        /// </summary>
        private void OnViewerEvent(object sender, ViewerWindow.ViewerEventArgs e)
        {
            foreach (LayoutItem item in Items)
            {
                item.IsActive = item == e.Page;
            }
        }
    }

    /// <summary>
    /// Where the viewer's page list comes from: the timer that polls it for changes and the
    /// bounds of its pages.
    /// </summary>
    internal class PageSource
    {
        public System.Windows.Threading.DispatcherTimer Poller;
        public Rect PageBounds;
    }
}
