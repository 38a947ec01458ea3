/*
 * Writes editor elements as XML elements through the shared writer field: path shapes, export
 * options, nodes, references, media lists, loader styles, value sources and range formulas. Each
 * Write method opens one element, writes the object's properties as attributes and closes it, so
 * callers can nest these calls inside whatever element they already have open. Methods that name a
 * media file pass it through ResolveAssetPath. That method turns the path into a lowercased file
 * name, records where the file was found in copiedPaths, and keeps written names distinct through
 * declaredNames. Every call on this exporter shares those two lists.
 */
using App.Layout;
using App.Strings;
using App.Styling;
using App.Tree;
using PathEditor;
using LayoutItems;
using ElementNodes;
using ValueRanges;
using PathElements;

namespace ReportExport
{
    internal partial class ClusterExporter
    {
        /// <summary>
        /// Writes a path element only when the node has geometry, so a node without geometry
        /// produces no output. The node must be a PathElement, because its field and display mode
        /// are read through a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteCanvasItem(PathNode node)
        {
            System.Windows.Rect bounds;
            string geometryXaml;
            bool hasGeometry = node.Geometry != null;
            if (hasGeometry)
            {
                // The position comes from the shape's Canvas.Left and Canvas.Top, and the size
                // from the geometry's own bounds. An empty geometry reports Rect.Empty, whose
                // negative-infinity width makes this Rect constructor throw.
                bounds = new System.Windows.Rect(System.Windows.Controls.Canvas.GetLeft(node.Shape), System.Windows.Controls.Canvas.GetTop(node.Shape), node.Geometry.Bounds.Width, node.Geometry.Bounds.Height);
                writer.WriteStartElement(AttributeNames.Cav3dfWPrs);
                writer.WriteAttributeString(AttributeNames.Ellipsis, ItemKind.GetFieldLabel(((PathElement)node).Field));
                writer.WriteAttributeString(AttributeNames.Order, node.Order.ToString());
                writer.WriteAttributeString(AttributeNames.DisplayMode, ItemKind.GetModeLabel(((PathElement)node).DisplayMode));
                writer.WriteAttributeString(AttributeNames.Title, node.Title);
                // Rect.ToString formats its four numbers using the current culture.
                writer.WriteAttributeString(AttributeNames.aej, bounds.ToString());
                writer.WriteAttributeString(AttributeNames.Closed, node.IsClosed.ToString());
                // The geometry is written as raw XAML markup after all the attributes, because the
                // writer accepts attributes only before an element's content. The markup is
                // inserted as it is and is not escaped again.
                geometryXaml = System.Windows.Markup.XamlWriter.Save(node.Geometry);
                writer.WriteRaw(geometryXaml);
                // When a render transform is set, WriteTransform writes it as more content inside
                // this same element, before the element closes.
                if (node.Shape.RenderTransform != null)
                {
                    WriteTransform(node.Shape.RenderTransform);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// A null options object is skipped. The first attribute encodes State as one of three
        /// named values, and any other state value falls back to DefaultValue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteExportOptions(ExportOptions options)
        {
            if (options != null)
            {
                writer.WriteStartElement(AttributeNames.Export);
                if (options.State == ExportOptions.Active2.Primary)
                {
                    writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.PrimaryValue);
                }
                else if (options.State == ExportOptions.Active2.Secondary)
                {
                    writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.SecondaryValue);
                }
                else if (options.State == ExportOptions.Active2.Tertiary)
                {
                    writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.TertiaryValue);
                }
                else
                {
                    writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.DefaultValue);
                }
                writer.WriteAttributeString(AttributeNames.OptionName, options.Name);
                writer.WriteAttributeString(AttributeNames.OptionValue, options.Value);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one node element holding the item's id, caption, position, width, source, text
        /// and font settings, link and tooltip. A null item writes nothing. Several attribute names
        /// are built by joining two name parts, for example Font plus Size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteNodeElement(ItemBase item)
        {
            if (item != null)
            {
                writer.WriteStartElement(AttributeNames.Node);
                writer.WriteAttributeString(AttributeNames.Grip, item.Id);
                writer.WriteAttributeString(AttributeNames.Caption, item.Caption);
                // Each number, enum and color is written with its own ToString, so its text format
                // is whatever that type produces.
                writer.WriteAttributeString(AttributeNames.Left, item.Left.ToString());
                writer.WriteAttributeString(AttributeNames.Top, item.Top.ToString());
                writer.WriteAttributeString(AttributeNames.Width, item.Width.ToString());
                writer.WriteAttributeString(AttributeNames.Source, item.Source);
                writer.WriteAttributeString(AttributeNames.Text + AttributeNames.Alignment, item.TextAlignment.ToString());
                writer.WriteAttributeString(AttributeNames.Text + AttributeNames.Font, item.TextFont.ToString());
                writer.WriteAttributeString(AttributeNames.Font, item.FontName);
                writer.WriteAttributeString(AttributeNames.Font + AttributeNames.Size, item.FontSize.ToString());
                writer.WriteAttributeString(AttributeNames.Font + AttributeNames.Weight, item.FontWeight.ToString());
                writer.WriteAttributeString(AttributeNames.Font + AttributeNames.Style, item.FontStyle.ToString());
                writer.WriteAttributeString(AttributeNames.Font + AttributeNames.Foreground, item.FontColor.ToString());
                writer.WriteAttributeString(AttributeNames.Link, item.Link);
                writer.WriteAttributeString(AttributeNames.Tooltip, item.Tooltip);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes an element holding only the item's bounds; a null item writes nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteReferenceElement(LayoutItem item)
        {
            if (item != null)
            {
                writer.WriteStartElement(AttributeNames.j8Wl23Ndrv);
                writer.WriteAttributeString(AttributeNames.Bounds, item.Bounds.ToString());
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes a file element for the controller's media. ResolveAssetPath returns the name
        /// stored in Path, and as a side effect it may add the source file to copiedPaths and the
        /// name to declaredNames.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteFileReference(AnimationController controller)
        {
            string fileName;
            if (controller != null)
            {
                fileName = ResolveAssetPath(controller.Folder, controller.FilePath);
                writer.WriteStartElement(AttributeNames.File);
                writer.WriteAttributeString(AttributeNames.Path, fileName);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the state's bounds, scroll offset, viewport height and flags, then one child
        /// element per media item inside the same element. Unlike most writers here, this one does
        /// not check state for null, so state must be non-null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteConnectorElement(LayoutState state)
        {
            writer.WriteStartElement(AttributeNames.TeBbZRw6Ww + AttributeNames.Rakpio2Zyn);
            writer.WriteAttributeString(AttributeNames.Bounds, state.Bounds.ToString());
            writer.WriteAttributeString(AttributeNames.Offset, state.ScrollOffset.ToString());
            writer.WriteAttributeString(AttributeNames.Height, state.ViewportHeight.ToString());
            writer.WriteAttributeString(AttributeNames.Loaded, state.IsLoaded.ToString());
            writer.WriteAttributeString(AttributeNames.Collapsed, state.IsCollapsed.ToString());
            string fileName;
            // A null or empty Items list produces the parent element with no children.
            bool hasItems = state.Items != null && state.Items.Count > 0;
            if (hasItems)
            {
                foreach (ItemModel item in state.Items)
                {
                    // The child element name is a catalog string followed by the Item name part.
                    writer.WriteStartElement(TextCatalog.GetString(47182) + AttributeNames.Item);
                    // The three kind checks are independent of each other, and an item of any
                    // other kind gets no type attribute at all.
                    if (item.Kind == ItemModel.SourceKind.Image)
                    {
                        writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.ImageType);
                    }
                    if (item.Kind == ItemModel.SourceKind.Video)
                    {
                        writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.VideoType);
                    }
                    if (item.Kind == ItemModel.SourceKind.Audio)
                    {
                        writer.WriteAttributeString(AttributeNames.Ellipsis, AttributeNames.AudioType);
                    }
                    // Each item's file goes through ResolveAssetPath, so every listed media file
                    // is recorded wherever it was found and gets a distinct written name.
                    fileName = ResolveAssetPath(item.Folder, item.FilePath);
                    writer.WriteAttributeString(AttributeNames.Path, fileName);
                    writer.WriteAttributeString(AttributeNames.Duration, item.Duration.ToString());
                    writer.WriteAttributeString(AttributeNames.Offset, item.Offset.ToString());
                    writer.WriteAttributeString(AttributeNames.Height, item.Height.ToString());
                    writer.WriteEndElement();
                }
            }
            // The parent closes only after the loop, which keeps every item element nested inside
            // it.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the loader style as one element of attributes, each attribute name joined from
        /// parts such as Loader plus Border plus Color. This method does not check style for null,
        /// so it must be non-null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteLayoutElement(LoaderStyle style)
        {
            writer.WriteStartElement(AttributeNames.abg + AttributeNames.Rakpio2Zyn);
            writer.WriteAttributeString(AttributeNames.Loader + AttributeNames.Color, style.ShadowColor.ToString());
            writer.WriteAttributeString(AttributeNames.Loader + AttributeNames.Border + AttributeNames.Color, style.BorderColor.ToString());
            writer.WriteAttributeString(AttributeNames.Loader + AttributeNames.Padding, style.BorderPadding.ToString());
            writer.WriteAttributeString(AttributeNames.Loader + AttributeNames.Thickness, style.StrokeWidth.ToString());
            writer.WriteAttributeString(AttributeNames.Track + AttributeNames.Length, style.TrackLength.ToString());
            writer.WriteAttributeString(AttributeNames.Track + AttributeNames.Color, style.BackgroundColor.ToString());
            // The two Trail plus Color attributes differ only by a catalog suffix. The suffix
            // keeps their names apart, because one element cannot carry the same attribute twice.
            writer.WriteAttributeString(AttributeNames.Trail + AttributeNames.Color + TextCatalog.GetString(47188), style.TrackColor.ToString());
            writer.WriteAttributeString(AttributeNames.Trail + AttributeNames.Color + TextCatalog.GetString(47194), style.StrokeColor.ToString());
            writer.WriteAttributeString(AttributeNames.Trail + AttributeNames.Length, style.TrailWidth.ToString());
            writer.WriteAttributeString(AttributeNames.Indicator + AttributeNames.Diameter, style.IndicatorSize.ToString());
            writer.WriteAttributeString(AttributeNames.Indicator + AttributeNames.Color, style.GlowColor.ToString());
            writer.WriteAttributeString(AttributeNames.Indicator + AttributeNames.Border + AttributeNames.Color, style.AccentBorderColor.ToString());
            writer.WriteAttributeString(AttributeNames.Indicator + AttributeNames.Padding, style.AccentBorderPadding.ToString());
            writer.WriteAttributeString(AttributeNames.Indicator + AttributeNames.Thickness, style.DotSpacing.ToString());
            writer.WriteAttributeString(AttributeNames.Dot + AttributeNames.Diameter, style.DotSize.ToString());
            writer.WriteAttributeString(AttributeNames.Speed + AttributeNames.Factor, style.SpeedFactor.ToString());
            writer.WriteAttributeString(AttributeNames.Arc + AttributeNames.Factor, style.ArcWidth.ToString());
            writer.WriteAttributeString(AttributeNames.Visual + AttributeNames.Visible, style.IsVisible.ToString());
            writer.WriteAttributeString(AttributeNames.Visual + AttributeNames.Track, style.IsAnimated.ToString());
            writer.WriteAttributeString(AttributeNames.Show + AttributeNames.Guide, style.ShowTrack.ToString());
            writer.WriteAttributeString(AttributeNames.Label, style.LabelText);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when the source or its name is null. The other string properties are not
        /// checked and are written even when null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteValueSource(ValueSource source)
        {
            if (source != null && source.Name != null)
            {
                writer.WriteStartElement(AttributeNames.ValueSource);
                writer.WriteAttributeString(AttributeNames.SourceName, source.Name);
                writer.WriteAttributeString(AttributeNames.Provider, source.Provider);
                writer.WriteAttributeString(AttributeNames.Query, source.Query);
                writer.WriteAttributeString(AttributeNames.Interval, source.Interval.ToString());
                writer.WriteAttributeString(AttributeNames.Enabled, source.IsEnabled.ToString());
                writer.WriteAttributeString(AttributeNames.Cached, source.IsCached.ToString());
                writer.WriteAttributeString(AttributeNames.Format, source.Format);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The caller chooses the element name, so one formula layout can serve several elements.
        /// This method does not check formula for null, so it must be non-null. Each numeric bound
        /// is paired with a label attribute whose name is the bound's name with Label appended.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteNamedElement(InverseFormula formula, string elementName)
        {
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString(AttributeNames.Inverted, formula.IsInverted.ToString());
            writer.WriteAttributeString(AttributeNames.State, ItemKind.GetStateLabel(formula.State));
            writer.WriteAttributeString(AttributeNames.Minimum, formula.Minimum.ToString());
            writer.WriteAttributeString(AttributeNames.Maximum, formula.Maximum.ToString());
            writer.WriteAttributeString(AttributeNames.Step, formula.Step.ToString());
            writer.WriteAttributeString(AttributeNames.Scale, formula.Scale.ToString());
            writer.WriteAttributeString(AttributeNames.Minimum + AttributeNames.Label, formula.MinimumLabel);
            writer.WriteAttributeString(AttributeNames.Maximum + AttributeNames.Label, formula.MaximumLabel);
            writer.WriteAttributeString(AttributeNames.Step + AttributeNames.Label, formula.StepLabel);
            writer.WriteAttributeString(AttributeNames.Scale + AttributeNames.Label, formula.ScaleLabel);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the name under which the file is written, and records where the file was found.
        /// Three places are tried in order: the full filePath, then folder, then each folder in
        /// ItemKind.RecentFiles. Folder and name are joined by plain string concatenation, so
        /// folder must end with a directory separator.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ResolveAssetPath(string folder, string filePath)
        {
            // filePath must not be null here: GetFileName would then return null, and the ToLower
            // call dereferences the result.
            string fileName = System.IO.Path.GetFileName(filePath);
            fileName = fileName.ToLower();
            string directory = System.IO.Path.GetDirectoryName(filePath);
            // First case: the file exists at its full path. That path is recorded exactly as
            // given, not lowercased, and the name then goes through the uniqueness check at the
            // end. For example, an existing C:\art\Logo.PNG records C:\art\Logo.PNG and yields
            // logo.png.
            if (System.IO.Directory.Exists(directory) && System.IO.File.Exists(filePath))
            {
                copiedPaths.Add(filePath);
            }
            else if (folder != null && System.IO.File.Exists(folder + fileName))
            {
                // A path already queued is not queued again; it keeps the name it was declared
                // under, so copiedPaths and declaredNames stay parallel.
                if (copiedPaths.Contains(folder + fileName))
                    return declaredNames[copiedPaths.IndexOf(folder + fileName)];
                else
                {
                    // When another file has already taken this name, the file is copied inside
                    // folder under a unique name, so the written name points at a real file. If
                    // the copy throws, the original name is restored, and the check at the end
                    // gives it a unique name again.
                    if (declaredNames.Contains(fileName))
                    {
                        string originalName = fileName;
                        fileName = MakeUniqueName(fileName);
                        try
                        {
                            System.IO.File.Copy(folder + originalName, folder + fileName);
                        }
                        catch
                        {
                            fileName = originalName;
                        }
                    }
                    // This add comes before the final declaredNames.Add, so both lists grow by one
                    // together and their indices stay matched.
                    copiedPaths.Add(folder + fileName);
                }
            }
            else
            {
                // Last case: the first folder in ItemKind.RecentFiles that holds a file of this
                // name is used, and the loop stops there.
                bool found = false;
                foreach (string recentFolder in ItemKind.RecentFiles)
                {
                    if (System.IO.File.Exists(recentFolder + fileName))
                    {
                        copiedPaths.Add(recentFolder + fileName);
                        found = true;
                        break;
                    }
                }
                // If no location holds the file, the lowercased name is returned without adding
                // anything to either list.
                if (!found)
                {
                    return fileName;
                }
            }
            // A name that is already declared is replaced by the variant MakeUniqueName builds
            // from it. For example, if logo.png is taken, that variant is both declared and
            // returned.
            if (declaredNames.Contains(fileName))
            {
                fileName = MakeUniqueName(fileName);
            }
            // Every path that reaches this line has added exactly one entry to copiedPaths, so
            // this add keeps the two lists aligned for the index lookup above.
            declaredNames.Add(fileName);
            return fileName;
        }
    }
}
