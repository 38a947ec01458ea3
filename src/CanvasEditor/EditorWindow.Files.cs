/*
 * Handles saving, loading, opening and closing of the editor's diagram in the EditorWindow partial
 * class. ItemKind.IsFullScreen acts as the unsaved-state flag: LoadDiagram sets it after an
 * import, RefreshDiagram and ResetDocument clear it, and ConfirmClose, OpenFile and
 * HandleWindowClosing ask Yes/No/Cancel while it is set. To save, they call SaveAs when no
 * currentFilePath exists yet and RefreshDiagram otherwise. A second Save/Discard/Cancel prompt
 * depends only on dragRouter.HasChanges. RefreshDiagram stops the running annotations and then
 * hands the Sequencer's segments and currentFilePath to a ClusterExporter, and SaveAs relies on it
 * to write once a path is chosen.
 */
namespace CanvasEditor
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using App.Board;
    using App.Strings;
    using App.Tree;
    using AnimatedLayout;
    using AnimationTimelines;
    using BoardLayout;
    using LabelItems;
    using MediaViewer;
    using PathEditor;
    using PhotoSlideshow;
    using ReportExport;
    using SettingsLookup;
    using TaskScheduling;
    using ShutdownLogs;
    using Albums;
    using Dialogs;

    #region CanvasEditor.EditorWindow
    internal partial class EditorWindow : Window
    {
        #region Methods
        /// <summary>
        /// Writes the current diagram to currentFilePath, and does nothing while that path is null,
        /// so it has an effect only after a path exists. First it clears the unsaved flag, stops
        /// and rewinds the Sequencer, and halts the annotations on every matching slide, effect
        /// host and album. Only then does it construct the exporter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshDiagram()
        {
            if (!(currentFilePath != null)) { }
            else {
                // Clearing the flag here is what lets SaveAs, ConfirmClose, OpenFile and
                // HandleWindowClosing treat the document as saved after this call.
                ItemKind.IsFullScreen = false;
                Sequencer.Stop();
                Sequencer.Rewind();
                // Types are compared with GetType() == typeof(...), so only children whose runtime
                // type is exactly BoxItem, PhotoSlide or EffectHostBase are visited, and derived
                // types fall through every branch. BoxItem contents are searched one level deep.
                // Albums are reached only through a slide's Animations or a host's Animators.
                foreach (ImageItem segment in Sequencer.ButtonModels)
                {
                    foreach (object child in segment.Children)
                    {
                        if (child.GetType() == typeof(BoxItem))
                        {
                            foreach (object item in ((BoxItem)child).Items2)
                            {
                                if (item.GetType() == typeof(PhotoSlide))
                                {
                                    PhotoSlide slide = (PhotoSlide)item;
                                    LayoutHelper.StopAll(slide.annotations);
                                    foreach (object animation in slide.Animations)
                                    {
                                        if (animation.GetType() == typeof(PhotoAlbum))
                                        {
                                            PhotoAlbum album = (PhotoAlbum)animation;
                                            LayoutHelper.StopAll(album.Annotations);
                                        }
                                    }
                                }
                                // Each box item is tested against both types separately; because
                                // the comparison is exact, an item matches at most one of them.
                                if (item.GetType() == typeof(EffectHostBase))
                                {
                                    EffectHostBase host = (EffectHostBase)item;
                                    LayoutHelper.StopAll(host.Annotations);
                                    foreach (object animation in host.Animators)
                                    {
                                        if (animation.GetType() == typeof(PhotoAlbum))
                                        {
                                            PhotoAlbum album = (PhotoAlbum)animation;
                                            LayoutHelper.StopAll(album.Annotations);
                                        }
                                    }
                                }
                            }
                        }
                        if (child.GetType() == typeof(PhotoSlide))
                        {
                            PhotoSlide slide = (PhotoSlide)child;
                            LayoutHelper.StopAll(slide.annotations);
                            foreach (object item in slide.Animations)
                            {
                                if (item.GetType() == typeof(PhotoAlbum))
                                {
                                    PhotoAlbum album = (PhotoAlbum)item;
                                    LayoutHelper.StopAll(album.Annotations);
                                }
                            }
                        }
                        if (child.GetType() == typeof(EffectHostBase))
                        {
                            EffectHostBase host = (EffectHostBase)child;
                            LayoutHelper.StopAll(host.Annotations);
                            foreach (object item in host.Animators)
                            {
                                if (item.GetType() == typeof(PhotoAlbum))
                                {
                                    PhotoAlbum album = (PhotoAlbum)item;
                                    LayoutHelper.StopAll(album.Annotations);
                                }
                            }
                        }
                    }
                }
                // If the secondary timeline shows an album (held in its Tag) that belongs to the
                // canvas in MainCanvas.Tag, the album element is moved back to its stored Position
                // for the export and then reset to 0,0. For example, Position (120, 40) is
                // exported at left 120, top 40 and shown again at 0,0. The other branches export
                // without moving any element.
                if (SecondaryTimeline.Visibility == Visibility.Visible && SecondaryTimeline.Tag != null)
                {
                    PhotoAlbum album = (PhotoAlbum)SecondaryTimeline.Tag;
                    if (MainCanvas.Tag == ((object)album.HostCanvas))
                    {
                        Canvas.SetLeft((UIElement)album.Element, album.Position.X);
                        Canvas.SetTop((UIElement)album.Element, album.Position.Y);
                        // Only the constructor is called, and the instance is not used after
                        // construction.
                        ClusterExporter exporter = new ClusterExporter(Sequencer.ButtonModels, currentFilePath);
                        Canvas.SetLeft((UIElement)album.Element, 0.0d);
                        Canvas.SetTop((UIElement)album.Element, 0.0d);
                    }
                    else
                    {
                        ClusterExporter exporter = new ClusterExporter(Sequencer.ButtonModels, currentFilePath);
                    }
                }
                else
                {
                    ClusterExporter exporter = new ClusterExporter(Sequencer.ButtonModels, currentFilePath);
                }
            }
        }

        /// <summary>
        /// Asks for a destination file. On OK or Yes it adopts the chosen name as currentFilePath,
        /// shows it in the save menu item and the title, and writes through RefreshDiagram. On any
        /// other result nothing changes, so a currentFilePath that was null stays null, and callers
        /// test that to detect a cancelled Save As.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveAs()
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // The filter text comes from TextCatalog entry 5270, and FilterIndex 1 selects its
            // first filter pair.
            dialog.Filter = TextCatalog.GetString(5270);
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            if (!(result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes))
            {
            }
            else
            {
                // The path must be set before RefreshDiagram runs, because that method returns
                // without writing while the path is null.
                currentFilePath = dialog.FileName;
                // The header shows the localized save label, a separator string and only the file
                // name: a chosen path C:\work\plan gives just plan.
                fileMenuItem2.Header = PropertyPaths.LookupKeyField(AttributeNames.SaveMenuKey) + TextCatalog.GetString(5302) + Path.GetFileName(dialog.FileName);
                fileMenuItem2.IsEnabled = true;
                RefreshDiagram();
                Title = AttributeNames.AppTitle + TextCatalog.GetString(5308) + baseTitle + TextCatalog.GetString(5314) + Path.GetFileName(currentFilePath);
            }
        }

        /// <summary>
        /// Returns the window to an untitled state. It clears the canvas, removes the file name
        /// from the save menu header and the title, and clears the unsaved flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetDocument()
        {
            ResetCanvas();
            fileMenuItem2.Header = PropertyPaths.LookupKeyField(AttributeNames.SaveMenuKey);
            ItemKind.IsFullScreen = false;
            Title = AttributeNames.AppTitle + TextCatalog.GetString(5324) + baseTitle;
        }

        /// <summary>
        /// Runs the close sequence from the editor's own command. Up to two prompts can each abort
        /// the close: the first covers the unsaved flag, the second pending dragRouter changes.
        /// Once both are passed, it creates a ShutdownLog and calls Close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfirmClose()
        {
            if (!(ItemKind.IsFullScreen))
            {
            }
            else
            {
                PercentFormula dialog = new PercentFormula(new Rect(0, 0, 550, 130), AttributeNames.UnsavedChangesMessage, PercentFormula.DialogIcon.Warning, PercentFormula.DialogButtons.YesNoCancel);
                dialog.ShowDialog();
                if (dialog.IsCancelled)
                {
                    return;
                }
                if (!(dialog.IsConfirmed))
                {
                }
                else
                {
                    // With no file yet, Yes means Save As. If that dialog is cancelled, the path
                    // stays null and the whole close is abandoned with the flag still set.
                    if (!(currentFilePath != null))
                    {
                        SaveAs();
                        if (currentFilePath == null)
                        {
                            return;
                        }
                    }
                    else
                    {
                        RefreshDiagram();
                    }
                }
                // The flag is cleared after Yes or No, unless Save As was cancelled.
                ItemKind.IsFullScreen = false;
            }
            // This stage runs whatever the first prompt's answer was, so a user who declined to
            // save the diagram is still asked about router changes. Save commits them through
            // SaveChanges, and Discard goes straight on to the close.
            if (!(dragRouter.HasChanges()))
            {
            }
            else
            {
                PercentFormula dialog = new PercentFormula(new Rect(0, 0, 550, 130), AttributeNames.UnsavedChangesMessage, PercentFormula.DialogIcon.Warning, PercentFormula.DialogButtons.SaveDiscardCancel);
                dialog.ShowDialog();
                if (dialog.IsCancelled)
                {
                    return;
                }
                if (!(dialog.IsConfirmed))
                {
                }
                else
                {
                    dragRouter.SaveChanges();
                }
            }
            // ShutdownLog is built from lastDialogResult and not referenced again. Because the
            // flag is already cleared when Close runs, a later check such as HandleWindowClosing's
            // first prompt finds nothing unsaved.
            var log = new ShutdownLog(lastDialogResult);
            Close();
        }

        /// <summary>
        /// Imports segments through the modal PowerFormula dialog, minimizing the main window while
        /// it is open and restoring it afterwards. Each imported item's visuals are then rebuilt on
        /// the canvas, the main timeline and the Sequencer lanes. A null or empty ImportedItems
        /// list leaves everything untouched. Otherwise the imported content ends up marked as
        /// unsaved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadDiagram()
        {
            WindowState = WindowState.Minimized;
            PowerFormula importDialog = new PowerFormula();
            importDialog.ShowDialog();
            WindowState = WindowState.Normal;
            if (!(importDialog.ImportedItems != null && importDialog.ImportedItems.Count > 0))
            {
            }
            else
            {
                // IsNoticeShown stays true for the whole import and is reset only after
                // ArrangeSegments.
                ItemKind.IsNoticeShown = true;
                foreach (ImageItem segment in importDialog.ImportedItems)
                {
                    Sequencer.AddSegment(segment);
                    foreach (object child in segment.Children)
                    {
                        // ActiveTool is set to Loading before each child is built and to Editing
                        // after each slide or label has been placed.
                        ActiveTool = ItemKind.DisplayMode.Loading;
                        if (child.GetType() == typeof(BoxItem))
                        {
                            BoxItem box = (BoxItem)child;
                            box.Initialize();
                            // Box-level visibility entries are built with a null storyboard, while
                            // slides and labels pass their IntroStoryboard. A null result means
                            // nothing is attached to OverlayCanvas.
                            box.VisibilityEntries = LayoutHelper.BuildVisibilityEntries(null, box);
                            if (!(box.VisibilityEntries != null))
                            {
                            }
                            else
                            {
                                AttachVisibilityEntries(box.VisibilityEntries, OverlayCanvas);
                            }
                            // The box gets its own track block in the segment. Its slides and
                            // labels are then laid out as clips in box.Lane, not in the segment's
                            // Handler lane.
                            Sequencer.AddTrackBlock(segment, box);
                            foreach (object item in box.Items2)
                            {
                                if (item.GetType() == typeof(PhotoSlide))
                                {
                                    PhotoSlide slide = (PhotoSlide)item;
                                    // Each slide gets a border sized to its Bounds and placed at
                                    // Bounds.X/Y. For example, bounds at (50, 80) sized 200×100
                                    // give a 200×100 border at left 50, top 80.
                                    slide.Target = ItemKind.CreateItemBorder(slide, Brushes.Gray, Brushes.SteelBlue, new Size(slide.Bounds.Width, slide.Bounds.Height));
                                    Canvas.SetLeft(slide.Target, slide.Bounds.X);
                                    Canvas.SetTop(slide.Target, slide.Bounds.Y);
                                    slide.pageQueue = LayoutHelper.BuildVisibilityEntries(slide.IntroStoryboard, slide);
                                    if (!(slide.pageQueue != null))
                                    {
                                    }
                                    else
                                    {
                                        AttachVisibilityEntries(slide.pageQueue, OverlayCanvas);
                                    }
                                    // Every clip spans the full lane width and has a fixed height
                                    // of 20.
                                    ClipControl clip = Sequencer.CreateClip(slide, box.Lane.LaneWidth);
                                    box.Lane.AddClip(clip, new Size(box.Lane.LaneWidth, 20.0d));
                                    AddToCanvas(slide);
                                    MainTimeline.AddEntry(slide);
                                    ActiveTool = ItemKind.DisplayMode.Editing;
                                    // Animations other than paths are placed using half of the
                                    // slide's own pageRenderer lane width; a width of 400 gives
                                    // 200. PathNode animations instead build their shape and go
                                    // through AddPathNode.
                                    double halfWidth = slide.pageRenderer.LaneWidth / 2.0d;
                                    foreach (object animation in slide.Animations)
                                    {
                                        if (animation.GetType() == typeof(PathNode))
                                        {
                                            PathNode node = (PathNode)animation;
                                            node.BuildShape();
                                            AddPathNode(node);
                                        }
                                        else
                                        {
                                            PlaceItem(animation, slide.pageRenderer, slide.annotations, halfWidth);
                                        }
                                    }
                                }
                                // Labels inside a box are initialized first and get a SteelBlue
                                // border. All of their animations go through PlaceItem with half
                                // of the label's own Lane width.
                                if (item.GetType() == typeof(LabelItem))
                                {
                                    LabelItem label = (LabelItem)item;
                                    label.Initialize();
                                    label.Target = ItemKind.CreateItemBorder(label, Brushes.Gray, Brushes.SteelBlue, new Size(label.Bounds.Width, label.Bounds.Height));
                                    Canvas.SetLeft(label.Target, label.Bounds.X);
                                    Canvas.SetTop(label.Target, label.Bounds.Y);
                                    label.VisibilityEntries = LayoutHelper.BuildVisibilityEntries(label.IntroStoryboard, label);
                                    if (!(label.VisibilityEntries != null))
                                    {
                                    }
                                    else
                                    {
                                        AttachVisibilityEntries(label.VisibilityEntries, OverlayCanvas);
                                    }
                                    ClipControl clip = Sequencer.CreateClip(label, box.Lane.LaneWidth);
                                    box.Lane.AddClip(clip, new Size(box.Lane.LaneWidth, 20.0d));
                                    AddToCanvas(label);
                                    MainTimeline.AddEntry(label);
                                    ActiveTool = ItemKind.DisplayMode.Editing;
                                    double halfWidth = label.Lane.LaneWidth / 2.0d;
                                    foreach (var animation in label.Animations)
                                    {
                                        PlaceItem(animation, label.Lane, label.Annotations, halfWidth);
                                    }
                                }
                            }
                        }
                        // Slides and labels placed directly in a segment follow the same steps as
                        // those inside a box, but their clips go into segment.Handler's lane.
                        if (child.GetType() == typeof(PhotoSlide))
                        {
                            PhotoSlide slide = (PhotoSlide)child;
                            slide.Target = ItemKind.CreateItemBorder(slide, Brushes.Gray, Brushes.SteelBlue, new Size(slide.Bounds.Width, slide.Bounds.Height));
                            Canvas.SetLeft(slide.Target, slide.Bounds.X);
                            Canvas.SetTop(slide.Target, slide.Bounds.Y);
                            slide.pageQueue = LayoutHelper.BuildVisibilityEntries(slide.IntroStoryboard, slide);
                            if (!(slide.pageQueue != null))
                            {
                            }
                            else
                            {
                                AttachVisibilityEntries(slide.pageQueue, OverlayCanvas);
                            }
                            ClipControl clip = Sequencer.CreateClip(slide, segment.Handler.LaneWidth);
                            segment.Handler.AddClip(clip, new Size(segment.Handler.LaneWidth, 20.0d));
                            AddToCanvas(slide);
                            MainTimeline.AddEntry(slide);
                            ActiveTool = ItemKind.DisplayMode.Editing;
                            double halfWidth = slide.pageRenderer.LaneWidth / 2.0d;
                            foreach (var item in slide.Animations)
                            {
                                if (item.GetType() == typeof(PathNode))
                                {
                                    PathNode node = (PathNode)item;
                                    node.BuildShape();
                                    AddPathNode(node);
                                }
                                else
                                {
                                    PlaceItem(item, slide.pageRenderer, slide.annotations, halfWidth);
                                }
                            }
                        }
                        if (child.GetType() == typeof(LabelItem))
                        {
                            LabelItem label = (LabelItem)child;
                            label.Initialize();
                            // Top-level labels get a Maroon border, while labels inside boxes use
                            // SteelBlue.
                            label.Target = ItemKind.CreateItemBorder(label, Brushes.Gray, Brushes.Maroon, new Size(label.Bounds.Width, label.Bounds.Height));
                            Canvas.SetLeft(label.Target, label.Bounds.X);
                            Canvas.SetTop(label.Target, label.Bounds.Y);
                            label.VisibilityEntries = LayoutHelper.BuildVisibilityEntries(label.IntroStoryboard, label);
                            if (!(label.VisibilityEntries != null))
                            {
                            }
                            else
                            {
                                AttachVisibilityEntries(label.VisibilityEntries, OverlayCanvas);
                            }
                            ClipControl clip = Sequencer.CreateClip(label, segment.Handler.LaneWidth);
                            segment.Handler.AddClip(clip, new Size(segment.Handler.LaneWidth, 20.0d));
                            AddToCanvas(label);
                            MainTimeline.AddEntry(label);
                            ActiveTool = ItemKind.DisplayMode.Editing;
                            double halfWidth = label.Lane.LaneWidth / 2.0d;
                            foreach (var animation in label.Animations)
                            {
                                PlaceItem(animation, label.Lane, label.Annotations, halfWidth);
                            }
                        }
                    }
                }
                // Once every segment is built, the segments are arranged. Setting the flag marks
                // the imported content as unsaved until RefreshDiagram or ResetDocument clears it.
                // The Sequencer is then passed to fileSaver.H5mJp30sD.
                Sequencer.ArrangeSegments();
                ItemKind.IsNoticeShown = false;
                ItemKind.IsFullScreen = true;
                fileSaver.H5mJp30sD(Sequencer);
            }
        }

        /// <summary>
        /// Opens the file at path in a modal BoardWindow. When append is false, the unsaved prompt
        /// runs first with the same outcomes as ConfirmClose's first stage, and then the document
        /// is reset. When append is true, the current content is kept and no prompt appears.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenFile(string path, bool append)
        {
            if (!(append))
            {
                if (!(ItemKind.IsFullScreen))
                {
                }
                else
                {
                    var dialog = new PercentFormula(new Rect(0, 0, 550, 130), AttributeNames.UnsavedChangesMessage, PercentFormula.DialogIcon.Warning, PercentFormula.DialogButtons.YesNoCancel);
                    dialog.ShowDialog();
                    if (dialog.IsCancelled)
                    {
                        return;
                    }
                    if (!(dialog.IsConfirmed))
                    {
                    }
                    else
                    {
                        if (!(currentFilePath != null))
                        {
                            SaveAs();
                            if (currentFilePath == null)
                            {
                                return;
                            }
                        }
                        else
                        {
                            RefreshDiagram();
                        }
                    }
                    ItemKind.IsFullScreen = false;
                }
                // The reset happens before the existence check, so opening a missing path with
                // append false still empties the document.
                ResetDocument();
            }
            if (!(System.IO.File.Exists(path)))
            {
            }
            else
            {
                // Selection is passed to fileLoader.H5mJp30sD. The main window is then minimized
                // and dragRouter suspended while the board dialog is open.
                fileLoader.H5mJp30sD(Selection);
                WindowState = WindowState.Minimized;
                dragRouter.Suspend();
                BoardWindow board = new BoardWindow(path, append);
                // The router's ItemSelector points at the board only while the dialog is open. It
                // is cleared before Resume, and the window is restored afterwards.
                dragRouter.ItemSelector = board;
                board.ShowDialog();
                dragRouter.ItemSelector = null;
                dragRouter.Resume();
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Closing handler that repeats ConfirmClose's two prompts but aborts by setting e.Cancel
        /// instead of returning. Cancel on either prompt, or a cancelled Save As, keeps the window
        /// open. It does not clear the flag itself; choosing Yes with an existing path clears it
        /// through RefreshDiagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleWindowClosing(object sender, CancelEventArgs e)
        {
            if (!(ItemKind.IsFullScreen))
            {
            }
            else
            {
                PercentFormula dialog = new PercentFormula(new Rect(0, 0, 550, 130), AttributeNames.UnsavedChangesMessage, PercentFormula.DialogIcon.Warning, PercentFormula.DialogButtons.YesNoCancel);
                dialog.ShowDialog();
                if (!(dialog.IsCancelled))
                {
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
                if (!(dialog.IsConfirmed))
                {
                }
                else
                {
                    if (!(currentFilePath != null))
                    {
                        SaveAs();
                        if (currentFilePath == null)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        RefreshDiagram();
                    }
                }
            }
            // This stage is reached whenever the first stage did not cancel, including when the
            // flag was never set.
            if (!(dragRouter.HasChanges()))
            {
            }
            else
            {
                PercentFormula dialog = new PercentFormula(new Rect(0, 0, 550, 130), AttributeNames.UnsavedChangesMessage, PercentFormula.DialogIcon.Warning, PercentFormula.DialogButtons.SaveDiscardCancel);
                dialog.ShowDialog();
                if (!(dialog.IsCancelled))
                {
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
                if (!(dialog.IsConfirmed))
                {
                }
                else
                {
                    dragRouter.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Passes the window's unload on to CloseNoticeWindow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleUnloaded(object sender, EventArgs e)
        {
            CloseNoticeWindow();
        }

        /// <summary>
        /// Calls close on ItemKind.NoticeWindow; HandleUnloaded is its caller here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseNoticeWindow()
        {
            ItemKind.NoticeWindow.close();
        }
        #endregion
    }
    #endregion
}
