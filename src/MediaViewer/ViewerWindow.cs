using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using LayoutItems;

namespace MediaViewer
{
    /// <summary>
    /// A borderless window over the box's bounds that lays a box's pages out as cells, like the
    /// box's grid (rows of columns cells when vertical, columns of cells otherwise), next to a
    /// navigation toolbar. The page shown is framed in the accent colour.
    /// </summary>
    internal class ViewerWindow : Window
    {
        public delegate void ViewerEventHandler(object sender, ViewerEventArgs e);

        /// <summary>
        /// The page picked in the viewer.
        /// </summary>
        public class ViewerEventArgs : EventArgs
        {
            public LayoutItem Page;

            public ViewerEventArgs(LayoutItem page)
            {
                Page = page;
            }
        }

        public event ViewerEventHandler ItemSelected;

        public Packaging.PackageManifest Manifest;
        public List<LayoutItem> Pages = new List<LayoutItem>();
        public int PageIndex;

        private readonly bool isVertical;
        private readonly Size cellSize;
        private readonly int columns;
        private readonly double padding;
        private readonly double scale;
        private readonly double frameWidth;
        private readonly Brush accentBrush;
        private readonly DockPanel root = new DockPanel();
        private readonly ScrollViewer scroller = new ScrollViewer();
        private readonly Canvas pageCanvas = new Canvas();
        private readonly List<Border> cells = new List<Border>();
        private DispatcherTimer poller;

        public ViewerWindow(Rect bounds, bool vertical, Size cellSize, int columns, double padding, double scale, double frameWidth, Color accent)
        {
            Left = bounds.X;
            Top = bounds.Y;
            Width = bounds.Width;
            Height = bounds.Height;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Topmost = true;
            isVertical = vertical;
            this.cellSize = cellSize;
            this.columns = columns;
            this.padding = padding;
            this.scale = scale;
            this.frameWidth = frameWidth;
            accentBrush = new SolidColorBrush(accent);
            scroller.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            scroller.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scroller.Content = pageCanvas;
            root.LastChildFill = true;
            root.Children.Add(scroller);
            Content = root;
        }

        /// <summary>
        /// The window title.
        /// </summary>
        public string Caption
        {
            get { return Title; }
            set { Title = value; }
        }

        /// <summary>
        /// Docks the toolbar on the left of a vertical viewer and at the top of a horizontal one.
        /// </summary>
        public void SetToolbar(Canvas toolbar)
        {
            DockPanel.SetDock(toolbar, isVertical ? Dock.Left : Dock.Top);
            root.Children.Insert(0, toolbar);
        }

        /// <summary>
        /// Shows the pages and, when the poller ticks, lays them out again so changes appear.
        /// The active page, if any, is the one shown.
        /// </summary>
        public void LoadItems(DispatcherTimer poller, List<LayoutItem> items, Rect pageBounds)
        {
            if (this.poller != null)
            {
                this.poller.Tick -= OnPollerTick;
            }
            this.poller = poller;
            if (poller != null)
            {
                poller.Tick += OnPollerTick;
            }
            Pages = items;
            Arrange();
            PageIndex = 0;
            for (int i = 0; i < Pages.Count; i++)
            {
                if (Pages[i].IsActive)
                {
                    PageIndex = i;
                    break;
                }
            }
            ShowPage(PageIndex);
        }

        /// <summary>
        /// Frames the page at index, scrolls it into view and reports it. An index outside the
        /// list is moved to its nearest end.
        /// </summary>
        public void ShowPage(int index)
        {
            if (Pages.Count == 0) return;
            if (index < 0) index = 0;
            if (index > Pages.Count - 1) index = Pages.Count - 1;
            PageIndex = index;
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].BorderBrush = i == index ? accentBrush : Brushes.Transparent;
            }
            cells[index].BringIntoView();
            if (ItemSelected != null)
            {
                ItemSelected(this, new ViewerEventArgs(Pages[index]));
            }
        }

        private void OnPollerTick(object sender, EventArgs e)
        {
            Arrange();
            ShowPage(PageIndex);
        }

        private void OnCellMouseUp(object sender, MouseButtonEventArgs e)
        {
            ShowPage(cells.IndexOf((Border)sender));
        }

        /// <summary>
        /// One cell per page, scaled by scale, padding apart. A column count below one is taken as
        /// one.
        /// </summary>
        private void Arrange()
        {
            pageCanvas.Children.Clear();
            cells.Clear();
            int perLine = columns < 1 ? 1 : columns;
            double width = cellSize.Width * scale;
            double height = cellSize.Height * scale;
            for (int i = 0; i < Pages.Count; i++)
            {
                int line = i / perLine;
                int place = i % perLine;
                Border cell = new Border();
                cell.Width = width;
                cell.Height = height;
                cell.BorderThickness = new Thickness(frameWidth);
                cell.BorderBrush = Brushes.Transparent;
                cell.Background = Brushes.White;
                cell.Tag = Pages[i];
                cell.MouseLeftButtonUp += OnCellMouseUp;
                double x = padding + (isVertical ? place : line) * (width + padding);
                double y = padding + (isVertical ? line : place) * (height + padding);
                Canvas.SetLeft(cell, x);
                Canvas.SetTop(cell, y);
                pageCanvas.Children.Add(cell);
                cells.Add(cell);
            }
            int lines = (Pages.Count + perLine - 1) / perLine;
            double along = padding + lines * ((isVertical ? height : width) + padding);
            double across = padding + perLine * ((isVertical ? width : height) + padding);
            pageCanvas.Width = isVertical ? across : along;
            pageCanvas.Height = isVertical ? along : across;
        }
    }
}
