#undef TRACE
#undef DEBUG

namespace Rendering.Layout
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using App.Tree;
    using Bootstrap;
    using Bitmaps;
    using ShapeEntries;
    using TextEntries;
    using Albums;

    /// <summary>
    ///     Defines a drawing place holder (rectangle) that stands for an item of a drawing.
    /// </summary>
    internal partial class ChannelItem
    {
        /// <summary>
        /// The Grid of the place holder.
        /// </summary>
        public Grid RootGrid;

        /// <summary>
        /// The "border" for the Grid (when the Place Holder needs to be delimited).
        /// </summary>
        public Border FrameBorder;

        /// <summary>
        /// The element index.
        /// </summary>
        public int Index;

        /// <summary>
        ///     The object for which the place holder stands, either a BitmapItem, a
        ///     FourthGroupEntry or a FifthGroupEntry.
        /// </summary>
        public object SourceItem;

        /// <summary>
        /// The element that represents the place holder.
        /// </summary>
        public UIElement ContentElement;

        /// <summary>
        /// The owner drawing.
        /// </summary>
        public PhotoAlbum Host;

        /// <summary>
        /// The collection of elements to draw in the grid.
        /// </summary>
        public List<UIElement> Elements;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelItem"/> class.
        /// </summary>
        /// <param name="sourceItem">The object for which the place holder stands.</param>
        /// <param name="host">The drawing.</param>
        public ChannelItem(object sourceItem, PhotoAlbum host)
        {
            AppBootstrapper.Initialize();
            this.SourceItem = sourceItem;
            this.Host = host;

            // InitializeVisuals runs first so that Elements and RootGrid exist before
            // CreateElements and ResetBounds use them.
            this.InitializeVisuals();
            this.ResetBounds();
        }

        /// <summary>
        /// Creates the visual elements of the place holder.
        /// </summary>
        private void InitializeVisuals()
        {
            this.Index = 0;
            this.Elements = new List<UIElement>();
            this.RootGrid = new Grid();
            this.FrameBorder = new Border();
            this.FrameBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            this.FrameBorder.BorderBrush = new SolidColorBrush(ItemKind.BorderColor);
        }

        /// <summary>
        /// Resets the element's size and position according to the associated object.
        /// </summary>
        private void ResetBounds()
        {
            // Get the rectangle that needs to be shown as a place holder.
            var bounds = new Rect();

            // These checks match exact types only, so a subclass matches none of them. In that
            // case bounds stays the zero Rect and the grid is placed at 0,0 with zero size. A
            // null SourceItem throws here.
            if (this.SourceItem.GetType() == typeof(BitmapItem))
            {
                var bitmap = (BitmapItem)this.SourceItem;
                bounds = bitmap.GetBounds();
            }

            if (this.SourceItem.GetType() == typeof(FourthGroupEntry))
            {
                var groupEntry = (FourthGroupEntry)this.SourceItem;
                bounds = groupEntry.GetBounds();
            }

            if (this.SourceItem.GetType() == typeof(FifthGroupEntry))
            {
                var fifthEntry = (FifthGroupEntry)this.SourceItem;
                bounds = fifthEntry.GetBounds();
            }

            // This places and sizes RootGrid, so that the place holder matches the
            // source item's bounds.
            Canvas.SetLeft(this.RootGrid, bounds.X);
            Canvas.SetTop(this.RootGrid, bounds.Y);
            this.RootGrid.Width = bounds.Width;
            this.RootGrid.Height = bounds.Height;
        }

        /// <summary>
        ///     Populate the grid with elements matching the associated object.
        /// </summary>
        public void CreateElements()
        {
            // The list is cleared first, so repeated calls rebuild it instead of adding
            // duplicates.
            this.Elements.Clear();

            // Elements follow the order of Host.Items. An item of any other exact type gets no
            // element.
            foreach (var item in this.Host.Items)
            {
                if (item.GetType() == typeof(BitmapItem))
                {
                    var bitmap = (BitmapItem)item;
                    // An item that is neither displayed nor printed gets no element; either flag
                    // alone keeps it.
                    if (!bitmap.IsDisplayed && !bitmap.IsPrinted) { continue; }
                    var image = new Image();
                    image.Stretch = Stretch.Uniform;
                    image.Source = bitmap.Bitmap;
                    // Tag keeps the source item so that each element can be traced back to it.
                    image.Tag = item;
                    Elements.Add(image);
                }

                if (item.GetType() == typeof(FourthGroupEntry))
                {
                    var groupEntry = (FourthGroupEntry)item;
                    if (!groupEntry.IsDisplayed && !groupEntry.IsPrinted) { continue; }
                    var path = new System.Windows.Shapes.Path();
                    // With no geometry the path is still added, with empty data.
                    if (groupEntry.Geometry != null)
                    {
                        // The path gets its own copies of the geometry and brushes, so changes to
                        // them do not reach the source entry.
                        path.Data = groupEntry.Geometry.Clone();

                        if (groupEntry.Fill != null)
                        {
                            path.Fill = groupEntry.Fill.Clone();
                        }

                        if (groupEntry.Pen != null)
                        {
                            path.Stroke = groupEntry.Pen.Brush.Clone();
                            path.StrokeThickness = groupEntry.Pen.Thickness;
                        }

                        path.Stretch = Stretch.None;
                        path.HorizontalAlignment = HorizontalAlignment.Center;
                        path.VerticalAlignment = VerticalAlignment.Center;
                    }

                    path.Stretch = Stretch.Uniform;
                    path.Tag = item;
                    Elements.Add(path);
                }

                if (item.GetType() == typeof(FifthGroupEntry))
                {
                    var fifthEntry = (FifthGroupEntry)item;
                    if (!fifthEntry.IsDisplayed && !fifthEntry.IsPrinted) { continue; }
                    var image = fifthEntry.CreateImage();
                    image.Stretch = Stretch.Uniform;
                    image.Tag = item;
                    Elements.Add(image);
                }
            }
        }
    }
}
