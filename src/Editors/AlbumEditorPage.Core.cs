using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using AnimationTimelines;
using App.Tree;
using BoardLayout;
using Diagramming;
using Rendering.Layout;
using Albums;
using ArrowButton = Controls.ArrowButton;

namespace Editors
{
    /// <summary>
    /// The photo album page: a header strip with the page's buttons and the album options, and
    /// under it the drop zone, which shows the current album (dropZone.Tag holds its image) either
    /// one item at a time or as a grid. Items dropped on the zone or on the header's drop icon go
    /// into the album; a single element dropped on turns into an album. The page also routes
    /// drags: album images and registered paths can be dragged out, and GetDroppedItems reads
    /// what a drop carries.
    /// </summary>
    partial class AlbumEditorPage
    {
        /// <summary>
        /// The data format of an item dragged out of the page.
        /// </summary>
        private static readonly string DragFormat = typeof(AlbumEditorPage).FullName;

        private Canvas TuLJb15CWN;
        private TextBlock aie;
        private StackPanel dHMJpcm47y;
        private Image Ur5JkYv5xR;
        private ArrowButton aio;
        private ArrowButton kBjd5OTONM;
        private Canvas aim;
        private ArrowButton autoModeButton;
        private ArrowButton cropModeButton;
        private ArrowButton fillModeButton;
        private ArrowButton fitModeButton;
        private ArrowButton copyButton;
        private ArrowButton pasteButton;
        private ArrowButton KwNdshglA2;
        private ArrowButton LDwdiBcgDE;
        private PointCollection VWxJncdddA;
        private PointCollection OnvJgOSbQV;
        private Brush L3hdOniEnf;
        private Brush aDjdfNB0Yy;
        private Brush rHrdQNmFlj;
        private List<ClipControl> EigdBsMJIR;
        private Grid eS6dHJAR5b;

        /// <summary>
        /// True in single view (one item at a time), false in grid view.
        /// </summary>
        private bool isHovering;
        private bool isDragBlocked;
        private bool blockedBeforeSuspend;
        private bool hasChanges;

        // The view switch buttons that OnViewSwitchClick swaps; no part of the page builds them.
        private UIElement P9ndbuCSEX;
        private UIElement singlePanel;

        private Border dropZone;
        private Canvas dropCanvas;
        private StackPanel contentPanel;
        private List<ChannelItem> channelItems;

        /// <summary>
        /// The columns and rows of the last grid layout.
        /// </summary>
        private Point gridSize;

        private Point dragStart;

        /// <summary>
        /// The board window while it is open over the editor; null otherwise.
        /// </summary>
        public App.Board.BoardWindow ItemSelector;

        public AlbumEditorPage(Size size) : base(size)
        {
            channelItems = new List<ChannelItem>();
            L3hdOniEnf = new SolidColorBrush(ItemKind.PrimaryColor);
            aDjdfNB0Yy = new SolidColorBrush(ItemKind.ForegroundColor);
            rHrdQNmFlj = new SolidColorBrush(ItemKind.BorderColor);
            // The row toggle's arrow points right while the range rows are hidden and down while
            // they show.
            VWxJncdddA = new PointCollection(new Point[] { new Point(0, 0), new Point(5, 4), new Point(0, 8) });
            OnvJgOSbQV = new PointCollection(new Point[] { new Point(0, 0), new Point(8, 0), new Point(4, 5) });
            contentPanel = new StackPanel();
            contentPanel.Orientation = Orientation.Vertical;
            contentPanel.Width = size.Width;
            dHMJpcm47y = contentPanel;
            TuLJb15CWN = new Canvas();
            TuLJb15CWN.Width = size.Width;
            // The options grid reaches down to 91 in the strip.
            TuLJb15CWN.Height = 95;
            contentPanel.Children.Add(TuLJb15CWN);
            dropZone = new Border();
            dropZone.Width = size.Width;
            dropZone.Height = Math.Max(0, size.Height - TuLJb15CWN.Height);
            dropZone.Background = Brushes.Transparent;
            dropZone.AllowDrop = true;
            dropZone.Drop += OnDrop;
            dropCanvas = new Canvas();
            dropCanvas.Width = dropZone.Width;
            dropCanvas.Height = dropZone.Height;
            dropCanvas.Children.Add(dropZone);
            contentPanel.Children.Add(dropCanvas);
            Children.Add(contentPanel);
            BuildHeader();
            foreach (ClipControl clip in EigdBsMJIR)
            {
                clip.Attach(this);
            }
            // Every edit of the album marks the page changed.
            autoModeButton.MouseLeftButtonUp += OnAlbumEdited;
            cropModeButton.MouseLeftButtonUp += OnAlbumEdited;
            fillModeButton.MouseLeftButtonUp += OnAlbumEdited;
            fitModeButton.MouseLeftButtonUp += OnAlbumEdited;
            KwNdshglA2.MouseLeftButtonUp += OnAlbumEdited;
            LDwdiBcgDE.MouseLeftButtonUp += OnAlbumEdited;
            dropZone.Drop += OnAlbumDropped;
        }

        private void OnAlbumEdited(object sender, MouseButtonEventArgs e)
        {
            if (dropZone.Tag != null) hasChanges = true;
        }

        private void OnAlbumDropped(object sender, DragEventArgs e)
        {
            if (!isDragBlocked && dropZone.Tag != null) hasChanges = true;
        }

        #region Page state for the editor

        /// <summary>
        /// True when an album was edited on the page since the last SaveChanges.
        /// </summary>
        public bool HasChanges()
        {
            return hasChanges;
        }

        /// <summary>
        /// Keeps the edits: the album shown is drawn again from its items and the page counts as
        /// unchanged.
        /// </summary>
        public void SaveChanges()
        {
            aix(null);
            hasChanges = false;
        }

        /// <summary>
        /// Drops are refused while suspended (the board window is open), whatever the lock
        /// says; Resume gives the lock its state back.
        /// </summary>
        public void Suspend()
        {
            blockedBeforeSuspend = isDragBlocked;
            isDragBlocked = true;
        }

        public void Resume()
        {
            isDragBlocked = blockedBeforeSuspend;
            PF3N7Bn38();
        }

        /// <summary>
        /// The values the header's range clips show: the columns (Horizontal) and rows
        /// (Vertical) of the last grid layout; null for anything else.
        /// </summary>
        public object GetBindingResult(ItemKind.ClipDirection binding)
        {
            if (binding == ItemKind.ClipDirection.Horizontal) return gridSize.X;
            if (binding == ItemKind.ClipDirection.Vertical) return gridSize.Y;
            return null;
        }

        /// <summary>
        /// Lets a new path be dragged onto the page or a canvas: a move with Ctrl held drags its
        /// shape's Tag, the path (a plain move is left to the editor, which moves the path).
        /// </summary>
        public void AddPath(PathEditor.PathNode node)
        {
            node.Shape.MouseLeftButtonDown += NmL3Un0i6g;
            node.Shape.MouseMove += OnPathMouseMove;
        }

        private void OnPathMouseMove(object sender, MouseEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) Ava383TD47(sender, e);
        }

        #endregion

        #region Statics used by the editor

        /// <summary>
        /// The items a drop carries: an item dragged out of the page, a diagram node, and a new
        /// bitmap item for each image file, its image copied to a temp file and its bounds placed
        /// at point. Files that are not images are left out.
        /// </summary>
        public static List<object> GetDroppedItems(DragEventArgs e, Point point)
        {
            List<object> items = new List<object>();
            if (e.Data.GetDataPresent(DragFormat))
            {
                items.Add(e.Data.GetData(DragFormat));
            }
            if (e.Data.GetDataPresent(typeof(DiagramNode)))
            {
                items.Add(e.Data.GetData(typeof(DiagramNode)));
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    BitmapImage image;
                    try
                    {
                        image = new BitmapImage(new Uri(file));
                    }
                    catch (NotSupportedException)
                    {
                        continue;
                    }
                    Bitmaps.BitmapItem item = new Bitmaps.BitmapItem();
                    item.SourcePath = file;
                    item.FilePath = CreateTempFileName(System.IO.Path.GetExtension(file));
                    item.ImageData = SaveImage(image, item.FilePath);
                    item.Bounds = new Rect(point, new Size(image.PixelWidth, image.PixelHeight));
                    item.BuildVisual();
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// The item a diagram node moves, or null for a detached node.
        /// </summary>
        public static object ResolveNode(DiagramNode node)
        {
            if (node.IsDetached) return null;
            return node.Payload;
        }

        /// <summary>
        /// A new file name with the extension in the work folder.
        /// </summary>
        public static string CreateTempFileName(string extension)
        {
            return System.IO.Path.Combine(LayoutHelper.GetWorkFolder(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// Writes the image to the path, in the format its extension names (PNG when it names
        /// none of JPEG, BMP, GIF and TIFF), and returns the image.
        /// </summary>
        public static BitmapSource SaveImage(BitmapSource image, string path)
        {
            BitmapEncoder encoder;
            string extension = System.IO.Path.GetExtension(path).ToLowerInvariant();
            if (extension == ".jpg" || extension == ".jpeg") encoder = new JpegBitmapEncoder();
            else if (extension == ".bmp") encoder = new BmpBitmapEncoder();
            else if (extension == ".gif") encoder = new GifBitmapEncoder();
            else if (extension == ".tif" || extension == ".tiff") encoder = new TiffBitmapEncoder();
            else encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                encoder.Save(stream);
            }
            return image;
        }

        /// <summary>
        /// Renders a drawing into a bitmap reaching to the right and bottom of its content.
        /// </summary>
        public static RenderTargetBitmap RenderVisual(DrawingVisual visual)
        {
            Rect bounds = visual.ContentBounds;
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(bounds.Right), (int)Math.Ceiling(bounds.Bottom), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }

        /// <summary>
        /// Takes a drag overlay off the panel it is shown on.
        /// </summary>
        public static void ajo(UIElement overlay)
        {
            Panel parent = VisualTreeHelper.GetParent(overlay) as Panel;
            if (parent != null) parent.Children.Remove(overlay);
        }

        #endregion

        #region Album view

        /// <summary>
        /// Shows the element (an album's image) as the current one, or, for null, the current
        /// one again: its layout mode, the lock, the title and the grid.
        /// </summary>
        private void aix(UIElement element)
        {
            if (element != null) dropZone.Tag = element;
            object ob = dropZone.Tag == null ? null : LayoutHelper.GetTag((UIElement)dropZone.Tag);
            aim.Visibility = ob != null && ob.GetType() == typeof(PhotoAlbum) ? Visibility.Visible : Visibility.Hidden;
            if (ob != null && ob.GetType() == typeof(PhotoAlbum))
            {
                PhotoAlbum album = (PhotoAlbum)ob;
                ApplyLayoutMode(album.Mode);
                if (album.Name != null) aie.Text = album.Name;
            }
            PF3N7Bn38();
            RefreshLayout(0);
            foreach (ClipControl clip in EigdBsMJIR)
            {
                clip.Refresh();
            }
        }

        /// <summary>
        /// Shows the lock button that matches isDragBlocked: the locked one while drops are
        /// blocked, the unlocked one otherwise.
        /// </summary>
        private void PF3N7Bn38()
        {
            aio.Visibility = isDragBlocked ? Visibility.Hidden : Visibility.Visible;
            kBjd5OTONM.Visibility = isDragBlocked ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// The channel kept for the album, or null.
        /// </summary>
        private ChannelItem jbl3vxRPqB(PhotoAlbum album)
        {
            foreach (ChannelItem channel in channelItems)
            {
                if (channel.Host == album) return channel;
            }
            return null;
        }

        /// <summary>
        /// Shows the item in the property panel.
        /// </summary>
        private void mpV2I4G8K(object item)
        {
            if (ItemKind.Source != null) ItemKind.Source.SelectItem(item);
        }

        /// <summary>
        /// The column and row of the grid cell holding the point.
        /// </summary>
        private Point ZPL3VFcqK7(Grid grid, Point p)
        {
            int column = 0;
            double x = 0;
            while (column < grid.ColumnDefinitions.Count - 1 && p.X >= x + grid.ColumnDefinitions[column].ActualWidth)
            {
                x += grid.ColumnDefinitions[column].ActualWidth;
                column++;
            }
            int row = 0;
            double y = 0;
            while (row < grid.RowDefinitions.Count - 1 && p.Y >= y + grid.RowDefinitions[row].ActualHeight)
            {
                y += grid.RowDefinitions[row].ActualHeight;
                row++;
            }
            return new Point(column, row);
        }

        /// <summary>
        /// Lets a click on an element of the layout make it the current one.
        /// </summary>
        private void IwB3AfYXAv(List<UIElement> list)
        {
            foreach (UIElement element in list)
            {
                element.MouseLeftButtonUp += OnElementClick;
            }
        }

        private void OnElementClick(object sender, MouseButtonEventArgs e)
        {
            UIElement ov = (UIElement)dropZone.Tag;
            object shape = LayoutHelper.GetTag(ov);
            if (shape == null || shape.GetType() != typeof(PhotoAlbum)) return;
            ChannelItem channel = jbl3vxRPqB((PhotoAlbum)shape);
            int index = channel.Elements.IndexOf((UIElement)sender);
            if (index < 0) return;
            channel.Index = index;
            mpV2I4G8K(((FrameworkElement)sender).Tag);
            RefreshLayout(0);
        }

        /// <summary>
        /// The columns and rows of the grid for the elements: the smallest square that holds them,
        /// less the rows left empty. Five elements give 3 columns and 2 rows.
        /// </summary>
        private Point KiX3uEWSsG(List<UIElement> list)
        {
            int columns = (int)Math.Ceiling(Math.Sqrt(list.Count));
            int rows = (list.Count + columns - 1) / columns;
            gridSize = new Point(columns, rows);
            return gridSize;
        }

        #endregion

        #region Dragging out of the page

        private void NmL3Un0i6g(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(this);
        }

        /// <summary>
        /// A press on an album image makes it the current one.
        /// </summary>
        private void Tts31A23Ql(object sender, MouseButtonEventArgs e)
        {
            aix((UIElement)sender);
            mpV2I4G8K(((FrameworkElement)sender).Tag);
        }

        /// <summary>
        /// Moving far enough with the button down drags the element's item (its Tag) out.
        /// </summary>
        private void Ava383TD47(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;
            Vector moved = e.GetPosition(this) - dragStart;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            FrameworkElement source = (FrameworkElement)sender;
            DragDrop.DoDragDrop(source, new DataObject(DragFormat, source.Tag), DragDropEffects.Copy);
        }

        #endregion

        #region Header handlers

        /// <summary>
        /// The main icon folds the drop zone away and back.
        /// </summary>
        private void OnMainIconClick(object sender, MouseButtonEventArgs e)
        {
            dropCanvas.Visibility = dropCanvas.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The recording icon draws the current album again.
        /// </summary>
        private void OnRecordingIconClick(object sender, MouseButtonEventArgs e)
        {
            aix(null);
        }

        /// <summary>
        /// The header arrows page through the current album's items.
        /// </summary>
        private void OnPreviousClick(object sender, MouseButtonEventArgs e)
        {
            RefreshLayout(-1);
        }

        private void OnNextClick(object sender, MouseButtonEventArgs e)
        {
            RefreshLayout(1);
        }

        /// <summary>
        /// The corner button closes the page.
        /// </summary>
        private void OnCornerButtonClick(object sender, MouseButtonEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The side button shows or hides the album options.
        /// </summary>
        private void OnSideButtonClick(object sender, MouseButtonEventArgs e)
        {
            aim.Visibility = aim.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }

        /// <summary>
        /// The row toggle shows or hides the range rows; its arrow turns with them.
        /// </summary>
        private void OnRowToggleClick(object sender, MouseButtonEventArgs e)
        {
            Polygon arrow = (Polygon)sender;
            PointCollection shown = arrow.Points;
            arrow.Points = (PointCollection)arrow.Tag;
            arrow.Tag = shown;
            eS6dHJAR5b.Visibility = eS6dHJAR5b.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }

        /// <summary>
        /// The drop icon lights up while something is dragged over it, unless drops are blocked,
        /// and takes drops the way the drop zone does.
        /// </summary>
        private void OnDropTargetDragEnter(object sender, DragEventArgs e)
        {
            if (!isDragBlocked) Ur5JkYv5xR.Opacity = 0.5;
        }

        private void OnDropTargetDragLeave(object sender, DragEventArgs e)
        {
            Ur5JkYv5xR.Opacity = 1;
        }

        private void OnDropTargetDragOver(object sender, DragEventArgs e)
        {
            e.Effects = isDragBlocked ? DragDropEffects.None : DragDropEffects.Copy;
            e.Handled = true;
        }

        private void OnDropTargetDrop(object sender, DragEventArgs e)
        {
            Ur5JkYv5xR.Opacity = 1;
            OnAlbumDropped(sender, e);
            OnDrop(sender, e);
        }

        #endregion
    }
}
