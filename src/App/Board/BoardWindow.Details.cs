/*
 * Fills the window's details grid with a compact summary of the item described by an
 * ItemDescriptor. For most item types this is an icon or small preview plus a "width separator
 * height" size label. Audio items and FifthGroupEntry items get their text box moved into the grid
 * instead. Layout items get a media-style toolbar, built once and kept in the toolbarCanvas field.
 * The controls it uses come from GetControls, FindControl and CreateControl, and newly made
 * numeric controls are added to the items list so later calls find them again.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using AnimatedLayout;
using AnimationTimelines;
using App.Strings;
using AudioItems;
using LabelItems;
using Bitmaps;
using MediaViewer;
using LayoutItems;
using FrameItems;
using TaskScheduling;
using ShapeEntries;
using TextEntries;
using Albums;
using Items = App.Visuals;

namespace App.Board
{
    partial class BoardWindow : System.Windows.Window
    {
        /// <summary>
        /// Rebuilds the details grid from scratch for one selected item; earlier content, rows and
        /// columns are discarded on every call. Row 0 holds the icon or preview, row 1 (fixed at
        /// 20) holds the size label placed at column 0, row 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderDetails(ItemDescriptor descriptor)
        {
            // The clip controls are fetched before the grid is cleared; only the audio and
            // FifthGroupEntry branches read them.
            List<BoardLayout.ClipControl> controls = GetControls(descriptor.Item);
            Grid grid = ContentGrid;
            // Clearing children also detaches a cached toolbarCanvas from a previous call, so the
            // layout branch can place it again without a second-parent error.
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();

            // Row 0 takes a default star height and so gets whatever space the 20-unit size row
            // leaves. Children added without LayoutHelper.Place fall into row 0, column 0.
            grid.RowDefinitions.Add(new RowDefinition() { });
            RowDefinition sizeRow = new RowDefinition() { };
            sizeRow.Height = new GridLength(20); grid.RowDefinitions.Add(sizeRow);

            // Each branch compares the exact runtime type, so subclasses match no branch. Since an
            // object has one runtime type, at most one branch runs even though they are separate
            // ifs. An unmatched type leaves an empty two-row grid.
            if (descriptor.Item.GetType() == typeof(ImageItem))
            {
                ImageItem item = (ImageItem)descriptor.Item;
                // Image items show only the shared image icon, with no size label.
                Image image = App.Tree.ItemKind.CreateIcon(AttributeNames.ImageIcon);
                grid.Children.Add(image);
            }
            if (descriptor.Item.GetType() == typeof(BoxItem))
            {
                BoxItem item = (BoxItem)descriptor.Item;
                Image image = App.Tree.ItemKind.CreateIcon(AttributeNames.BoxIcon);
                grid.Children.Add(image);

                // The size label is shown only when the box's Mode equals
                // AttributeNames.FixedSize; in any other mode only the icon appears.
                if (item.Mode == AttributeNames.FixedSize)
                {
                    TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                    // The label joins width and height around a catalog string; a 300 by 200 box
                    // gives "300", that string, then "200".
                    label.Text = item.Size.Width.ToString() + TextCatalog.GetText(9024) + item.Size.Height.ToString(); // горизонталь  // вертикаль
                    LayoutHelper.Place(grid, label, 0, 1);
                }
            }

            // Slides, effect hosts, frames and labels follow the box pattern but always add the
            // label, each with its own catalog separator key.
            if (descriptor.Item.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                PhotoSlideshow.PhotoSlide item = (PhotoSlideshow.PhotoSlide)descriptor.Item;
                Image image = App.Tree.ItemKind.CreateIcon(AttributeNames.SlideIcon);
                grid.Children.Add(image);

                TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                label.Text = item.Size.Width.ToString() + TextCatalog.GetText(9030) + item.Size.Height.ToString(); // горизонталь  // вертикаль
                LayoutHelper.Place(grid, label, 0, 1);
            }

            if (descriptor.Item.GetType() == typeof(EffectHostBase))
            {
                EffectHostBase item = (EffectHostBase)descriptor.Item;
                // An effect host with no Effect gets no icon and no label, leaving the grid empty.
                if (item.Effect != null)
                {
                    Image image = App.Tree.ItemKind.CreateIcon(AttributeNames.EffectIcon);
                    grid.Children.Add(image);

                    TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                    label.Text = item.Size.Width.ToString() + TextCatalog.GetText(9036) + item.Size.Height.ToString(); // горизонталь  // вертикаль
                    LayoutHelper.Place(grid, label, 0, 1);
                }
            }

            if (descriptor.Item.GetType() == typeof(FrameItem))
            {
                FrameItem item = (FrameItem)descriptor.Item;
                Image image = App.Tree.ItemKind.CreateIcon(AttributeNames.FrameIcon);
                grid.Children.Add(image);

                TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                label.Text = item.Size.Width.ToString() + TextCatalog.GetText(9042) + item.Size.Height.ToString(); // горизонталь  // вертикаль
                LayoutHelper.Place(grid, label, 0, 1);
            }

            if (descriptor.Item.GetType() == typeof(AudioItem))
            {
                AudioItem item = (AudioItem)descriptor.Item;

                // Only controls whose address host is the text clip kind are moved; other controls
                // in the list are ignored.
                foreach (BoardLayout.ClipControl control in controls)
                {
                    if (control.Address.Host == App.Tree.ItemKind.ClipKind.Text)
                    {
                        TextBox box = (TextBox)control.GetElement(typeof(TextBox));
                        // A WPF element can have only one logical parent, so the text box is
                        // removed from its current Grid before being added here. A box whose
                        // parent is some other panel type is not removed by this check.
                        if (box.Parent != null && box.Parent.GetType() == typeof(Grid)) { ((Grid)box.Parent).Children.Remove(box); }

                        // AcceptsReturn lets Enter insert line breaks instead of going to a
                        // default button.
                        box.AcceptsReturn = true;
                        grid.Children.Add(box);
                        // Attach is called after the box is in this grid, passing this window.
                        control.Attach(this);
                    }
                }
            }

            if (descriptor.Item.GetType() == typeof(FifthGroupEntry))
            {
                foreach (BoardLayout.ClipControl control in controls)
                {
                    if (control.Address.Host == App.Tree.ItemKind.ClipKind.Text)
                    {
                        TextBox box = (TextBox)control.GetElement(typeof(TextBox));
                        if (box.Parent != null && box.Parent.GetType() == typeof(Grid)) { ((Grid)box.Parent).Children.Remove(box); }

                        box.AcceptsReturn = true;
                        grid.Children.Add(box);
                        control.Attach(this);

                        // The size row is enlarged to the detail canvas height. With several text
                        // controls the value is simply set again to the same height.
                        sizeRow.Height = new GridLength(detailCanvas.Height);
                    }
                }

                // The grid height is fixed to the detail canvas height even when no text control
                // matched.
                grid.Height = detailCanvas.Height;
            }



            if (descriptor.Item.GetType() == typeof(LabelItem))
            {
                LabelItem item = (LabelItem)descriptor.Item;
                Image image = App.Tree.ItemKind.CreateIcon(AttributeNames.LabelIcon);
                grid.Children.Add(image);

                TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                label.Text = item.Size.Width.ToString() + TextCatalog.GetText(9048) + item.Size.Height.ToString(); // горизонталь  // вертикаль
                LayoutHelper.Place(grid, label, 0, 1);
            }


            if (descriptor.Item.GetType() == typeof(LayoutItem))
            {
                LayoutItem item = (LayoutItem)descriptor.Item;

                // Two columns and two more rows are added, giving four rows in all; the toolbar
                // sits at column 0, row 0.
                grid.ColumnDefinitions.Add(new ColumnDefinition() { });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { });
                grid.RowDefinitions.Add(new RowDefinition() { });
                grid.RowDefinitions.Add(new RowDefinition() { });

                // The toolbar is built only the first time; later layout items reuse the cached
                // canvas, along with the handlers and controls already wired into it.
                if (toolbarCanvas != null)
                {
                    LayoutHelper.Place(grid, toolbarCanvas, 0, 0);
                }
                else
                {
                    // The 400 by 42 canvas holds every toolbar part at absolute positions given to
                    // PlaceAt.
                    Canvas toolbar = new Canvas { Width = 400, Height = 42 };
                    LayoutHelper.Place(grid, toolbar, 0, 0);
                    toolbarCanvas = toolbar;

                    
                    // Two accent stops and one base stop are created, all at offset 0.
                    GradientStopCollection stops = new GradientStopCollection();
                    stops.Add(new GradientStop(App.Tree.ItemKind.AccentColor, 0));
                    stops.Add(new GradientStop(App.Tree.ItemKind.AccentColor, 0));
                    stops.Add(new GradientStop(App.Tree.ItemKind.BaseColor, 0));
                    LinearGradientBrush brush = new LinearGradientBrush(stops);

                    // The gradient bar is kept in the gradientBar field, and OnGradientBarClick
                    // handles a left-button release on it.
                    gradientBar = new Rectangle { Fill = brush, RadiusX = 2, RadiusY = 2, Height = 6, Width = 190 };
                    App.Tree.ItemKind.PlaceAt(toolbar, gradientBar, new Point(8, 7));
                    gradientBar.MouseLeftButtonUp += OnGradientBarClick;


                    // The six arrow buttons share a 22 by 20 size and sit 24 units apart at y 20:
                    // x is 4, 28, 52, 76, 100 and 124, leaving a 2-unit gap between buttons.
                    Controls.ArrowButton firstButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.First, new Size(22, 20), new Size(8, 10), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor));
                    App.Tree.ItemKind.PlaceAt(toolbar, firstButton, new Point(4, 20));
                    // All toolbar buttons share the same enter and leave handlers, which get the
                    // specific button as the event sender.
                    firstButton.MouseEnter += OnToolButtonEnter;    firstButton.MouseLeave += OnToolButtonLeave;
                    Controls.ArrowButton previousButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Previous, new Size(22, 20), new Size(8, 10), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor));
                    App.Tree.ItemKind.PlaceAt(toolbar, previousButton, new Point(28, 20));
                    previousButton.MouseEnter += OnToolButtonEnter; previousButton.MouseLeave += OnToolButtonLeave;
                    Controls.ArrowButton playButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Play, new Size(22, 20), new Size(8, 10), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor));
                    App.Tree.ItemKind.PlaceAt(toolbar, playButton, new Point(52, 20));
                    playButton.MouseEnter += OnToolButtonEnter; playButton.MouseLeave += OnToolButtonLeave; playButton.MouseLeftButtonUp += OnPlayClick;
                    Controls.ArrowButton nextButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Next, new Size(22, 20), new Size(8, 10), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor));
                    App.Tree.ItemKind.PlaceAt(toolbar, nextButton, new Point(76, 20));
                    nextButton.MouseEnter += OnToolButtonEnter; nextButton.MouseLeave += OnToolButtonLeave;
                    Controls.ArrowButton lastButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Last, new Size(22, 20), new Size(8, 10), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor));
                    App.Tree.ItemKind.PlaceAt(toolbar, lastButton, new Point(100, 20));
                    lastButton.MouseEnter += OnToolButtonEnter; lastButton.MouseLeave += OnToolButtonLeave;

                    // Click handlers for first, previous, last and next are wired after all five
                    // buttons exist; only play had its click wired as it was created.
                    firstButton.MouseLeftButtonUp += OnFirstClick;
                    previousButton.MouseLeftButtonUp += OnPreviousClick;
                    lastButton.MouseLeftButtonUp += OnLastClick;
                    nextButton.MouseLeftButtonUp += OnNextClick;

                    Controls.ArrowButton repeatButton = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.Repeat, new Size(22, 20), new Size(8, 10), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor));
                    App.Tree.ItemKind.PlaceAt(toolbar, repeatButton, new Point(124, 20));
                    repeatButton.MouseEnter += OnToolButtonEnter; repeatButton.MouseLeave += OnToolButtonLeave;  
                    repeatButton.MouseLeftButtonUp += OnRepeatClick;


                    // One binding variable is reused for each numeric control that has to be
                    // created.
                    Items.ClipBinding binding = null;
                    
                    // An existing step control is reused if FindControl finds one. Otherwise a new
                    // one is created and added to items, so the next search finds it.
                    BoardLayout.ClipControl stepControl = FindControl(App.Tree.ItemKind.ClipDirection.Step);
                    if (stepControl == null)
                    {
                        binding = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Number, App.Tree.ItemKind.ClipDirection.Step, AttributeNames.Step, new Size(50, 20));
                        // SetRange gets 1 and 100000 as its first two arguments, unlike the
                        // horizontal and vertical controls below, which get 0 and 100000.
                        binding.SetRange(1, 100000, 1, false); stepControl = CreateControl(binding); items.Add(stepControl);
                    }
                    App.Tree.ItemKind.PlaceAt(toolbar, stepControl.GetView(), new Point(148, 18));



                    // With a 9 by 8 size, the seven points are (9,4), (2.7,0), (2.7,1.6), (0,1.6),
                    // (0,6.4), (2.7,6.4) and (2.7,8). This traces an arrow pointing right, with
                    // its tip at x 9 and its shaft 4.8 units tall.
                    Size arrowSize = new Size(9, 8);
                    Polygon arrow = new Polygon()
                    {
                        Points = new PointCollection
                        {
                            new Point(arrowSize.Width, arrowSize.Height * 0.5),
                            new Point(arrowSize.Width * 0.3,0),
                            new Point(arrowSize.Width * 0.3, arrowSize.Height * 0.2),
                            new Point(0, arrowSize.Height * 0.2),
                            new Point(0, arrowSize.Height * 0.8),
                            new Point(arrowSize.Width * 0.3, arrowSize.Height * 0.8),
                            new Point(arrowSize.Width * 0.3, arrowSize.Height)
                        },
                        Fill = new SolidColorBrush(App.Tree.ItemKind.BaseColor),
                        Stroke = new SolidColorBrush(App.Tree.ItemKind.AccentColor),

                        RenderTransform = new System.Windows.Media.RotateTransform() { Angle = -30 }
                    };
                    // The upper arrow is turned -30 degrees about its top-left corner so it tilts
                    // upward. It sits at (203,16), just right of the step control at x 148.
                    App.Tree.ItemKind.PlaceAt(toolbar, arrow, new Point(203, 16)); arrow.MouseEnter += OnArrowEnter;  arrow.MouseLeave += OnArrowLeave; arrow.MouseLeftButtonUp += OnUpperArrowClick;

                    // The second arrow reuses the same point list without rotation and sits 11
                    // units lower at (203,27). It gets OnLowerArrowClick instead of
                    // OnUpperArrowClick.
                    arrow = new Polygon()
                    {
                        Points = new PointCollection
                        {
                            new Point(arrowSize.Width, arrowSize.Height * 0.5),
                            new Point(arrowSize.Width * 0.3,0),
                            new Point(arrowSize.Width * 0.3, arrowSize.Height * 0.2),
                            new Point(0, arrowSize.Height * 0.2),
                            new Point(0, arrowSize.Height * 0.8),
                            new Point(arrowSize.Width * 0.3, arrowSize.Height * 0.8),
                            new Point(arrowSize.Width * 0.3, arrowSize.Height)
                        },
                        Fill = new SolidColorBrush(App.Tree.ItemKind.BaseColor),
                        Stroke = new SolidColorBrush(App.Tree.ItemKind.AccentColor),
                    };
                    App.Tree.ItemKind.PlaceAt(toolbar, arrow, new Point(203, 27)); arrow.MouseEnter += OnArrowEnter; arrow.MouseLeave += OnArrowLeave; arrow.MouseLeftButtonUp += OnLowerArrowClick;



                    // The horizontal and vertical controls follow the same find-or-create rule as
                    // the step control. They are stacked at x 220, at y -1 and y 21, 22 units
                    // apart.
                    BoardLayout.ClipControl horizontalControl = FindControl(App.Tree.ItemKind.ClipDirection.Horizontal);
                    if (horizontalControl == null)
                    {
                        binding = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Number, App.Tree.ItemKind.ClipDirection.Horizontal, AttributeNames.Horizontal, new Size(50, 20));
                        binding.SetRange(0, 100000, 1, false); horizontalControl = CreateControl(binding); items.Add(horizontalControl);
                    }
                    App.Tree.ItemKind.PlaceAt(toolbar, horizontalControl.GetView(), new Point(220, -1));
                    BoardLayout.ClipControl verticalControl = FindControl(App.Tree.ItemKind.ClipDirection.Vertical);
                    if (verticalControl == null)
                    {
                        binding = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Number, App.Tree.ItemKind.ClipDirection.Vertical, AttributeNames.Vertical, new Size(50, 20));
                        binding.SetRange(0, 100000, 1, false); verticalControl = CreateControl(binding); items.Add(verticalControl);
                    }
                    App.Tree.ItemKind.PlaceAt(toolbar, verticalControl.GetView(), new Point(220, 21));
                }
            }

            if (descriptor.Item.GetType() == typeof(BitmapItem))
            {
                BitmapItem bitmapItem = (BitmapItem)descriptor.Item;

                // The bitmap's own source is shown at 20 units high, and its width is left for the
                // Image element to work out.
                Image image = new Image() { Source = bitmapItem.Source, Height = 20 };
                // ImageSource Width and Height are in device-independent units, so for a bitmap
                // whose DPI is not 96 these differ from its pixel count.
                Size imageSize = new Size(image.Source.Width, image.Source.Height);
                grid.Children.Add(image);

                TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                // The int casts drop fractions, so a 640.7 by 480.2 source shows as "640x480".
                // This and the shape and album labels use a literal "x" instead of a catalog
                // string.
                label.Text = ((int)imageSize.Width).ToString() + "x" + ((int)imageSize.Height).ToString(); // горизонталь  // вертикаль
                LayoutHelper.Place(grid, label, 0, 1);
            }
            if (descriptor.Item.GetType() == typeof(FourthGroupEntry))
            {
                FourthGroupEntry shapeItem = (FourthGroupEntry)descriptor.Item;

                Path path = new Path();
                // A shape without an outline produces no preview and no label.
                if (shapeItem.Outline != null)
                {
                    // Geometry and brushes are cloned, so the preview gets its own objects and
                    // does not share the item's.
                    path.Data = (Geometry)shapeItem.Outline.Clone();
                    if (shapeItem.Fill != null)	{ path.Fill = shapeItem.Fill.Clone(); 	}
                    // The stroke brush and thickness are copied only when a pen is set; without
                    // one the path has no outline stroke.
                    if (shapeItem.Pen != null)        { path.Stroke = shapeItem.Pen.Brush.Clone(); path.StrokeThickness = shapeItem.Pen.Thickness; }
                    path.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;   path.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // The label size comes from GetSize, while the path is shown at 20 units high.
                    Size shapeSize = new Size(shapeItem.GetSize().Width, shapeItem.GetSize().Height);
                    path.Height = 20;

                    grid.Children.Add(path);

                    TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                    label.Text = ((int)shapeSize.Width).ToString() + "x" + ((int)shapeSize.Height).ToString(); // горизонталь  // вертикаль
                    LayoutHelper.Place(grid, label, 0, 1);
                }
            }
            if (descriptor.Item.GetType() == typeof(PhotoAlbum))
            {
                PhotoAlbum album = (PhotoAlbum)descriptor.Item;

                // The album supplies its own preview image, which is shrunk to 20 units high.
                Image image = album.CreatePreview();
                // The label uses the album's own Size, not the preview image's size, and is
                // truncated to whole numbers as in the bitmap case.
                Size imageSize = new Size(album.Size.Width, album.Size.Height);
                image.Height = 20;
                grid.Children.Add(image);

                TextBlock label = new TextBlock() { }; label.Foreground = labelBrush;
                label.Text = ((int)imageSize.Width).ToString() + "x" + ((int)imageSize.Height).ToString(); // горизонталь  // вертикаль
                LayoutHelper.Place(grid, label, 0, 1);
            }
        }
    }
}
