using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace AnimationTimelines
{
    internal partial class LayoutHelper
    {
        /// <summary>
        /// Same as PlaceAt; the callers use this name.
        /// </summary>
        public static void AddAt(Canvas canvas, UIElement element, Point position) { PlaceAt(canvas, element, position); }

        public static void AddChild(Canvas canvas, UIElement element, Point position) { PlaceAt(canvas, element, position); }

        public static void Place(Canvas canvas, UIElement element, Point position) { PlaceAt(canvas, element, position); }

        public static void PlaceOnCanvas(Canvas canvas, UIElement element, Point position) { PlaceAt(canvas, element, position); }

        /// <summary>
        /// Adds the element to the grid in the given column and row (column first).
        /// </summary>
        public static void PlaceInCell(Grid grid, UIElement element, int column, int row)
        {
            Grid.SetColumn(element, column);
            Grid.SetRow(element, row);
            grid.Children.Add(element);
        }

        public static void PlaceInGrid(Grid grid, UIElement element, int column, int row) { PlaceInCell(grid, element, column, row); }

        public static void Place(Grid grid, UIElement element, int column, int row) { PlaceInCell(grid, element, column, row); }

        public static void AddToCell(Grid grid, UIElement element, int column, int row) { PlaceInCell(grid, element, column, row); }

        public static void iiohdtjQl(Grid grid, UIElement element, int column, int row) { PlaceInCell(grid, element, column, row); }

        /// <summary>
        /// A column of fixed pixel width.
        /// </summary>
        public static ColumnDefinition CreateColumn(double width)
        {
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(width);
            return column;
        }

        /// <summary>
        /// A row of fixed pixel height.
        /// </summary>
        public static RowDefinition CreateRow(double height)
        {
            RowDefinition row = new RowDefinition();
            row.Height = new GridLength(height);
            return row;
        }

        /// <summary>
        /// Adds the given number of columns and rows to the grid. Column i takes widths[i] pixels
        /// when widths is given and has that entry, and is star-sized otherwise.
        /// </summary>
        public static void SplitGrid(Grid grid, int columns, int rows, int[] widths)
        {
            for (int i = 0; i < columns; i++)
            {
                if (widths != null && i < widths.Length) grid.ColumnDefinitions.Add(CreateColumn(widths[i]));
                else grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            for (int i = 0; i < rows; i++) grid.RowDefinitions.Add(new RowDefinition());
        }

        public static void SetColumnLayout(Grid grid, int columns, int rows, int[] widths) { SplitGrid(grid, columns, rows, widths); }

        /// <summary>
        /// The editable transform of an item: scale, skew, rotate and translate, in that order.
        /// FindTransform and the animatable transform properties rely on these four children.
        /// </summary>
        public static TransformGroup CreateTransformGroup()
        {
            TransformGroup group = new TransformGroup();
            group.Children.Add(new ScaleTransform());
            group.Children.Add(new SkewTransform());
            group.Children.Add(new RotateTransform());
            group.Children.Add(new TranslateTransform());
            return group;
        }

        public static TransformGroup CreateCenterTransform() { return CreateTransformGroup(); }

        /// <summary>
        /// The first child of the group whose runtime type is exactly the given type, or null.
        /// </summary>
        public static Transform FindTransform(TransformGroup group, Type type)
        {
            foreach (Transform transform in group.Children)
            {
                if (transform.GetType() == type) return transform;
            }
            return null;
        }

        /// <summary>
        /// Appends the snapshots of every timeline, with the item as both the source and the
        /// animated element.
        /// </summary>
        public static void CollectTimelineEntries(List<Timeline> timelines, object item, List<ElementSnapshots.ElementSnapshot> list)
        {
            if (timelines == null) return;
            foreach (Timeline timeline in timelines) CollectAnimationFrames(timeline, item, item, list);
        }

        public static void CopyVisibilityEntries(List<Timeline> timelines, object item, List<ElementSnapshots.ElementSnapshot> list) { CollectTimelineEntries(timelines, item, list); }

        public static void FillVisibilityEntries(List<Timeline> timelines, object item, List<ElementSnapshots.ElementSnapshot> list) { CollectTimelineEntries(timelines, item, list); }

        /// <summary>
        /// True for the overlay items, which are moved through Canvas.Left and Canvas.Top rather
        /// than through a translate transform.
        /// </summary>
        public static bool IsCanvasPositioned(object item)
        {
            if (item == null) return false;
            return item.GetType() == typeof(MediaViewer.BoxItem) || item.GetType() == typeof(PhotoSlideshow.PhotoSlide) || item.GetType() == typeof(AnimatedLayout.EffectHostBase) || item.GetType() == typeof(FrameItems.FrameItem) || item.GetType() == typeof(LabelItems.LabelItem);
        }

        /// <summary>
        /// True when the item's own skip flags leave it out, as CountVisibleChildren counts it.
        /// </summary>
        public static bool jdp35VKLEC(object item)
        {
            return CountVisibleChildren(new List<object> { item }) < 1;
        }

        /// <summary>
        /// Compares the four channels only.
        /// </summary>
        public static bool ColorsEqual(Color first, Color second)
        {
            return first.A == second.A && first.R == second.R && first.G == second.G && first.B == second.B;
        }

        /// <summary>
        /// The board visual of an item, or null for a type that has none.
        /// </summary>
        public static UIElement tkBQrxSqy(object item)
        {
            if (item == null) return null;
            if (item.GetType() == typeof(Bitmaps.BitmapItem)) return ((Bitmaps.BitmapItem)item).Visual;
            if (item.GetType() == typeof(ShapeEntries.FourthGroupEntry)) return ((ShapeEntries.FourthGroupEntry)item).Visual;
            if (item.GetType() == typeof(TextEntries.FifthGroupEntry)) return ((TextEntries.FifthGroupEntry)item).Visual;
            if (item.GetType() == typeof(Albums.PhotoAlbum)) return ((Albums.PhotoAlbum)item).Visual;
            if (item.GetType() == typeof(AudioItems.AudioItem)) return ((AudioItems.AudioItem)item).Visual;
            return null;
        }

        /// <summary>
        /// Gives the object a registered name, unless it already has one, so that timelines can
        /// target it by name.
        /// </summary>
        public static void Register(object item)
        {
            if (NameRegistry.ChartItem.GetRegisteredName(item) == null) NameRegistry.ChartItem.bft.Add(new NameRegistry.ChartItem(item));
        }

        /// <summary>
        /// Forgets every registered name.
        /// </summary>
        public static void Reset()
        {
            NameRegistry.ChartItem.bft.Clear();
        }

        public static void ResetAll() { Reset(); }

        /// <summary>
        /// Removes the running animations of every annotation from its target, which returns each
        /// animated property to its base value.
        /// </summary>
        public static void StopAll(List<ElementAnnotations.Annotation> annotations)
        {
            if (annotations == null) return;
            foreach (ElementAnnotations.Annotation annotation in annotations)
            {
                IAnimatable target = annotation.Target as IAnimatable;
                if (target == null || annotation.Timelines == null) continue;
                foreach (Timeline timeline in annotation.Timelines)
                {
                    DependencyProperty property = GetTargetDependencyProperty(timeline);
                    if (property != null) target.BeginAnimation(property, null);
                }
            }
        }

        /// <summary>
        /// True when the key frame belongs to the timeline.
        /// </summary>
        public static bool KJ1OYHGwC(Timeline timeline, object keyFrame)
        {
            return FindTimelineForKeyFrame(new List<Timeline> { timeline }, keyFrame) != null;
        }

        /// <summary>
        /// True when any of the key frames belongs to the timeline, so a section already holding
        /// one of its frames cannot take another.
        /// </summary>
        public static bool LRoD6c7cX(Timeline timeline, IEnumerable keyFrames)
        {
            foreach (object keyFrame in keyFrames)
            {
                if (KJ1OYHGwC(timeline, keyFrame)) return true;
            }
            return false;
        }

        /// <summary>
        /// The timing a group hands to a child: a copy of the group's own clock, so the child can
        /// be shifted without moving the group. A group without a clock gives none.
        /// </summary>
        public static Playback.PlaybackClock BuildTiming(Playback.PlaybackClock timing, AudioItems.AudioItem item)
        {
            if (timing == null) return null;
            return timing.Clone();
        }

        /// <summary>
        /// The animation a label hands to a child group: a copy of the label's layout storyboard,
        /// so later edits to either leave the other unchanged. A label without a layout gives none.
        /// </summary>
        public static Storyboard BuildAnimation(Storyboard layout, LayoutItems.LayoutItem group)
        {
            if (layout == null) return null;
            return layout.Clone();
        }

        /// <summary>
        /// The sections in time order, earliest first, as a new list; sections at the same time
        /// keep their order. Moving a key frame or effect to the previous or next section walks
        /// this list.
        /// </summary>
        public static List<Formulas.FormulaSection> MIaikBmPl(List<Formulas.FormulaSection> sections)
        {
            return sections.OrderBy(section => section.tkBQrxSqy).ToList();
        }

        /// <summary>
        /// The bounds of the pages a viewer source lists.
        /// </summary>
        public static Rect GetPageBounds(MediaViewer.PageSource source)
        {
            return source.PageBounds;
        }

        /// <summary>
        /// Reads an integer written with int.ToString(), in the current culture.
        /// </summary>
        public static int ParseInt(string value)
        {
            return Convert.ToInt32(value);
        }

        public static int ParseInteger(string value) { return ParseInt(value); }

        /// <summary>
        /// Reads a flag written with bool.ToString().
        /// </summary>
        public static bool ParseFlag(string value)
        {
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Text attributes are written as they are, so they are read back unchanged.
        /// </summary>
        public static string ParseText(string value)
        {
            return value;
        }

        /// <summary>
        /// The encoding page lists are read with.
        /// </summary>
        public static System.Text.Encoding GetDefaultEncoding()
        {
            return System.Text.Encoding.Default;
        }

        /// <summary>
        /// The folder a slide loader unpacks into, the same as GetWorkFolder.
        /// </summary>
        public static string GetSettings() { return GetWorkFolder(); }

        private static readonly string[] VideoExtensions = { ".wmv", ".avi", ".mpg", ".mpeg", ".mp4", ".m4v", ".mov", ".asf", ".mkv", ".flv" };

        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        /// <summary>
        /// Matches the file name's ending against the video extensions. Callers pass the name in
        /// lower case.
        /// </summary>
        public static bool IsVideoFile(string file)
        {
            return HasExtension(file, VideoExtensions);
        }

        public static bool IsImageFile(string file)
        {
            return HasExtension(file, ImageExtensions);
        }

        private static bool HasExtension(string file, string[] extensions)
        {
            foreach (string extension in extensions)
            {
                if (file.EndsWith(extension, StringComparison.Ordinal)) return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the element to the canvas with its top-left corner at the point, taking it off
        /// the panel it is on first (a shape dragged from another canvas).
        /// </summary>
        public static void PlaceAt(Canvas canvas, UIElement element, Point position)
        {
            Panel parent = VisualTreeHelper.GetParent(element) as Panel;
            if (parent != null)
                parent.Children.Remove(element);
            Canvas.SetLeft(element, position.X);
            Canvas.SetTop(element, position.Y);
            canvas.Children.Add(element);
        }

        /// <summary>
        /// Reads a number written with double.ToString(), so in the current culture, as the
        /// writers do.
        /// </summary>
        public static double ParseNumber(string value)
        {
            return System.Convert.ToDouble(value);
        }

        /// <summary>
        /// Reads a rotation angle in degrees, written like any other number.
        /// </summary>
        public static double ParseAngle(string value)
        {
            return ParseNumber(value);
        }
    }
}
