/*
 * Loads a project document into the canvas and timeline, and merges items from a second document
 * into the one already loaded. OpenDocument gets a loader from PickDocument and passes its records
 * to RenderGroups, which adds a Sequencer segment per record and renders each child through
 * RenderBlock. InitializeGroupItem prepares a box and calls AttachItem for each nested item.
 * ReparentSelection reads a second file without clearing the canvas, builds a Merging.MergePlan
 * against the records kept in handDR2n2Q, and moves items into existing records, boxes or new
 * records. The handDR2n2Q list is shared state: OpenDocument fills it, and ReparentSelection
 * returns at once while it is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CanvasEditor
{
    partial class EditorWindow : System.Windows.Window
    {
        /// <summary>
        /// Branches on the exact runtime type of item, so a subclass of a listed type matches no
        /// branch, and an unlisted type attaches nothing. Each branch resets the item, builds a
        /// gray and steel-blue border of the item's Bounds size at Bounds.X and Bounds.Y, attaches
        /// its visibility entries, and reserves a slot in child's panel. It then adds the item to
        /// the canvas and main timeline and places its nested content.
        /// </summary>
        void AttachItem(MediaViewer.BoxItem child, object item)
        {
            // A null box or item returns without attaching anything.
            if (child == null || item == null) return;

            if (item.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                var a = (PhotoSlideshow.PhotoSlide)item;
                a.ResetState();
                // The border has to be created before SetLeft and SetTop, because they position
                // this border.
                a.Target = App.Tree.ItemKind.CreateItemBorder(a, Brushes.Gray, Brushes.SteelBlue, new System.Windows.Size(a.Bounds.Width, a.Bounds.Height));
                Canvas.SetLeft(a.Target, a.Bounds.X);
                Canvas.SetTop(a.Target, a.Bounds.Y);

                // BuildVisibilityEntries can return null, so entries go onto OverlayCanvas only
                // when a list comes back.
                a.pageQueue = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(a.IntroStoryboard, a);
                if (a.pageQueue != null)
                    AttachVisibilityEntries(a.pageQueue, OverlayCanvas);

                // The slot spans the panel's full LayoutWidth and is always 20 high.
                BoardLayout.ClipControl sz = Sequencer.Arrange(a, child.Panel.LayoutWidth);
                child.Panel.SetSlot(sz, new System.Windows.Size(child.Panel.LayoutWidth, 20));

                AddToCanvas(a);

                MainTimeline.AddEntry(a);

                // Leaves ActiveTool at Item; callers set it back to Group before each further item
                // they attach.
                ActiveTool = App.Tree.ItemKind.DisplayMode.Item;

                // Half the renderer width is passed to PlaceItem; a LayoutWidth of 640 gives 320.
                var ph = a.pageRenderer.LayoutWidth / 2d;
                foreach (var i in a.Animations)
                {
                    // Path nodes build their shape and go through AddPathNode; every other
                    // animation goes through PlaceItem.
                    if (i.GetType() == typeof(PathEditor.PathNode))
                    {
                        var b = (PathEditor.PathNode)i;
                        b.BuildShape();
                        AddPathNode(b);
                    }
                    else
                    {
                        PlaceItem(i, a.pageRenderer, a.annotations, ph);
                    }
                }
            }

            // Same steps as the slideshow branch, plus PreviewPlayer registration and a second
            // pass over DeferredItems into FooterPanel.
            if (item.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                var a = (AnimatedLayout.EffectHostBase)item;
                a.ResetState();
                a.Element = App.Tree.ItemKind.CreateItemBorder(a, Brushes.Gray, Brushes.SteelBlue, new System.Windows.Size(a.Bounds.Width, a.Bounds.Height));
                Canvas.SetLeft(a.Element, a.Bounds.X);
                Canvas.SetTop(a.Element, a.Bounds.Y);

                a.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(a.MainStoryboard, a);
                if (a.VisibilityEntries != null)
                    AttachVisibilityEntries(a.VisibilityEntries, OverlayCanvas);

                BoardLayout.ClipControl sz = Sequencer.Arrange(a, child.Panel.LayoutWidth);
                child.Panel.SetSlot(sz, new System.Windows.Size(child.Panel.LayoutWidth, 20));

                AddToCanvas(a);

                MainTimeline.AddEntry(a);

                // This is the only branch that registers the item with PreviewPlayer.
                PreviewPlayer.Register(a);

                ActiveTool = App.Tree.ItemKind.DisplayMode.Item;

                var ph = a.Renderer.LayoutWidth / 2d;
                foreach (var i in a.Animators)
                {
                    if (i.GetType() == typeof(PathEditor.PathNode))
                    {
                        var b = (PathEditor.PathNode)i;
                        b.BuildShape();
                        AddPathNode(b);
                    }
                    else
                    {
                        PlaceItem(i, a.Renderer, a.Notes, ph);
                    }
                }

                // The footer width is used whole, not halved, both for CreateClip and for each
                // slot's width.
                var fh = a.FooterPanel.LayoutWidth;
                foreach (var i in a.DeferredItems)
                {
                    // Because each check is an exact type match, at most one of these four blocks
                    // runs per item, and items of other types are skipped.
                    if (i.GetType() == typeof(Bitmaps.BitmapItem))
                    {
                        var b = (Bitmaps.BitmapItem)i;
                        b.ResetState();
                        AddBitmapItem(b);
                        BoardLayout.ClipControl sz2 = PreviewPlayer.CreateClip(b, fh);
                        a.FooterPanel.SetSlot(sz2, new System.Windows.Size(fh, 20));
                    }

                    if (i.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                    {
                        var b = (ShapeEntries.FourthGroupEntry)i;
                        b.ResetState();
                        AddFourthEntry(b);
                        BoardLayout.ClipControl sz2 = PreviewPlayer.CreateClip(b, fh);
                        a.FooterPanel.SetSlot(sz2, new System.Windows.Size(fh, 20));
                    }

                    if (i.GetType() == typeof(TextEntries.FifthGroupEntry))
                    {
                        var b = (TextEntries.FifthGroupEntry)i;
                        b.ResetState();
                        AddFifthEntry(b);
                        BoardLayout.ClipControl sz2 = PreviewPlayer.CreateClip(b, fh);
                        a.FooterPanel.SetSlot(sz2, new System.Windows.Size(fh, 20));
                    }

                    // Deferred path nodes get their shape and are added, but take no footer slot.
                    if (i.GetType() == typeof(PathEditor.PathNode))
                    {
                        var b = (PathEditor.PathNode)i;
                        b.BuildShape();
                        AddPathNode(b);
                    }
                }
            }

            // Frame items have no path-node check: every entry in Items goes through PlaceItem.
            if (item.GetType() == typeof(FrameItems.FrameItem))
            {
                var a = (FrameItems.FrameItem)item;
                a.ResetState();
                a.Border = App.Tree.ItemKind.CreateItemBorder(a, Brushes.Gray, Brushes.SteelBlue, new System.Windows.Size(a.Bounds.Width, a.Bounds.Height));
                Canvas.SetLeft(a.Border, a.Bounds.X);
                Canvas.SetTop(a.Border, a.Bounds.Y);

                a.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(a.MainStoryboard, a);
                if (a.VisibilityEntries != null)
                    AttachVisibilityEntries(a.VisibilityEntries, OverlayCanvas);

                BoardLayout.ClipControl sz = Sequencer.Arrange(a, child.Panel.LayoutWidth);
                child.Panel.SetSlot(sz, new System.Windows.Size(child.Panel.LayoutWidth, 20));

                AddToCanvas(a);

                MainTimeline.AddEntry(a);

                ActiveTool = App.Tree.ItemKind.DisplayMode.Item;

                var ph = a.Renderer.LayoutWidth / 2d;
                foreach (var i in a.Items)
                {
                    PlaceItem(i, a.Renderer, a.Notes, ph);
                }
            }

            // Label items follow the same steps as frame items.
            if (item.GetType() == typeof(LabelItems.LabelItem))
            {
                var a = (LabelItems.LabelItem)item;
                a.ResetState();
                a.Border = App.Tree.ItemKind.CreateItemBorder(a, Brushes.Gray, Brushes.SteelBlue, new System.Windows.Size(a.Bounds.Width, a.Bounds.Height));
                Canvas.SetLeft(a.Border, a.Bounds.X);
                Canvas.SetTop(a.Border, a.Bounds.Y);

                a.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(a.MainStoryboard, a);
                if (a.VisibilityEntries != null)
                    AttachVisibilityEntries(a.VisibilityEntries, OverlayCanvas);

                BoardLayout.ClipControl sz = Sequencer.Arrange(a, child.Panel.LayoutWidth);
                child.Panel.SetSlot(sz, new System.Windows.Size(child.Panel.LayoutWidth, 20));

                AddToCanvas(a);

                MainTimeline.AddEntry(a);

                ActiveTool = App.Tree.ItemKind.DisplayMode.Item;

                var ph = a.Renderer.LayoutWidth / 2d;
                foreach (var i in a.Items)
                {
                    PlaceItem(i, a.Renderer, a.Notes, ph);
                }
            }
        }

        /// <summary>
        /// Builds visibility entries with a null storyboard, then adds a track block for h and box
        /// before attaching each of box.Items2. ActiveTool is set to Group before every item
        /// because AttachItem leaves it at Item.
        /// </summary>
        void InitializeGroupItem(TaskScheduling.ImageItem h, MediaViewer.BoxItem box)
        {
            box.ResetState();
            box.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(null, box);
            if (box.VisibilityEntries != null)
                AttachVisibilityEntries(box.VisibilityEntries, OverlayCanvas);
            Sequencer.AddTrackBlock(h, box);
            foreach (var i in box.Items2)
            {
                ActiveTool = App.Tree.ItemKind.DisplayMode.Group;
                AttachItem(box, i);
            }
        }

        /// <summary>
        /// A null list is a no-op. Each record gets its segment before any of its children are
        /// rendered, and ActiveTool is reset to Group before each child.
        /// </summary>
        void RenderGroups(List<TaskScheduling.ImageItem> list)
        {
            if (list == null) return;
            foreach (var h in list)
            {
                Sequencer.AddSegment(h);
                foreach (var i in h.Children)
                {
                    ActiveTool = App.Tree.ItemKind.DisplayMode.Group;
                    RenderBlock(h, i);
                }
            }
        }

        /// <summary>
        /// Returns null when the dialog is cancelled or the file does not load. With OnlyRead
        /// false, the canvas is cleared and the path and menu header are recorded; with OnlyRead
        /// true, both are left as they were. loaderOption is passed straight to PackageLoader.
        /// </summary>
        PackageReader.PackageLoader PickDocument(bool OnlyRead, bool loaderOption)
        {
            var dialog = new System.Windows.Forms.OpenFileDialog();
            //設定下拉決定檔案類別
            dialog.Filter = Strings2.TextCatalog.GetText(5058);
            dialog.FilterIndex = 1;
            //一次可否讀多個檔案
            dialog.Multiselect = false;
            //檔案是否為唯讀，並列入檢查
            dialog.ReadOnlyChecked = false;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The canvas is cleared before the loader is checked, so a file that fails to load
                // still leaves an empty canvas.
                if (!OnlyRead) ResetCanvas();
                var loader = new PackageReader.PackageLoader(dialog.FileName, loaderOption);
                if (!loader.IsLoaded)
                {
                    // Any failure reported by IsLoaded is shown as a version mismatch.
                    App.Tree.ItemKind.ProgressBar.ShowError(NoticeStrips.ErrorCatalog.ErrorKind.VersionMismatch);
                    //工程檔案版本錯誤無法開啟
                    return null;
                }
                else
                {
                    if (!OnlyRead)
                    {
                        currentFilePath = dialog.FileName;
                        fileMenuItem2.Header = SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.RecentFiles) + Strings2.TextCatalog.GetText(5194) + System.IO.Path.GetFileName(dialog.FileName);
                    }

                    // The menu item is enabled after any successful load, including a read-only
                    // one.
                    fileMenuItem2.IsEnabled = true;
                    return loader;
                }
            }

            return null;
        }

        void OpenDocument()
        {
            // Layout helper state is reset before a file is even chosen, so a cancelled dialog
            // still clears it.
            AnimationTimelines.LayoutHelper.ResetAll();
            var zq = PickDocument(false, true);
            if (zq == null) return;
            App.Tree.ItemKind.CurrentPlayhead = zq.Metadata;
            App.Tree.ItemKind.Time = zq.Config;

            // The notice flag stays set while groups are rendered and the layout is refreshed.
            App.Tree.ItemKind.IsNoticeShown = true;

            RenderGroups(zq.Records);

            Sequencer.RefreshLayout();

            App.Tree.ItemKind.IsNoticeShown = false;

            App.Tree.ItemKind.IsFullScreen = false;

            // fileSaver gets the Sequencer only after RefreshLayout has run.
            fileSaver.H5mJp30sD(Sequencer);

            // Keeps these records as the base that later ReparentSelection calls merge into.
            handDR2n2Q = zq.Records;

            // The title is built from the app name, the base title and the file name of
            // currentFilePath.
            Title = App.Strings.AttributeNames.AppName + Strings2.TextCatalog.GetText(5200) + baseTitle + Strings2.TextCatalog.GetText(5206) + System.IO.Path.GetFileName(currentFilePath);
        }

        /// <summary>
        /// Returns the window to an empty document: title without a file name, no path, menu item
        /// disabled with its default header, and a cleared canvas.
        /// </summary>
        void ResetDocument2()
        {
            Title = App.Strings.AttributeNames.AppName + Strings2.TextCatalog.GetText(5216) + baseTitle;
            currentFilePath = null;
            fileMenuItem2.IsEnabled=false;
            fileMenuItem2.Header = App.Strings.AttributeNames.RecentFiles;
            ResetCanvas();
            App.Tree.ItemKind.IsFullScreen = false;
        }

        void ReparentSelection()
        {
            if (handDR2n2Q == null || handDR2n2Q.Count < 1) return;
            try
            {
                AnimationTimelines.LayoutHelper.ResetAll();
                // Read-only pick, so the canvas and currentFilePath stay as they are.
                var zq = PickDocument(true, false);
                if (zq == null) return;

                App.Tree.ItemKind.IsNoticeShown = true;

                // Plan entries fall into three kinds, each handled in its own pass: entries whose
                // payload is the plan itself, entries marked done, and the rest.
                var plan = new Merging.MergePlan(handDR2n2Q, zq.Records);
                if (plan.HasChanges)
                {
                    var memPa = new List<TaskScheduling.ImageItem>();

                    // First pass: only entries that are neither plan-owned nor done. Their History
                    // items are moved into an existing record or box.
                    foreach (var i in plan.Entries)
                    {
                        if (i.Payload == (object)plan) continue;
                        if (i.IsDone) continue;

                        if (i.Payload.GetType() == typeof(TaskScheduling.ImageItem))
                        {
                            var target = (TaskScheduling.ImageItem)i.Payload;
                            // History is walked from last to first; with three items, indexes 2, 1
                            // and 0 are rendered and appended in that order. Each moved item is
                            // then taken out of the read records.
                            for (int n = i.History.Count - 1; n >= 0; n--)
                            {
                                var moved = i.History[n];
                                ActiveTool = App.Tree.ItemKind.DisplayMode.Group;
                                RenderBlock(target, moved);
                                target.Children.Add(moved);
                                foreach (var yy in zq.Records)
                                {
                                    // A record that holds the item directly loses it there, and
                                    // its boxes are not searched; otherwise each box child's
                                    // Items2 is searched.
                                    if (yy.Children.Contains(moved))
                                    {
                                        yy.Children.Remove(moved);
                                    }
                                    else
                                    {
                                        foreach (var c in yy.Children)
                                        {
                                            if (c.GetType() == typeof(MediaViewer.BoxItem))
                                            {
                                                var box = (MediaViewer.BoxItem)c;
                                                if (box.Items2.Contains(moved)) box.Items2.Remove(moved);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (i.Payload.GetType() == typeof(MediaViewer.BoxItem))
                        {
                            // Box targets take the moved item through AttachItem and Items2
                            // instead of RenderBlock and Children, with the same removal from the
                            // read records.
                            var target = (MediaViewer.BoxItem)i.Payload;
                            for (int n = i.History.Count - 1; n >= 0; n--)
                            {
                                var moved = i.History[n];
                                ActiveTool = App.Tree.ItemKind.DisplayMode.Group;
                                AttachItem(target, moved);
                                target.Items2.Add(moved);
                                foreach (var yy in zq.Records)
                                {
                                    if (yy.Children.Contains(moved))
                                    {
                                        yy.Children.Remove(moved);
                                    }
                                    else
                                    {
                                        foreach (var c in yy.Children)
                                        {
                                            if (c.GetType() == typeof(MediaViewer.BoxItem))
                                            {
                                                var box = (MediaViewer.BoxItem)c;
                                                if (box.Items2.Contains(moved)) box.Items2.Remove(moved);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Second pass: for done entries on a record, History[0] is cast to a box,
                    // initialized and added to the stored record whose reference matches the
                    // payload.
                    foreach (var i in plan.Entries)
                    {
                        if (!i.IsDone) continue;
                        if (i.Payload.GetType() != typeof(TaskScheduling.ImageItem)) continue;
                        foreach (var rs in handDR2n2Q)
                        {
                            // Matching is by reference, not by value.
                            if ((object)rs == (object)i.Payload)
                            {
                                var yyy = (MediaViewer.BoxItem)i.History[0];
                                InitializeGroupItem(rs, yyy);
                                rs.Children.Add(yyy);
                                foreach (var yy in zq.Records)
                                {
                                    // Only direct children of the read records are searched here
                                    // for the box being moved.
                                    if (yy.Children.Contains(yyy)) yy.Children.Remove(yyy);
                                }
                            }
                        }
                    }

                    // Third pass: History[0] of each plan-owned entry is a whole record. It is
                    // taken out of the read records and added both to memPa and to the stored
                    // list.
                    foreach (var i in plan.Entries)
                    {
                        if (i.Payload != (object)plan) continue;
                        var group = (TaskScheduling.ImageItem)i.History[0];
                        if (zq.Records.Contains(group)) zq.Records.Remove(group);
                        memPa.Add(group);
                        handDR2n2Q.Add(group);
                    }

                    // Only the records added in the third pass are rendered here; items moved in
                    // the first two passes were rendered as they moved.
                    RenderGroups(memPa);
                }
            }
            catch (Exception e)
            {
                // The exception message is shown, and the refresh steps below still run after the
                // catch. The return on a null pick exits before them.
                MessageBox.Show(Strings2.TextCatalog.GetText(5222) + e.Message);
            }
            Sequencer.RefreshLayout();

            App.Tree.ItemKind.IsNoticeShown = false;

            // This sets IsFullScreen to true, while OpenDocument and ResetDocument2 set it to
            // false.
            App.Tree.ItemKind.IsFullScreen = true;

            fileSaver.H5mJp30sD(Sequencer);
        }
    }
}
