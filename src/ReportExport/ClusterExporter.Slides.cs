/*
 * Serializes a photo slide and a frame group into nested elements through the shared writer field,
 * and skips any object whose loaded flag is set. WritePhotoSlide opens one element and writes the
 * slide's settings as attributes. It then writes an optional document path, panel settings that
 * depend on the mode, at most one animation block with its bookmarks, and the slide's sub-objects.
 * Last, it walks the Animations list and sends each entry to a writer chosen by its exact runtime
 * type. WriteGroup follows the same pattern with fewer attributes and writes only its audio
 * children, after copying the group's bounds and derived timing onto each one. Each start element
 * is matched by one end element in the same method, so the helpers called in between write nested
 * content.
 */
using System.Windows;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using App.Strings;
using App.Tree;
using PhotoSlideshow;
using PathEditor;
using AnimationTimelines;
using FrameItems;
using Bitmaps;
using ShapeEntries;
using Overlays;
using TextEntries;
using Markers;
using Albums;
using AudioItems;

namespace ReportExport
{
    partial class ClusterExporter
    {
        /// <summary>
        /// Writes one photo slide element. NoInlining keeps the JIT from inlining this method, so
        /// it stays a separate frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WritePhotoSlide(PhotoSlide a)
        {
            // Nothing is written when isLoaded is true: the whole element and all its children are
            // skipped, and the caller gets no output for that slide.
            if (!(a.isLoaded))
            {
                writer.WriteStartElement(AttributeNames.Onv9M3mCo);
                // This attribute holds the category label for the slide's Mode, not the raw value.
                // Panel and Zoom below are likewise mapped through ItemKind label methods.
                writer.WriteAttributeString(AttributeNames.Ellipsis, ItemKind.GetCategoryLabel(a.Mode));
                writer.WriteAttributeString(AttributeNames.Name, a.titleText);
                writer.WriteAttributeString(AttributeNames.Bounds, a.Bounds.ToString());
                writer.WriteAttributeString(AttributeNames.Title, a.Title);
                writer.WriteAttributeString(AttributeNames.MaxTicks, a.MaxTicks.ToString());
                writer.WriteAttributeString(AttributeNames.AutoReverse, a.IsAutoReversed.ToString());
                writer.WriteAttributeString(AttributeNames.Locked, a.IsLocked.ToString());
                writer.WriteAttributeString(AttributeNames.Bounds2, a.Bounds2.ToString());
                // Some attribute names are built by joining two AttributeNames constants, here
                // Caption followed by Text, and the element uses the joined string as the name.
                writer.WriteAttributeString(AttributeNames.Caption + AttributeNames.Text, a.Caption);
                writer.WriteAttributeString(AttributeNames.Smooth, a.IsSmooth.ToString());
                writer.WriteAttributeString(AttributeNames.AccentColor, a.AccentColor.ToString());
                writer.WriteAttributeString(AttributeNames.Bold, a.IsBold.ToString());
                writer.WriteAttributeString(AttributeNames.HitTestVisible, a.IsHitTestVisible.ToString());
                writer.WriteAttributeString(AttributeNames.Enabled, a.IsEnabled.ToString());
                writer.WriteAttributeString(AttributeNames.Quality + AttributeNames.Level, a.qualityPercent.ToString());
                writer.WriteAttributeString(AttributeNames.Highlight, a.IsHighlighted.ToString());
                writer.WriteAttributeString(AttributeNames.ScaleX, a.ScaleX.ToString());
                writer.WriteAttributeString(AttributeNames.ScaleY, a.ScaleY.ToString());
                writer.WriteAttributeString(AttributeNames.Offset, a.Offset.ToString());
                writer.WriteAttributeString(AttributeNames.MarginLeft, a.MarginLeft.ToString());
                writer.WriteAttributeString(AttributeNames.Panel, ItemKind.GetFlagLabel(a.Panel));
                writer.WriteAttributeString(AttributeNames.Zoom, ItemKind.GetStateLabel(a.Zoom));
                writer.WriteAttributeString(AttributeNames.PrimaryFont, a.PrimaryFontName);
                writer.WriteAttributeString(AttributeNames.SecondaryFont, a.SecondaryFontName);
                writer.WriteAttributeString(AttributeNames.Header + AttributeNames.Option, a.HeaderFontName);
                writer.WriteAttributeString(AttributeNames.LeftPadding, a.LeftPadding.ToString());
                writer.WriteAttributeString(AttributeNames.SkewY, a.SkewY.ToString());
                writer.WriteAttributeString(AttributeNames.Border + AttributeNames.Width, a.BorderWidth.ToString());
                writer.WriteAttributeString(AttributeNames.Border + AttributeNames.Level, a.BorderRadius.ToString());
                writer.WriteAttributeString(AttributeNames.Collapsed, a.IsCollapsed.ToString());
                writer.WriteAttributeString(AttributeNames.Highlight + AttributeNames.Spacing, a.LineSpacing.ToString());
                writer.WriteAttributeString(AttributeNames.Pause + AttributeNames.State, a.IsPaused.ToString());
                writer.WriteAttributeString(AttributeNames.Running, a.IsRunning.ToString());
                writer.WriteAttributeString(AttributeNames.Freeze + AttributeNames.Option, a.IsFrozen.ToString());

                // The existence check joins documentPath and documentTitle by plain string
                // concatenation with no separator inserted, while ResolveAssetPath receives the
                // two parts separately. If the title is null or no file exists at the joined path,
                // the Document attribute is left out. It is written before any child element, so
                // it still belongs to the slide element.
                if (a.documentTitle != null && File.Exists(a.documentPath + a.documentTitle))
                {
                    var path = ResolveAssetPath(a.documentPath, a.documentTitle);
                    writer.WriteAttributeString(AttributeNames.Document, path);
                }

                // Left and right panel settings are written only in TriggerPGMTimer mode. Other
                // modes omit them even when the fields are set.
                if (a.Mode == PhotoSlide.DisplayMode.TriggerPGMTimer)
                {
                    WriteNamedElement(a.leftPanelSettings, AttributeNames.LeftPanel);
                    WriteNamedElement(a.rightPanelSettings, AttributeNames.RightPanel);
                }

                // At most one Animation element is written. opacityAnimation takes precedence when
                // it is set, Clock is used only when opacityAnimation is null, and with neither
                // the block is absent. Both branches write the same Repeat, Source and Elapsed
                // attributes before the animation content.
                if (a.opacityAnimation != null)
                {
                    writer.WriteStartElement(AttributeNames.Animation);
                    writer.WriteAttributeString(AttributeNames.Repeat, a.RepeatCount.ToString());
                    writer.WriteAttributeString(AttributeNames.Source, ItemKind.GetKindLabel(a.pageSource));
                    writer.WriteAttributeString(AttributeNames.Elapsed, a.elapsedTime.ToString());
                    WriteAnimation(a.opacityAnimation);
                    // Bookmarks are nested inside the Animation element only when isReady is true.
                    // An empty pageBookmarks list yields no Bookmark elements.
                    if (a.isReady)
                    {
                        foreach (var itm in a.pageBookmarks)
                        {
                            writer.WriteStartElement(AttributeNames.Bookmark);
                            // Each bookmark carries exactly one position attribute: Time for timed
                            // bookmarks, Frame for the rest.
                            if (itm.IsTimed)
                            {
                                writer.WriteAttributeString(AttributeNames.Time, itm.Time.ToString());
                            }
                            else
                            {
                                writer.WriteAttributeString(AttributeNames.Frame, itm.Frame.ToString());
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                else if (a.Clock != null)
                {
                    // This branch writes the same block as the one above, but passes the clock to
                    // WriteClock instead of WriteAnimation.
                    writer.WriteStartElement(AttributeNames.Animation);
                    writer.WriteAttributeString(AttributeNames.Repeat, a.RepeatCount.ToString());
                    writer.WriteAttributeString(AttributeNames.Source, ItemKind.GetKindLabel(a.pageSource));
                    writer.WriteAttributeString(AttributeNames.Elapsed, a.elapsedTime.ToString());

                    WriteClock(a.Clock);
                    if (a.isReady)
                    {
                        foreach (var itm in a.pageBookmarks)
                        {
                            writer.WriteStartElement(AttributeNames.Bookmark);
                            if (itm.IsTimed)
                            {
                                writer.WriteAttributeString(AttributeNames.Time, itm.Time.ToString());
                            }
                            else
                            {
                                writer.WriteAttributeString(AttributeNames.Frame, itm.Frame.ToString());
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }

                // The intro storyboard is written only when it exists and has at least one child,
                // so an empty storyboard produces no element.
                if (a.IntroStoryboard != null && a.IntroStoryboard.Children.Count > 0)
                {
                    WriteStoryboard(a.IntroStoryboard);
                }
                // These four sub-objects are handed to their writers unconditionally, and each
                // helper decides what a null value produces.
                WriteDescriptor(a.Descriptor);
                WriteFileReference(a.pageMargin);
                WriteLayoutElement(a.watermark);
                WriteConnectorElement(a.styleSheet);
                // The input gate is exported only in TriggerVirtualSet mode.
                if (a.Mode == PhotoSlide.DisplayMode.TriggerVirtualSet)
                {
                    WriteInputGate(a.InputGate);
                }

                // Entries are matched by exact runtime type with GetType() == typeof(...), so a
                // subclass of one of these types, or any other type, is skipped without output.
                // Because each check compares an exact type, at most one branch runs per entry,
                // even though the checks are not chained with else.
                foreach (var itm in a.Animations)
                {
                    if (itm.GetType() == typeof(BitmapItem))
                    {
                        var stbd = (BitmapItem)itm;
                        if (!stbd.IsExcluded)
                        {
                            WriteTransformedElement((BitmapItem)itm);
                        }
                    }
                    if (itm.GetType() == typeof(FourthGroupEntry))
                    {
                        var pecl = (FourthGroupEntry)itm;
                        // The exclusion flag is read through the OverlayItem cast here and through
                        // the ElementItem cast for FifthGroupEntry below. Excluded entries are
                        // left out of the export.
                        if (!((OverlayItem)pecl).IsExcluded)
                        {
                            WriteFourthGroupEntry((FourthGroupEntry)itm);
                        }
                    }
                    if (itm.GetType() == typeof(FifthGroupEntry))
                    {
                        var splt = (FifthGroupEntry)itm;
                        if (!((ElementItem)splt).IsExcluded)
                        {
                            WriteFifthGroupEntry((FifthGroupEntry)itm);
                        }
                    }
                    if (itm.GetType() == typeof(PhotoAlbum))
                    {
                        var dblani = (PhotoAlbum)itm;
                        if (!dblani.IsExcluded)
                        {
                            WriteVisual((PhotoAlbum)dblani);
                        }
                    }
                    if (itm.GetType() == typeof(PathNode))
                    {
                        var dblani = (PathNode)itm;
                        // Path nodes are filtered by IsDegenerate rather than by an exclusion
                        // flag.
                        if (!dblani.IsDegenerate)
                        {
                            WriteCanvasItem((PathNode)itm);
                        }
                    }
                }

                // Closes the slide element, so everything the helpers wrote above sits inside it.
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one frame group element. Like WritePhotoSlide, it is kept from inlining and
        /// writes nothing when IsLoaded is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteGroup(FrameItem a)
        {
            if (!(a.IsLoaded))
            {

                // A group element carries only name, bounds, hit-test and enabled attributes, plus
                // the document attribute when the file exists.
                writer.WriteStartElement(AttributeNames.Group);
                writer.WriteAttributeString(AttributeNames.Name, a.Name);
                writer.WriteAttributeString(AttributeNames.Bounds, a.Bounds.ToString());
                writer.WriteAttributeString(AttributeNames.HitTestVisible, a.IsHitTestVisible.ToString());
                writer.WriteAttributeString(AttributeNames.Enabled, a.IsEnabled.ToString());

                // The existence test works as it does for slides: path and title are concatenated
                // directly, and the resolved path is written only when a file is found there.
                if (a.DocumentTitle != null && File.Exists(a.DocumentPath + a.DocumentTitle))
                {
                    var path = ResolveAssetPath(a.DocumentPath, a.DocumentTitle);
                    writer.WriteAttributeString(AttributeNames.Document, path);
                }

                // The animation choice matches the slide case: OpacityAnimation first, Clock only
                // as a fallback, and bookmarks only when IsReady is true.
                if (a.OpacityAnimation != null)
                {
                    writer.WriteStartElement(AttributeNames.Animation);
                    writer.WriteAttributeString(AttributeNames.Repeat, a.RepeatCount.ToString());
                    writer.WriteAttributeString(AttributeNames.Source, ItemKind.GetKindLabel(a.PageSource));
                    writer.WriteAttributeString(AttributeNames.Elapsed, a.ElapsedTime.ToString());
                    WriteAnimation(a.OpacityAnimation);
                    if (a.IsReady)
                    {
                        foreach (var itm in a.Bookmarks)
                        {
                            writer.WriteStartElement(AttributeNames.Bookmark);
                            if (itm.IsTimed)
                            {
                                writer.WriteAttributeString(AttributeNames.Time, itm.Time.ToString());
                            }
                            else
                            {
                                writer.WriteAttributeString(AttributeNames.Frame, itm.Frame.ToString());
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                else if (a.Clock != null)
                {
                    writer.WriteStartElement(AttributeNames.Animation);
                    writer.WriteAttributeString(AttributeNames.Repeat, a.RepeatCount.ToString());
                    writer.WriteAttributeString(AttributeNames.Source, ItemKind.GetKindLabel(a.PageSource));
                    writer.WriteAttributeString(AttributeNames.Elapsed, a.ElapsedTime.ToString());
                    WriteClock(a.Clock);
                    if (a.IsReady)
                    {
                        foreach (var itm in a.Bookmarks)
                        {
                            writer.WriteStartElement(AttributeNames.Bookmark);
                            if (itm.IsTimed)
                            {
                                writer.WriteAttributeString(AttributeNames.Time, itm.Time.ToString());
                            }
                            else
                            {
                                writer.WriteAttributeString(AttributeNames.Frame, itm.Frame.ToString());
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }

                // The descriptor is written before the children, so it comes first inside the
                // group element.
                WriteDescriptor(a.Descriptor);
                // Only children whose exact type is AudioItem are exported. Every other entry in
                // Children produces no output.
                foreach (var itm in a.Children)
                {
                    if (itm.GetType() == typeof(AudioItem))
                    {
                        var pvtn = (AudioItem)itm;
                        // Before each child is written, its Bounds is replaced by the group's, and
                        // its Timing is rebuilt from the group's Timing by
                        // LayoutHelper.BuildTiming. These assignments change the child objects
                        // themselves, so the new values remain after the export returns.
                        pvtn.Bounds = a.Bounds;
                        pvtn.Timing = LayoutHelper.BuildTiming(a.Timing, pvtn);
                        WriteBranch((AudioItem)itm);
                    }
                }
                // Closes the group element opened at the start of the method, so the descriptor
                // and audio children sit inside it.
                writer.WriteEndElement();
            }
        }
    }
}
