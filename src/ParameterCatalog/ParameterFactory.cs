/*
 * Builds the parameter-editing interface for a filter. BuildItemsForMode takes a list of bindings
 * and a filter mode and keeps only the bindings that apply to that mode. It turns each kept
 * binding into a ClipControl through CreateClipControl, and it also applies fixed value bounds to
 * the colour-adjust and colour-matrix coefficients. InitializeLayout builds a fixed 400 by 300
 * canvas holding a StripView, a title and an editor grid, and stores them in the canvas, stripView
 * and editorGrid fields. Value changes reported by the strip view are routed to
 * ApplyPropertyChange, so that handler is live once InitializeLayout has run.
 */
namespace ParameterCatalog {
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.TextFormatting;

    internal partial class ParameterFactory {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers. The method walks
        /// the bindings in their given order and tests each one against every check below. Opacity
        /// and BlendMode pass for any mode; other bindings pass only inside the block for the
        /// current mode. For example, with mode Blur and bindings [Radius, Opacity, Angle], the
        /// result is controls for Radius and then Opacity, and Angle is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<BoardLayout.ClipControl> BuildItemsForMode(System.Collections.Generic.List<App.Visuals.ClipBinding> stripsProperties, Presentation.Filters.FilterMode mode, string attributeName) {
            // A new list is made on every call and is returned on both paths. The caller therefore
            // always gets a non-null list of its own.
            System.Collections.Generic.List<BoardLayout.ClipControl> list = new System.Collections.Generic.List<BoardLayout.ClipControl>();
            System.Collections.Generic.List<BoardLayout.ClipControl> result;
            // A null input gives back the empty list instead of throwing. A null entry inside a
            // non-null list still throws, because its Binding is read below.
            if (stripsProperties == null) {
                result = list;
            } else {
                // The using block disposes the enumerator. If CreateClipControl or SetBounds
                // changed stripsProperties during the walk, the next MoveNext would throw
                // InvalidOperationException, as List<T> enumerators do.
                using (System.Collections.Generic.List<App.Visuals.ClipBinding>.Enumerator enumerator = stripsProperties.GetEnumerator()) {
                    for (;;) {
                        bool flag = enumerator.MoveNext();
                        if (!flag) {
                            break;
                        }
                        // Controls are appended in the order of the input list, not in the order
                        // of the checks below. So bindings [Radius, Amount] in Blur mode yield
                        // Radius first, even though Amount is tested first.
                        App.Visuals.ClipBinding propertyStrip = enumerator.Current;
                        // These two checks sit outside every mode block, so they hold for all
                        // modes. A mode with no block below, or one whose block matches nothing,
                        // still gets its Opacity and BlendMode controls.
                        bool flag2 = propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Opacity;
                        if (flag2) {
                            list.Add(this.CreateClipControl(propertyStrip));
                        }
                        flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.BlendMode);
                        if (flag2) {
                            list.Add(this.CreateClipControl(propertyStrip));
                        }
                        // In Blur mode, Amount and Radius are kept. A Radius binding in Sharpen
                        // mode would fail here and also in the Sharpen block.
                        flag2 = (mode == Presentation.Filters.FilterMode.Blur);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Amount);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Radius);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // Sharpen keeps Amount only. Unlike Blur, Glow and Bloom, its Radius
                        // binding gets no control.
                        flag2 = (mode == Presentation.Filters.FilterMode.Sharpen);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Amount);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // Glow keeps the same pair as Blur: Amount and Radius.
                        flag2 = (mode == Presentation.Filters.FilterMode.Glow);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Amount);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Radius);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // Bloom also keeps Amount and Radius.
                        flag2 = (mode == Presentation.Filters.FilterMode.Bloom);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Amount);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Radius);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // Both shadow modes keep Angle and Distance, and nothing else beyond
                        // Opacity and BlendMode.
                        flag2 = (mode == Presentation.Filters.FilterMode.DropShadow);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Angle);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Distance);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // InnerShadow keeps the same Angle and Distance pair as DropShadow.
                        flag2 = (mode == Presentation.Filters.FilterMode.InnerShadow);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Angle);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Distance);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // ColorAdjust keeps the four channels, Brightness, and Coefficient1
                        // through Coefficient4. Each coefficient also gets a bounds call.
                        flag2 = (mode == Presentation.Filters.FilterMode.ColorAdjust);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Red);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Green);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Blue);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Alpha);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Brightness);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient1);
                            if (flag2) {
                                // The bounds for Coefficient1 are set on the control's Address,
                                // with 0.0, 1.0, 0.01 and false, after the control is already in
                                // the list.
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                list.Add(control);
                                control.Address.SetBounds(0.0, 1.0, 0.01, false);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient2);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                list.Add(control);
                                // For Coefficient2 the bounds call goes to the binding itself,
                                // with -1.0, 2.0, 0.01 and false. It runs after CreateClipControl,
                                // so anything that method read from the binding was read before
                                // this call.
                                propertyStrip.SetBounds(-1.0, 2.0, 0.01, false);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient3);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                list.Add(control);
                                // Coefficient3 is bounded on the binding with 0.0, 1.0, 0.01 and
                                // false, again after its control was created.
                                propertyStrip.SetBounds(0.0, 1.0, 0.01, false);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient4);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                list.Add(control);
                                // Coefficient4 takes the same binding-level call as Coefficient2:
                                // -1.0, 2.0, 0.01 and false.
                                propertyStrip.SetBounds(-1.0, 2.0, 0.01, false);
                            }
                        }
                        // ColorReplace keeps the four channels and Brightness, plus SourceColor,
                        // TargetColor and Tolerance. No bounds are set in this mode.
                        flag2 = (mode == Presentation.Filters.FilterMode.ColorReplace);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Red);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Green);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Blue);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Alpha);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Brightness);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.SourceColor);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.TargetColor);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Tolerance);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // ColorTint keeps only the four channels and Brightness. It has no
                        // coefficient or colour-pair bindings.
                        flag2 = (mode == Presentation.Filters.FilterMode.ColorTint);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Red);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Green);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Blue);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Alpha);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Brightness);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // ColorMatrix keeps Coefficient1 through Coefficient12. Each gets the
                        // identical call on its control's Address, with -2.0, 2.0, 0.01 and false,
                        // before the control is added to the list.
                        flag2 = (mode == Presentation.Filters.FilterMode.ColorMatrix);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient1);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                // In this block, unlike ColorAdjust, the bounds call comes before
                                // the Add.
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient2);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient3);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient4);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient5);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient6);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient7);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient8);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient9);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient10);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient11);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient12);
                            if (flag2) {
                                BoardLayout.ClipControl control = this.CreateClipControl(propertyStrip);
                                control.Address.SetBounds(-2.0, 2.0, 0.01, false);
                                list.Add(control);
                            }
                        }
                        // ChromaKey is the only mode whose result also depends on attributeName.
                        // It picks between two pairs of bindings and then adds five bindings that
                        // are kept either way.
                        flag2 = (mode == Presentation.Filters.FilterMode.ChromaKey);
                        if (flag2) {
                            // String == compares values with ordinal comparison. Any attributeName
                            // other than PrimaryName, including null, takes the else branch
                            // (unless PrimaryName is itself null).
                            flag2 = (attributeName == App.Strings.AttributeNames.PrimaryName);
                            if (flag2) {
                                // For the primary attribute, Coefficient1 and Coefficient3 are
                                // kept, and Coefficient2 is not listed.
                                flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient1);
                                if (flag2) {
                                    list.Add(this.CreateClipControl(propertyStrip));
                                }
                                flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Coefficient3);
                                if (flag2) {
                                    list.Add(this.CreateClipControl(propertyStrip));
                                }
                            } else {
                                // For any other attribute, SourceColor and KeyColor are kept in
                                // place of the two coefficients.
                                flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.SourceColor);
                                if (flag2) {
                                    list.Add(this.CreateClipControl(propertyStrip));
                                }
                                flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.KeyColor);
                                if (flag2) {
                                    list.Add(this.CreateClipControl(propertyStrip));
                                }
                            }
                            // Angle, Distance, Similarity, Smoothness and Spill are kept for
                            // ChromaKey whatever attributeName is.
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Angle);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Distance);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Similarity);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Smoothness);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Spill);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // Wave keeps Amplitude and Frequency.
                        flag2 = (mode == Presentation.Filters.FilterMode.Wave);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Amplitude);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Frequency);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                        // Ripple keeps the same Amplitude and Frequency pair as Wave.
                        flag2 = (mode == Presentation.Filters.FilterMode.Ripple);
                        if (flag2) {
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Amplitude);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                            flag2 = (propertyStrip.Binding == App.Tree.ItemKind.ClipDirection.Frequency);
                            if (flag2) {
                                list.Add(this.CreateClipControl(propertyStrip));
                            }
                        }
                    }
                    // This is reached once MoveNext returns false. The list may still be empty if
                    // no binding matched, for example with an empty input list.
                    result = list;
                }
            }
            return result;
        }

        
/// <summary>
/// InitializeLayout builds the whole panel in one pass and fills the canvas, stripView and
/// editorGrid fields. Code that reads those fields depends on this method having run first.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeLayout() {
            // The canvas has a fixed size of 400 by 300 on a black background. All child positions
            // below are absolute points on it.
            this.canvas = new Canvas();
            this.canvas.Width = 400.0;
            this.canvas.Height = 300.0;
            this.canvas.Background = Brushes.Black;
            // The strip view is 240 by 280 and is placed at y 20. That puts its bottom edge at
            // 300, which matches the canvas height exactly.
            StripView strip = new StripView(new Size(240.0, 280.0));
            // Attach receives this instance before the PropertyValueChanged handler is added. From
            // then on, each value change raised by the strip calls ApplyPropertyChange.
            strip.Attach(this);
            strip.PropertyValueChanged += this.ApplyPropertyChange;
            // The field is assigned before PlaceAt reads this.stripView at the end of the method.
            // Reordering these steps would pass whatever the field held before.
            this.stripView = strip;
            // The grid has a fixed 40-pixel first column and a star-sized second column. Within
            // the 150-pixel grid width, that second column gets the remaining 110 pixels.
            Grid grid = new Grid();
            ColumnDefinition item = new ColumnDefinition
            {
                Width = new GridLength(40.0)
            };
            grid.ColumnDefinitions.Add(item);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // These are six star-sized rows with no set heights, so the 120-pixel grid height
            // splits into 20 pixels per row.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.Width = 150.0;
            grid.Height = 120.0;
            // The grid is stored without any children. Only its column and row structure is set
            // here.
            this.editorGrid = grid;
            TextBlock textBlock = new TextBlock();
            // The title text is looked up through LookupKeyField with the PanelTitle key, rather
            // than being written as a literal.
            textBlock.Text = SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.PanelTitle);
            textBlock.FontSize = 14.0;
            // A new SolidColorBrush is built from IconColor for this text block.
            textBlock.Foreground = new SolidColorBrush(App.Tree.ItemKind.IconColor);
            // The strip spans x 0 to 240. The title and grid start at x 245, leaving a 5-pixel
            // gap, and the 150-pixel grid ends at x 395, inside the 400-pixel canvas.
            AnimationTimelines.LayoutHelper.PlaceAt(this.canvas, this.stripView, new Point(0.0, 20.0));
            AnimationTimelines.LayoutHelper.PlaceAt(this.canvas, textBlock, new Point(245.0, 0.0));
            // The grid sits at y 20, level with the top of the strip view and below the title,
            // which starts at y 0.
            AnimationTimelines.LayoutHelper.PlaceAt(this.canvas, this.editorGrid, new Point(245.0, 20.0));
        }
    }
}
