/*
 * Handles a drop onto the editor canvas by turning the dragged objects into placed, clickable
 * items. The exact runtime type of the field opsdF5ZfgE chooses the route. A LabelItem or
 * FrameItem only collects new LayoutItems or AudioItems. Any other value places bitmaps, paths,
 * group entries and albums on MainCanvas, or on the surface of the album held by
 * SecondaryTimeline. Template objects are copied before use, and non-template objects whose visual
 * is already on the target canvas are skipped. Every placed element is hooked to HandleMouseDown,
 * and the collected items go to AddDroppedItems in one batch at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using App.Tree;
using AnimationTimelines;
using BoardLayout;
using Diagramming;
using Editors;
using PathEditor;
using FrameItems;
using LabelItems;
using LayoutItems;
using AudioItems;
using Albums;
using Bitmaps;
using ShapeEntries;
using TextEntries;
using ElementSnapshots;

namespace CanvasEditor
{
    partial class EditorWindow : Window
    {
        /// <summary>
        /// Reads the drop position and the dropped objects once, then runs exactly one of three
        /// routes. PathNodes are registered through AddPathNode as they are met; every other
        /// accepted object is gathered and passed to AddDroppedItems at the end of its route.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnCanvasDrop(object a, DragEventArgs b)
        {
            // With no opsdF5ZfgE the drop is ignored before any state is touched, including
            // ItemKind.IsFullScreen.
            if (opsdF5ZfgE == null)
            {
                return;
            }
            // Set on every drop that passes the null check, before the route is chosen, so the
            // label and frame routes set it too.
            ItemKind.IsFullScreen = true;
            // The point is measured against MainCanvas and is reused unchanged as the placement
            // point, even when the target is an album surface.
            Point point = b.GetPosition(MainCanvas);
            List<object> list = AlbumEditorPage.GetDroppedItems(b, point);
            // Gathers everything that must go through AddDroppedItems; PathNodes never enter it
            // because AddPathNode registers them one at a time.
            List<object> list_InsertPointInEndCanvas = new List<object>();
            // GetType() equality matches LabelItem only; an instance of a derived type fails this
            // test and the FrameItem test, and so takes the general canvas route.
            if (opsdF5ZfgE.GetType() == typeof(LabelItem))
            {
                LabelItem labelItem = (LabelItem)opsdF5ZfgE;
                for (int i = 0; i < list.Count; i++)
                {
                    object obj = list[i];
                    // Objects the label item already holds are skipped, so dropping its own
                    // children back onto it adds no duplicates.
                    if (labelItem.Items.Contains(obj))
                    {
                        continue;
                    } // if
                    // Only LayoutItems are accepted in this route; every other dropped type is
                    // silently ignored.
                    if (obj.GetType() == typeof(LayoutItem))
                    {
                        LayoutItem layoutItem = (LayoutItem)obj;
                        // A template is replaced by a fresh LayoutItem built from its Source, so
                        // the template object itself is never passed to AddDroppedItems.
                        if (layoutItem.IsTemplate == true)
                        {
                            LayoutItem layoutCopy = new LayoutItem(layoutItem.Source);
                            layoutItem = layoutCopy;
                        } // if

                        list_InsertPointInEndCanvas.Add(layoutItem);
                        continue;
                    } // if
                } // for i
                // An empty result, for example when every dropped object was already a child,
                // skips the call entirely.
                if (list_InsertPointInEndCanvas.Count > 0)
                {
                    AddDroppedItems(list_InsertPointInEndCanvas);
                }

                // Returning here keeps label-item drops away from the canvas placement code below.
                return;
            } // if
            else
            {
                // Same pattern as the label route, but for AudioItems, compared by exact type.
                if (opsdF5ZfgE.GetType() == typeof(FrameItem))
                {
                    FrameItem frameItem = (FrameItem)opsdF5ZfgE;
                    for (int i = 0; i < list.Count; i++)
                    {
                        object obj = list[i];
                        // Children already in the frame item are skipped to avoid adding them
                        // twice.
                        if (frameItem.Items.Contains(obj))
                        {
                            continue;
                        } // if
                        if (obj.GetType() == typeof(AudioItem))
                        {
                            AudioItem audioItem = (AudioItem)obj;
                            // A template AudioItem is swapped for a new one built from its Source
                            // before it is collected.
                            if (audioItem.IsTemplate == true)
                            {
                                AudioItem audioCopy = new AudioItem(audioItem.Source);
                                audioItem = audioCopy;
                            } // if

                            list_InsertPointInEndCanvas.Add(audioItem);
                        } // if
                    } // for i
                    if (list_InsertPointInEndCanvas.Count > 0)
                    {
                        AddDroppedItems(list_InsertPointInEndCanvas);
                    }

                    // Frame-item drops end here and never reach the canvas placement code.
                    return;
                } // if
            } // else

            // MainCanvas is the default target; while SecondaryTimeline is the active player,
            // items go onto the surface of the album it is editing.
            Canvas canvas_Tmp = MainCanvas;
            if (ActivePlayer == SecondaryTimeline)
            {
                // The cast requires SecondaryTimeline.Tag to hold a PhotoAlbum in this state.
                PhotoAlbum hostAlbum = (PhotoAlbum)SecondaryTimeline.Tag;
                canvas_Tmp = hostAlbum.Surface;
            } // if
            for (int i = 0; i < list.Count; i++)
            {
                // Marks objects that arrived as a DiagramNode; for albums it later turns off
                // rebuilding of the child clips.
                bool isVideo = false;
                object obj = list[i];
                if (obj.GetType() == typeof(DiagramNode))
                {
                    isVideo = true;
                    // ResolveNode turns the node into the item it refers to; a null result drops
                    // this object without placing anything.
                    obj = AlbumEditorPage.ResolveNode((DiagramNode)obj);
                    if (obj == null)
                    {
                        continue;
                    } // if
                    // A resolved item is already in use elsewhere. Its visibility entries are
                    // rebuilt from its own animation, with the item as both source and target. Its
                    // handler is removed so the += further down does not subscribe it twice, it is
                    // deselected and taken off the timeline. obj then falls through to the
                    // matching placement block below.
                    if (obj.GetType() == typeof(BitmapItem))
                    {
                        BitmapItem bitmapItem = (BitmapItem)obj;
                        if (bitmapItem.AnimationSource != null)
                        {
                            bitmapItem.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(bitmapItem.AnimationSource, bitmapItem, bitmapItem);
                            if (bitmapItem.VisibilityEntries != null)
                            {
                                // Entries are attached to the target canvas, not necessarily
                                // MainCanvas.
                                AttachVisibilityEntries(bitmapItem.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if
                        bitmapItem.Visual.MouseDown -= new MouseButtonEventHandler(HandleMouseDown);
                        if (bitmapItem.IsSelected == true)
                        {
                            bitmapItem.IsSelected = false;
                        } // if
                        RemoveFromTimeline(obj);
                    } // if
                    // Same detach-and-rebuild steps as for a resolved BitmapItem.
                    if (obj.GetType() == typeof(FourthGroupEntry))
                    {
                        FourthGroupEntry fourthEntry = (FourthGroupEntry)obj;
                        if (fourthEntry.AnimationSource != null)
                        {
                            fourthEntry.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(fourthEntry.AnimationSource, fourthEntry, fourthEntry);
                            if (fourthEntry.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(fourthEntry.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if

                        fourthEntry.Visual.MouseDown -= new MouseButtonEventHandler(HandleMouseDown);
                        if (fourthEntry.IsSelected == true)
                        {
                            fourthEntry.IsSelected = false;
                        } // if
                        RemoveFromTimeline(obj);
                    } // if
                    // Same detach-and-rebuild steps as for a resolved BitmapItem.
                    if (obj.GetType() == typeof(FifthGroupEntry))
                    {
                        FifthGroupEntry fifthEntry = (FifthGroupEntry)obj;
                        if (fifthEntry.AnimationSource != null)
                        {
                            fifthEntry.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(fifthEntry.AnimationSource, fifthEntry, fifthEntry);
                            if (fifthEntry.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(fifthEntry.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if

                        fifthEntry.Visual.MouseDown -= new MouseButtonEventHandler(HandleMouseDown);
                        if (fifthEntry.IsSelected == true)
                        {
                            fifthEntry.IsSelected = false;
                        } // if
                        RemoveFromTimeline(obj);
                    } // if
                    // For an album the handler sits on its Surface rather than a Visual, so the
                    // removal targets the Surface.
                    if (obj.GetType() == typeof(PhotoAlbum))
                    {
                        PhotoAlbum album = (PhotoAlbum)obj;
                        if (album.AnimationSource != null)
                        {
                            album.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(album.AnimationSource, album, album);
                            if (album.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(album.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if
                        album.Surface.MouseDown -= new MouseButtonEventHandler(HandleMouseDown);
                        if (album.IsSelected == true)
                        {
                            album.IsSelected = false;
                        } // if
                        RemoveFromTimeline(obj);
                    }
                } // if
                // PathNodes are not checked against the canvas children, so a path already on the
                // canvas is placed again.
                if (obj.GetType() == typeof(PathNode))
                {
                    PathNode pathNode = (PathNode)obj;
                    // A grouped node is deep-cloned. Shape.Tag is pointed at the clone so that a
                    // lookup from the shape finds the new node, not the group member.
                    if (pathNode.IsGrouped == true)
                    {
                        PathNode pathCopy = pathNode.CloneDeep();
                        pathNode = pathCopy;
                        pathNode.Shape.Tag = pathCopy;
                    } // if
                    ItemKind.PlaceElement(canvas_Tmp, pathNode.Shape, point);
                    pathNode.Shape.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                    // Paths are registered here directly instead of through the batch list.
                    AddPathNode(pathNode);
                } // if
                if (obj.GetType() == typeof(BitmapItem))
                {
                    BitmapItem bitmapItem = (BitmapItem)obj;
                    // A template is copied into its own file. The copy reuses the source file's
                    // extension, gets a temporary name, gets cloned pixel data and writes it out,
                    // so the copy owns its own file.
                    if (bitmapItem.IsTemplate == true)
                    {
                        BitmapItem bitmapCopy = new BitmapItem();
                        // FilePath wins over SourcePath; for example, with FilePath null and a
                        // SourcePath ending in ".png", the temporary name also ends in ".png".
                        string path = bitmapItem.FilePath != null ? bitmapItem.FilePath : bitmapItem.SourcePath;
                        string extension = System.IO.Path.GetExtension(path);
                        bitmapCopy.FilePath = AlbumEditorPage.CreateTempFileName(extension);
                        bitmapCopy.ImageData = bitmapItem.ImageData.Clone();
                        AlbumEditorPage.SaveImage(bitmapCopy.ImageData, bitmapCopy.FilePath);
                        bitmapCopy.Label = ItemKind.SecondaryLabel;
                        bitmapCopy.BuildVisual();
                        // Visibility entries are copied only when the template has an animation
                        // source.
                        if (bitmapItem.AnimationSource != null)
                        {
                            // Without its own animation, entries are collected from the template's
                            // source with the template as reference and the copy as target. With
                            // its own animation they are copied into a fresh list.
                            if (bitmapItem.UsesOwnAnimation != true)
                            {
                                bitmapCopy.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(bitmapItem.AnimationSource, bitmapItem, bitmapCopy);
                            } // if
                            else
                            {
                                List<ElementSnapshot> list_BlackBoardVideoPlayDescription = new List<ElementSnapshot>();
                                LayoutHelper.CopyVisibilityEntries(bitmapItem.AnimationSource, bitmapCopy, list_BlackBoardVideoPlayDescription);
                                // The list is assigned only when at least one entry was copied; an
                                // empty result leaves VisibilityEntries as BuildVisual and the
                                // constructor left it.
                                if (list_BlackBoardVideoPlayDescription.Count > 0)
                                {
                                    bitmapCopy.VisibilityEntries = list_BlackBoardVideoPlayDescription;
                                } // if
                            } // else

                            // Attaches the entries to the target canvas only when one of the two
                            // branches produced them.
                            if (bitmapCopy.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(bitmapCopy.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if
                        bitmapItem = bitmapCopy;
                    } // if
                    else
                    {
                        // A non-template bitmap whose visual is already a child of the target
                        // canvas is skipped, so the same visual is never added twice.
                        if (bitmapItem.Visual != null && canvas_Tmp.Children.Contains(bitmapItem.Visual))
                        {
                            continue;
                        } // if
                    } // else

                    // Cleared for both copies and existing items, so a hidden item becomes visible
                    // once dropped.
                    bitmapItem.IsHidden = false;
                    ItemKind.PlaceElement(canvas_Tmp, bitmapItem.Visual, point);
                    list_InsertPointInEndCanvas.Add(bitmapItem);
                    bitmapItem.Visual.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                } // if
                // Same flow as bitmaps, but the copy comes from CreateCopy and no image file is
                // written.
                if (obj.GetType() == typeof(FourthGroupEntry))
                {
                    FourthGroupEntry fourthEntry = (FourthGroupEntry)obj;
                    if (fourthEntry.IsTemplate == true)
                    {
                        FourthGroupEntry fourthCopy = fourthEntry.CreateCopy();

                        if (fourthEntry.AnimationSource != null)
                        {
                            // With its own animation, entries are copied into a fresh list and
                            // kept only if non-empty; otherwise they are collected with the
                            // template as reference.
                            if (fourthEntry.UsesOwnAnimation == true)
                            {
                                List<ElementSnapshot> entries = new List<ElementSnapshot>();
                                LayoutHelper.CopyVisibilityEntries(fourthEntry.AnimationSource, fourthCopy, entries);
                                if (entries.Count > 0)
                                {
                                    fourthCopy.VisibilityEntries = entries;
                                } // if
                            } // if
                            else
                            {
                                fourthCopy.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(fourthEntry.AnimationSource, fourthEntry, fourthCopy);
                            } // else

                            if (fourthCopy.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(fourthCopy.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if
                        fourthEntry = fourthCopy;
                    } // if
                    else
                    {
                        if (fourthEntry.Visual != null && canvas_Tmp.Children.Contains(fourthEntry.Visual))
                        {
                            continue;
                        } // if
                    } // else

                    // Unlike bitmaps, fourth-group entries also store the drop point in Position
                    // before placement.
                    fourthEntry.Position = point;
                    ItemKind.PlaceElement(canvas_Tmp, fourthEntry.Visual, point);
                    list_InsertPointInEndCanvas.Add(fourthEntry);
                    fourthEntry.Visual.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                } // if
                // Same flow as fourth-group entries, except that Position is not set.
                if (obj.GetType() == typeof(FifthGroupEntry))
                {
                    FifthGroupEntry fifthEntry = (FifthGroupEntry)obj;
                    if (fifthEntry.IsTemplate == true)
                    {
                        FifthGroupEntry fifthCopy = fifthEntry.CreateCopy();

                        if (fifthEntry.AnimationSource != null)
                        {
                            if (fifthEntry.UsesOwnAnimation == true)
                            {
                                List<ElementSnapshot> entries = new List<ElementSnapshot>();
                                LayoutHelper.CopyVisibilityEntries(fifthEntry.AnimationSource, fifthCopy, entries);
                                if (entries.Count > 0)
                                {
                                    fifthCopy.VisibilityEntries = entries;
                                } // if
                            } // if
                            else
                            {
                                fifthCopy.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(fifthEntry.AnimationSource, fifthEntry, fifthCopy);
                            } // else

                            if (fifthCopy.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(fifthCopy.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if

                        fifthEntry = fifthCopy;
                    } // if
                    else
                    {
                        if (fifthEntry.Visual != null && canvas_Tmp.Children.Contains(fifthEntry.Visual))
                        {
                            continue;
                        } // if
                    } // else

                    ItemKind.PlaceElement(canvas_Tmp, fifthEntry.Visual, point);
                    list_InsertPointInEndCanvas.Add(fifthEntry);
                    fifthEntry.Visual.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                } // if
                // Albums take one of two paths depending on the active player.
                if (obj.GetType() == typeof(PhotoAlbum))
                {
                    // While SecondaryTimeline or PreviewPlayer is active, an album is not nested.
                    // It is rendered and placed as a new BitmapItem, and the continue ends its
                    // handling whatever the render produced.
                    if (ActivePlayer == SecondaryTimeline || ActivePlayer == PreviewPlayer)
                    {
                        Image image = ((PhotoAlbum)obj).RenderToImage();
                        // Only a RenderTargetBitmap result is saved; any other source, or none,
                        // means nothing is placed for this album.
                        if (image.Source != null && image.Source.GetType() == typeof(RenderTargetBitmap))
                        {
                            // The origin is centred so the transform from CreateCenterTransform
                            // acts about the image's middle, and the size is set from the rendered
                            // source.
                            image.RenderTransformOrigin = new Point(0.5, 0.5);
                            image.RenderTransform = LayoutHelper.CreateCenterTransform();
                            image.Width = image.Source.Width;
                            image.Height = image.Source.Height;
                            BitmapItem bitmapItem = new BitmapItem();
                            // The extension comes from the string table and is used unchanged for
                            // the temporary file name.
                            string extension = TextCatalog.GetString(4992);
                            bitmapItem.FilePath = AlbumEditorPage.CreateTempFileName(extension);
                            // SaveImage writes the rendered bitmap to the file, and its return
                            // value becomes the item's image data.
                            bitmapItem.ImageData = AlbumEditorPage.SaveImage((RenderTargetBitmap)image.Source, bitmapItem.FilePath);
                            bitmapItem.Label = ItemKind.SecondaryLabel;
                            bitmapItem.BuildVisual();
                            ItemKind.PlaceElement(canvas_Tmp, bitmapItem.Visual, point);
                            bitmapItem.Visual.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                            list_InsertPointInEndCanvas.Add(bitmapItem);
                        } // if
                        continue;
                    } // if

                    PhotoAlbum album = (PhotoAlbum)obj;
                    // Kept so the copy's children can be paired by index with the template's
                    // children further down.
                    PhotoAlbum originalAlbum = album;
                    if (album.IsTemplate == true)
                    {
                        // The copy is set at the drop point with a centred transform, and its
                        // Surface.Tag is pointed back at the copy so that handlers reaching the
                        // surface find it.
                        PhotoAlbum albumCopy = ((PhotoAlbum)obj).CreateCopy();

                        albumCopy.Position = point;
                        albumCopy.Surface.RenderTransformOrigin = new Point(0.5, 0.5);
                        albumCopy.Surface.RenderTransform = LayoutHelper.CreateCenterTransform();
                        albumCopy.Surface.Tag = albumCopy;

                        if (album.AnimationSource != null)
                        {
                            // Same own-animation rule as the other templates: copied entries kept
                            // only if non-empty, otherwise collected from the template's source.
                            if (album.UsesOwnAnimation == true)
                            {
                                List<ElementSnapshot> entries = new List<ElementSnapshot>();
                                LayoutHelper.CopyVisibilityEntries(album.AnimationSource, albumCopy, entries);
                                if (entries.Count > 0)
                                {
                                    albumCopy.VisibilityEntries = entries;
                                } // if
                            } // if
                            else
                            {
                                albumCopy.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(album.AnimationSource, album, albumCopy);
                            } // else

                            if (albumCopy.VisibilityEntries != null)
                            {
                                AttachVisibilityEntries(albumCopy.VisibilityEntries, canvas_Tmp);
                            } // if
                        } // if
                        album = albumCopy;
                    } // if
                    else
                    {
                        // A non-template album whose surface is already on the target canvas is
                        // skipped.
                        if (album.Surface != null && canvas_Tmp.Children.Contains(album.Surface))
                        {
                            continue;
                        } // if
                    } // else

                    // The album is registered with SecondaryTimeline before its child clips are
                    // built.
                    SecondaryTimeline.AddEntry(album);

                    // Half the layout width is used as the clip width; for example, a Layout.Width
                    // of 800 gives clips of 400 by 20.
                    double width_Height = album.Layout.Width / 2;
                    // Albums that came from a DiagramNode keep their existing children and get no
                    // new clips.
                    if (isVideo == false)
                    {
                        // Children are paired by index with originalAlbum.Items, so both lists
                        // need the same order and type at each index. For a non-template album the
                        // two are the same object, so each _Ori item is the child itself.
                        for (int i_Child = 0; i_Child < album.Items.Count; i_Child++)
                        {
                            object obj_Child = album.Items[i_Child];
                            if (obj_Child.GetType() == typeof(BitmapItem))
                            {
                                BitmapItem bitmapItem = (BitmapItem)obj_Child;
                                BitmapItem bitmapItem_Ori = (BitmapItem)originalAlbum.Items[i_Child];
                                if (bitmapItem.AnimationSource != null)
                                {
                                    // UsesOwnAnimation is read from the original child. With it,
                                    // entries are copied from the child's own source into a new
                                    // list, which is never null, so it is attached without a
                                    // check.
                                    if (bitmapItem_Ori.UsesOwnAnimation == true)
                                    {
                                        bitmapItem.VisibilityEntries = new List<ElementSnapshot>();
                                        LayoutHelper.CopyVisibilityEntries(bitmapItem.AnimationSource, bitmapItem, bitmapItem.VisibilityEntries);
                                        AttachVisibilityEntries(bitmapItem.VisibilityEntries, canvas_Tmp);
                                    } // if
                                    else
                                    {
                                        // Otherwise entries are collected from the original
                                        // child's source, with the original as reference and this
                                        // child as target.
                                        bitmapItem.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(bitmapItem_Ori.AnimationSource, bitmapItem_Ori, bitmapItem);
                                        if (bitmapItem.VisibilityEntries != null)
                                        {
                                            AttachVisibilityEntries(bitmapItem.VisibilityEntries, canvas_Tmp);
                                        } // if
                                    } // else
                                } // if
                                // Each child gets a clip of the computed width added to the album
                                // layout; its track is kept in album.Tracks only when the clip has
                                // one.
                                ClipControl clip = SecondaryTimeline.CreateClip(bitmapItem, width_Height);
                                album.Layout.AddClip(clip, new Size(width_Height, 20));
                                if (clip.Track != null)
                                {
                                    album.Tracks.Add(clip.Track);
                                } // if
                                // Skips the remaining type tests for this child.
                                continue;
                            } // if
                            if (obj_Child.GetType() == typeof(FourthGroupEntry))
                            {
                                FourthGroupEntry fourthEntry = (FourthGroupEntry)obj_Child;
                                FourthGroupEntry fourthEntry_Ori = (FourthGroupEntry)originalAlbum.Items[i_Child];
                                if (fourthEntry.AnimationSource != null)
                                {
                                    if (fourthEntry_Ori.UsesOwnAnimation == true)
                                    {
                                        fourthEntry.VisibilityEntries = new List<ElementSnapshot>();
                                        LayoutHelper.CopyVisibilityEntries(fourthEntry.AnimationSource, fourthEntry, fourthEntry.VisibilityEntries);
                                        AttachVisibilityEntries(fourthEntry.VisibilityEntries, canvas_Tmp);
                                    } // if
                                    else
                                    {
                                        fourthEntry.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(fourthEntry_Ori.AnimationSource, fourthEntry_Ori, fourthEntry);
                                        if (fourthEntry.VisibilityEntries != null)
                                        {
                                            AttachVisibilityEntries(fourthEntry.VisibilityEntries, canvas_Tmp);
                                        } // if
                                    } // else
                                } // if
                                ClipControl clip = SecondaryTimeline.CreateClip(fourthEntry, width_Height);
                                album.Layout.AddClip(clip, new Size(width_Height, 20));
                                if (clip.Track != null)
                                {
                                    album.Tracks.Add(clip.Track);
                                } // if
                                continue;
                            } // if
                            // Same steps as the other child types; as the last test it needs no
                            // continue.
                            if (obj_Child.GetType() == typeof(FifthGroupEntry))
                            {
                                FifthGroupEntry fifthEntry = (FifthGroupEntry)obj_Child;
                                FifthGroupEntry fifthEntry_Ori = (FifthGroupEntry)originalAlbum.Items[i_Child];
                                if (fifthEntry.AnimationSource != null)
                                {
                                    if (fifthEntry_Ori.UsesOwnAnimation == true)
                                    {
                                        fifthEntry.VisibilityEntries = new List<ElementSnapshot>();
                                        LayoutHelper.CopyVisibilityEntries(fifthEntry.AnimationSource, fifthEntry, fifthEntry.VisibilityEntries);
                                        AttachVisibilityEntries(fifthEntry.VisibilityEntries, canvas_Tmp);
                                    } // if
                                    else
                                    {
                                        fifthEntry.VisibilityEntries = LayoutHelper.CollectVisibilityEntries(fifthEntry_Ori.AnimationSource, fifthEntry_Ori, fifthEntry);
                                        if (fifthEntry.VisibilityEntries != null)
                                        {
                                            AttachVisibilityEntries(fifthEntry.VisibilityEntries, canvas_Tmp);
                                        } // if
                                    } // else
                                } // if
                                ClipControl clip = SecondaryTimeline.CreateClip(fifthEntry, width_Height);
                                album.Layout.AddClip(clip, new Size(width_Height, 20));
                                if (clip.Track != null)
                                {
                                    album.Tracks.Add(clip.Track);
                                } // if
                            }
                        } // for i_Child
                    } // if

                    // The handler is attached before placement, whether the album is a fresh copy
                    // or an existing one.
                    album.Surface.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                    ItemKind.PlaceElement(canvas_Tmp, album.Surface, point);
                    // Albums join the batch like the other placed items.
                    list_InsertPointInEndCanvas.Add(album);
                } // if
            } // for i
            // A single batch call registers all collected items. If nothing was collected, for
            // example when only paths were dropped or every object was skipped, the call is left
            // out.
            if (list_InsertPointInEndCanvas.Count > 0)
            {
                AddDroppedItems(list_InsertPointInEndCanvas);
            } // if
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnCanvasDragOver(object a, DragEventArgs b)
        {
        }
    } // class EditorWindow
} // namespace CanvasEditor
