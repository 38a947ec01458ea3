/*
 * Builds WPF visuals and display strings for items shown on an editor page. CreateItemBorder wraps
 * a full-size canvas in a rounded border, lays a translucent 22-unit header strip across its top,
 * fades a gradient of the item colour downward and attaches an identity transform group. When the
 * item's exact runtime type is one of six known types, it also adds a bold header label and a
 * tiled image background. The Get…Label methods map enum values to strings through chained
 * equality tests, and each falls back to a default string for any value it does not test.
 * AddNodeToPanel places a diagram node's control or item into its parent node or into
 * overflowPanel and then re-runs ArrangeRows and UpdateZOrder; RenderTree does this for a node,
 * its children and its grandchildren while adding their visuals to a canvas.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Tree
{
    internal partial class ItemKind : EditorPages.EditorPageBase
    {
        /// <summary>
        /// Returns a new Border whose Tag is the item a, whose header and outline use brush e,
        /// whose background fades from the colour of b and whose inner canvases are sized from n.
        /// Preconditions: a must be non-null, because a.GetType() is called on it, and b must be a
        /// SolidColorBrush, because the cast below throws InvalidCastException for any other brush
        /// type, such as a LinearGradientBrush. The border itself gets no explicit Width or Height,
        /// so it sizes to the n-sized canvas plus its own border thickness.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Controls.Border CreateItemBorder(object a, System.Windows.Media.Brush b, System.Windows.Media.Brush e, System.Windows.Size n)
        {
            // The border's only child is canvas, which fills n. The header strip sits on top of
            // it, and a type-specific tiled background may be set on it further down.
            Border border = new Border();
            Canvas canvas = new Canvas();
            canvas.Width = n.Width;
            canvas.Height = n.Height;

            // The header strip spans the full width but is a fixed 22 units tall whatever n.Height
            // is. At opacity 0.5, brush e shows at half strength, and any header TextBlock added
            // later inherits that opacity because it is a child of this strip.
            Canvas canvas2 = new Canvas();
            canvas2.Width = n.Width;
            canvas2.Height = 22;
            canvas2.Background = e;
            canvas2.Opacity = 0.5;
            // Pins the strip to the top-left corner of canvas so it runs along the top edge of the
            // border.
            AnimationTimelines.LayoutHelper.PlaceAt(canvas, canvas2, new System.Windows.Point(0, 0));
            border.Child = canvas;
            border.CornerRadius = new System.Windows.CornerRadius(2, 2, 2, 2);
            // The top edge is twice as thick as the sides and bottom, which gives the header side
            // a heavier outline in the same brush e.
            border.BorderThickness = new System.Windows.Thickness(1, 2, 1, 1);
            border.BorderBrush = e;

            // Only the RGB channels of b's colour are reused. Its alpha is replaced by the two
            // fixed alphas below, so a half-transparent input brush gives the same result as an
            // opaque one.
            System.Windows.Media.Color color = ((System.Windows.Media.SolidColorBrush)b).Color;
            // With an angle of 90 degrees, the gradient runs from top to bottom: alpha 200 of 255
            // (about 78 percent) at the top, fading to fully transparent at the bottom edge.
            System.Windows.Media.LinearGradientBrush backgroundBrush = new System.Windows.Media.LinearGradientBrush(System.Windows.Media.Color.FromArgb(200, color.R, color.G, color.B),
                        System.Windows.Media.Color.FromArgb(0, color.R, color.G, color.B),
                        90);
            border.Background = backgroundBrush;
            // All four transforms start as identity, so the border is drawn untransformed. A
            // TransformGroup applies its children in the order they were added, so scale goes
            // first, then skew, then rotate, and translation goes last, at Children indices 0 to
            // 3.
            System.Windows.Media.TranslateTransform translateTransform = new System.Windows.Media.TranslateTransform();
            System.Windows.Media.RotateTransform rotateTransform = new System.Windows.Media.RotateTransform();
            System.Windows.Media.ScaleTransform scaleTransform = new System.Windows.Media.ScaleTransform();
            System.Windows.Media.SkewTransform skewTransform = new System.Windows.Media.SkewTransform();
            System.Windows.Media.TransformGroup transformGroup = new System.Windows.Media.TransformGroup();
            transformGroup.Children.Add(scaleTransform);
            transformGroup.Children.Add(skewTransform);
            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(translateTransform);
            border.RenderTransform = transformGroup;
            // Tag keeps the item, so whoever receives the border can get back to a from it.
            border.Tag = a;
            // These attached values take effect only when the border is placed inside a Canvas,
            // and there they put it at the canvas origin.
            System.Windows.Controls.Canvas.SetLeft(border, 0);
            System.Windows.Controls.Canvas.SetTop(border, 0);
            // The test uses exact type equality, not "is", so instances of subclasses of ImageItem
            // fail it and get no label or background from this block. The same holds for each of
            // the five type checks below. When no type matches, the border keeps an empty header
            // strip and a canvas with no background.
            bool a34 = !(a.GetType() == typeof(TaskScheduling.ImageItem))
            ;
            if (!a34)
            {
                TaskScheduling.ImageItem dataNotice = (TaskScheduling.ImageItem)a;
                System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = 14;
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
                // For ImageItem and BoxItem, the header text is a catalog string fetched by a
                // fixed number, so it is the same for every item of that type. The other four
                // types take their header text from a member of the item itself.
                textBlock.Text = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7864);
                canvas2.Children.Add(textBlock);
                // The Image returned by XGI3eyJ69r is used only for its Source, which becomes the
                // tile picture for this type.
                System.Windows.Controls.Image img = XGI3eyJ69r(App.Strings.AttributeNames.elKU4XGAj);
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img.Source);
                imageBrush.Stretch = System.Windows.Media.Stretch.None;
                imageBrush.TileMode = System.Windows.Media.TileMode.Tile;
                // With the default ViewportUnits of RelativeToBoundingBox, this viewport makes
                // each tile half the canvas width and half its height, giving a 2-by-2 grid. For
                // example, a 200-by-100 canvas gets 100-by-50 tiles. Stretch.None draws the image
                // at its natural size inside each tile, without scaling it to fit.
                imageBrush.Viewport = new Rect(0, 0, 0.5, 0.5);
                canvas.Background = imageBrush;
            }

            bool a35 = !(a.GetType() == typeof(MediaViewer.BoxItem))
            ;
            if (!a35)
            {
                MediaViewer.BoxItem dataApprove = (MediaViewer.BoxItem)a;
                System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = 14;
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
                // Uses the same layout as the ImageItem block, but with a different catalog number
                // for the text and a different image name for the tiles.
                textBlock.Text = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7882);
                canvas2.Children.Add(textBlock);
                System.Windows.Controls.Image img = XGI3eyJ69r(App.Strings.AttributeNames.ys);
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img.Source);
                imageBrush.Stretch = System.Windows.Media.Stretch.None;
                imageBrush.TileMode = System.Windows.Media.TileMode.Tile;
                imageBrush.Viewport = new Rect(0, 0, 0.5, 0.5);
                canvas.Background = imageBrush;
            }

            bool a36 = !(a.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            ;
            if (!a36)
            {
                PhotoSlideshow.PhotoSlide dataAlert = (PhotoSlideshow.PhotoSlide)a;
                // The header TextBlock is stored in the item's pageNumberLabel field. This
                // replaces any TextBlock stored there before and lets code holding the item reach
                // this header later. The text is copied from titleText once, at the moment of
                // creation.
                dataAlert.pageNumberLabel = new System.Windows.Controls.TextBlock();
                dataAlert.pageNumberLabel.FontSize = 14;
                dataAlert.pageNumberLabel.FontWeight = System.Windows.FontWeights.Bold;
                dataAlert.pageNumberLabel.Text = dataAlert.titleText;
                canvas2.Children.Add(dataAlert.pageNumberLabel);
                System.Windows.Controls.Image img = XGI3eyJ69r(App.Strings.AttributeNames.Onv9M3mCo);
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img.Source);
                imageBrush.Stretch = System.Windows.Media.Stretch.None;
                imageBrush.TileMode = System.Windows.Media.TileMode.Tile;
                imageBrush.Viewport = new Rect(0, 0, 0.5, 0.5);
                canvas.Background = imageBrush;
            }

            bool a37 = !(a.GetType() == typeof(AnimatedLayout.EffectHostBase))
            ;
            if (!a37)
            {
                AnimatedLayout.EffectHostBase dataCategory = (AnimatedLayout.EffectHostBase)a;
                // EffectHostBase items get the same treatment: a fresh TextBlock is stored in
                // X9i3peJK7h and filled from Label at the moment of creation.
                dataCategory.X9i3peJK7h = new System.Windows.Controls.TextBlock();
                dataCategory.X9i3peJK7h.FontWeight = System.Windows.FontWeights.Bold;
                dataCategory.X9i3peJK7h.FontSize = 14;
                dataCategory.X9i3peJK7h.Text = dataCategory.Label;
                canvas2.Children.Add(dataCategory.X9i3peJK7h);
                System.Windows.Controls.Image img = XGI3eyJ69r(App.Strings.AttributeNames.ck0NNcAvp);
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img.Source);
                imageBrush.Stretch = System.Windows.Media.Stretch.None;
                imageBrush.TileMode = System.Windows.Media.TileMode.Tile;
                imageBrush.Viewport = new Rect(0, 0, 0.5, 0.5);
                canvas.Background = imageBrush;
            }

            bool a38 = !(a.GetType() == typeof(FrameItems.FrameItem));
            if (!a38)
            {
                FrameItems.FrameItem dataReminder = (FrameItems.FrameItem)a;
                // FrameItem stores its header in tbdFiqJgj and fills it from Name. LabelItem below
                // repeats this pattern with its own image name.
                dataReminder.tbdFiqJgj = new System.Windows.Controls.TextBlock();
                dataReminder.tbdFiqJgj.FontWeight = System.Windows.FontWeights.Bold;
                dataReminder.tbdFiqJgj.FontSize = 14;
                dataReminder.tbdFiqJgj.Text = dataReminder.Name;
                canvas2.Children.Add(dataReminder.tbdFiqJgj);
                System.Windows.Controls.Image img = XGI3eyJ69r(App.Strings.AttributeNames.XYd1Bdgn4Q);
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img.Source);
                imageBrush.Stretch = System.Windows.Media.Stretch.None;
                imageBrush.TileMode = System.Windows.Media.TileMode.Tile;
                imageBrush.Viewport = new Rect(0, 0, 0.5, 0.5);
                canvas.Background = imageBrush;
            }

            bool a39 = !(a.GetType() == typeof(LabelItems.LabelItem));
            if (!a39)
            {
                LabelItems.LabelItem dataLocalTask = (LabelItems.LabelItem)a;
                // As with FrameItem, the new TextBlock replaces whatever tbdFiqJgj held before,
                // and its text is copied from Name once.
                dataLocalTask.tbdFiqJgj = new System.Windows.Controls.TextBlock();
                dataLocalTask.tbdFiqJgj.FontWeight = System.Windows.FontWeights.Bold;
                dataLocalTask.tbdFiqJgj.FontSize = 14;
                dataLocalTask.tbdFiqJgj.Text = dataLocalTask.Name;
                canvas2.Children.Add(dataLocalTask.tbdFiqJgj);
                System.Windows.Controls.Image img = XGI3eyJ69r(App.Strings.AttributeNames.JtGReepmo);
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img.Source);
                imageBrush.Stretch = System.Windows.Media.Stretch.None;
                imageBrush.TileMode = System.Windows.Media.TileMode.Tile;
                imageBrush.Viewport = new Rect(0, 0, 0.5, 0.5);
                canvas.Background = imageBrush;
            }

            return border;
        }
        /// <summary>
        /// Maps an ItemKind3 value to a catalog string, testing six values in order from
        /// connection_error to preparing. Any other value, including an integer cast to ItemKind3
        /// that names no member, falls through to the last string. Each branch calls the catalog
        /// with a fixed number, so the method does no work of its own beyond choosing that number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetKindLabel(ItemKind3 a)
        {
            bool a22 = !(a == ItemKind3.connection_error);
            string result;
            if (!a22)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7896);
            }
            else
            {
                bool a23 = !(a == ItemKind3.serve_error);
                if (!a23)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7906);
                }
                else
                {
                    bool a24 = !(a == ItemKind3.none_connection);
                    if (!a24)
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7920);
                    }
                    else
                    {
                        bool a25 = !(a == ItemKind3.overload_account);
                        if (!a25)
                        {
                            result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7932);
                        }
                        else
                        {
                            bool a26 = !(a == ItemKind3.sheet_not_found);
                            if (!a26)
                            {
                                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7944);
                            }
                            else
                            {
                                bool a27 = !(a == ItemKind3.preparing);
                                if (!a27)
                                {
                                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7956);
                                }
                                else
                                {
                                    // This default is reached by every ItemKind3 value other than
                                    // the six tested above.
                                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7968);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps an ItemMode value to a catalog string, testing five values in order. Any other
        /// value, whether or not it names a member of ItemMode, gets the string in the final else
        /// branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetModeLabel(ItemMode a)
        {
            bool a28 = !(a == ItemMode.connection_error);
            string result;
            if (!a28)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(7980);
            }
            else
            {
                bool a29 = !(a == ItemMode.if_you_are_still_having_problems);
                if (!a29)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8000);
                }
                else
                {
                    bool a30 = !(a == ItemMode.register_not_successed);
                    if (!a30)
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8018);
                    }
                    else
                    {
                        bool a31 = !(a == ItemMode.report_write_access_denied);
                        if (!a31)
                        {
                            result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8030);
                        }
                        else
                        {
                            bool a32 = !(a == ItemMode.register_limp_connection);
                            if (!a32)
                            {
                                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8050);
                            }
                            else
                            {
                                // This default is reached by every ItemMode value other than the
                                // five tested above.
                                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8066);
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps a PhotoSlide.DisplayMode value to one of the AttributeNames strings rather than to
        /// a catalog lookup, testing seven values from info to question. Any other value returns
        /// W0KdqsU2hq, which is also the fallback in GetSourceLabel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCategoryLabel(PhotoSlideshow.PhotoSlide.DisplayMode a)
        {
            bool a60 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.info);
            string result;
            if (!a60)
            {
                result = App.Strings.AttributeNames.wv5peuIi4V;
            }
            else
            {
                bool a61 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.warning);
                if (!a61)
                {
                    result = App.Strings.AttributeNames.b4BdA8jAMM;
                }
                else
                {
                    bool a62 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.error);
                    if (!a62)
                    {
                        result = App.Strings.AttributeNames.SA9dPRBQkD;
                    }
                    else
                    {
                        bool a63 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.success);
                        if (!a63)
                        {
                            result = App.Strings.AttributeNames.aac;
                        }
                        else
                        {
                            bool a64 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.fail);
                            if (!a64)
                            {
                                result = App.Strings.AttributeNames.LlMdvE9yma;
                            }
                            else
                            {
                                bool a65 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.debug);
                                if (!a65)
                                {
                                    result = App.Strings.AttributeNames.k3dlNpkh7v;
                                }
                                else
                                {
                                    bool a66 = !(a == PhotoSlideshow.PhotoSlide.DisplayMode.question);
                                    if (!a66)
                                    {
                                        result = App.Strings.AttributeNames.pXrpf6WgO5;
                                    }
                                    else
                                    {
                                        // This default is reached by every DisplayMode value other
                                        // than the seven tested above.
                                        result = App.Strings.AttributeNames.W0KdqsU2hq;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps PanelState.yes and PanelState.no to their own catalog strings. Every other value,
        /// including one cast from an integer that names no member, gets the third string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFlagLabel(PhotoSlideshow.PhotoSlide.PanelState a)
        {
            bool a67 = !(a == PhotoSlideshow.PhotoSlide.PanelState.yes);
            string result;
            if (!a67)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8078);
            }
            else
            {
                bool a68 = !(a == PhotoSlideshow.PhotoSlide.PanelState.no);
                if (!a68)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8102);
                }
                else
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8122);
                }
            }
            return result;
        }
        /// <summary>
        /// Maps a DragState value to a catalog string, testing animation, delay, normal and
        /// hyperlink in that order. Any other value gets the string fetched in the final else
        /// branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetStateLabel(PhotoSlideshow.PhotoSlide.DragState a)
        {
            bool a69 = !(a == PhotoSlideshow.PhotoSlide.DragState.animation);
            string result;
            if (!a69)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8146);
            }
            else
            {
                bool a70 = !(a == PhotoSlideshow.PhotoSlide.DragState.delay);
                if (!a70)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8172);
                }
                else
                {
                    bool a71 = !(a == PhotoSlideshow.PhotoSlide.DragState.normal);
                    if (!a71)
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8198);
                    }
                    else
                    {
                        bool a72 = !(a == PhotoSlideshow.PhotoSlide.DragState.hyperlink);
                        if (!a72)
                        {
                            result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8224);
                        }
                        else
                        {
                            result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8250);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps ThemeKind.success, error and warning to their own catalog strings. Every other
        /// ThemeKind value shares the last string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetThemeLabel(PhotoSlideshow.PhotoSlide.ThemeKind a)
        {
            bool a73 = !(a == PhotoSlideshow.PhotoSlide.ThemeKind.success);
            string result;
            if (!a73)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8276);
            }
            else
            {
                bool a74 = !(a == PhotoSlideshow.PhotoSlide.ThemeKind.error);
                if (!a74)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8298);
                }
                else
                {
                    bool a75 = !(a == PhotoSlideshow.PhotoSlide.ThemeKind.warning);
                    if (!a75)
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8314);
                    }
                    else
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8336);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps a ReportField value to a catalog string, testing the four center_… values and
        /// manual. Any other value, whether a member of ReportField or not, gets the string in the
        /// final else branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFieldLabel(PathElements.PathElement.ReportField a)
        {
            bool a76 = !(a == PathElements.PathElement.ReportField.center_screen);
            string result;
            if (!a76)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8348);
            }
            else
            {
                bool a77 = !(a == PathElements.PathElement.ReportField.center_desktop);
                if (!a77)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8368);
                }
                else
                {
                    bool a78 = !(a == PathElements.PathElement.ReportField.center_application);
                    if (!a78)
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8390);
                    }
                    else
                    {
                        bool a79 = !(a == PathElements.PathElement.ReportField.manual);
                        if (!a79)
                        {
                            result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8410);
                        }
                        else
                        {
                            bool a80 = !(a == PathElements.PathElement.ReportField.center_owner);
                            if (!a80)
                            {
                                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8432);
                            }
                            else
                            {
                                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8450);
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps an ItemOrder value to a catalog string, testing six NoticeBoard_… values in order.
        /// Every other value falls through to the last string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOrderLabel(ItemOrder a)
        {
            bool a42 = !(a == ItemOrder.NoticeBoard_Startup);
            string result;
            if (!a42)
            {
                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8462);
            }
            else
            {
                bool a43 = !(a == ItemOrder.NoticeBoard_Closing);
                if (!a43)
                {
                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8474);
                }
                else
                {
                    bool a44 = !(a == ItemOrder.NoticeBoard_Created);
                    if (!a44)
                    {
                        result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8492);
                    }
                    else
                    {
                        bool a45 = !(a == ItemOrder.NoticeBoard_Changed);
                        if (!a45)
                        {
                            result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8508);
                        }
                        else
                        {
                            bool a46 = !(a == ItemOrder.NoticeBoard_DocumentChanged);
                            if (!a46)
                            {
                                result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8542);
                            }
                            else
                            {
                                bool a47 = !(a == ItemOrder.NoticeBoard_ViewActivated);
                                if (!a47)
                                {
                                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8570);
                                }
                                else
                                {
                                    result = AsMxwWeLafowvSYr9iT.TextCatalog.b5Q3ja976(8582);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps a LayoutMode value to an AttributeNames string. Unlike the methods above, it tests
        /// each value directly rather than through a negated flag, but the control flow is the same
        /// chain: Horizontal, then Vertical, then Grid. Any other value returns W0KdqsU2hq.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSourceLabel(Disposables.ItemGroup.LayoutMode a)
        {
            bool a81 = a == Disposables.ItemGroup.LayoutMode.Horizontal;
            string result;
            if (a81)
            {
                result = App.Strings.AttributeNames.sbVdouqiFG;
            }
            else
            {
                bool a82 = a == Disposables.ItemGroup.LayoutMode.Vertical;
                if (a82)
                {
                    result = App.Strings.AttributeNames.DGJdOIlBvE;
                }
                else
                {
                    bool a83 = a == Disposables.ItemGroup.LayoutMode.Grid;
                    if (a83)
                    {
                        result = App.Strings.AttributeNames.qZpb6KqIDb;
                    }
                    else
                    {
                        result = App.Strings.AttributeNames.W0KdqsU2hq;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Attaches one diagram node to the visual tree. A node with a ParentNode is handed to that
        /// parent through FT8wE6DTm, and a node without one is inserted straight into
        /// overflowPanel. In both cases node.Control takes precedence over node.Item when it is
        /// non-null. After the insertion, row layout and z-order are recomputed, so each call pays
        /// for a full ArrangeRows and UpdateZOrder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void AddNodeToPanel(Diagramming.DiagramNode node)
        {
            bool a48 = node.ParentNode != null;
            if (a48)
            {
                bool a49 = node.Control != null;
                if (a49)
                {
                    // The parent receives the control together with the node's DesiredSize and
                    // ChildIndex, so the node's position among its parent's children comes from
                    // ChildIndex.
                    node.ParentNode.FT8wE6DTm(node.Control, node.DesiredSize, node.ChildIndex);
                    bool a50 = node.Control.beg != null;
                    if (a50)
                    {
                        // The beg member of the control is passed to Host.Pcjr8BndI only when it
                        // is non-null. This step happens only on the parented path that uses a
                        // control.
                        Host.Pcjr8BndI(node.Control.beg);
                    }
                }
                else
                {
                    // When there is no control, the item itself goes to the parent with the same
                    // size and index.
                    node.ParentNode.FT8wE6DTm(node.Item, node.DesiredSize, node.ChildIndex);
                }
            }
            else
            {
                bool a51 = node.Control != null;
                if (a51)
                {
                    // UIElementCollection.Insert throws ArgumentOutOfRangeException when
                    // ChildIndex is negative or greater than the current child count. WPF also
                    // refuses an element that already has a visual parent, so the control must not
                    // already be attached elsewhere.
                    overflowPanel.Children.Insert(node.ChildIndex, node.Control);
                }
                else
                {
                    overflowPanel.Children.Insert(node.ChildIndex, node.Item);
                }
            }
            // This runs on both the parented and the unparented path, whenever an item exists,
            // even when the control rather than the item was the element inserted.
            bool a52 = node.Item != null;
            if (a52)
            {
                Host.Pcjr8BndI(node.Item.rUF3IBJQJ7);
            }
            // Layout runs first and z-order second, after the new element is already in place, so
            // both passes see the updated set of children.
            ArrangeRows();
            UpdateZOrder();
        }
        /// <summary>
        /// Renders a node and at most two levels below it. The root, each of its Children, and each
        /// child's Children go through AddNodeToPanel, and their Visuals are added to canvas.
        /// Descendants deeper than grandchildren are not visited. Because AddNodeToPanel
        /// re-arranges rows on every call, a root with three children that each have two children
        /// triggers ten layout and z-order passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderTree(Diagramming.DiagramNode node, System.Windows.Controls.Canvas canvas)
        {
            AddNodeToPanel(node);
            // This test short-circuits: when Visual is null, canvas is never touched for this
            // node. When Visual is already in canvas.Children, it is not added a second time, so
            // calling RenderTree again on the same node leaves the canvas contents unchanged.
            bool av34 = node.Visual == null || canvas.Children.Contains(node.Visual);
            if (!av34)
            {
                canvas.Children.Add(node.Visual);
            }
            bool av35 = node.Children != null;
            if (av35)
            {
                // For children and grandchildren, the Visual is added to the canvas before
                // AddNodeToPanel runs, whereas for the root node it is added after.
                foreach (Diagramming.DiagramNode child in node.Children)
                {
                    bool av36 = child.Visual == null || canvas.Children.Contains(child.Visual);
                    if (!av36)
                    {
                        canvas.Children.Add(child.Visual);
                    }
                    AddNodeToPanel(child);
                    bool av37 = child.Children != null;
                    if (av37)
                    {
                        // Grandchildren are attached, but their own Children collections are
                        // ignored, which is where the traversal stops.
                        foreach (Diagramming.DiagramNode grandChild in child.Children)
                        {
                            bool av38 = grandChild.Visual == null || canvas.Children.Contains(grandChild.Visual);
                            if (!av38)
                            {
                                canvas.Children.Add(grandChild.Visual);
                            }
                            AddNodeToPanel(grandChild);
                        }
                    }
                }
            }
        }
    }
}
