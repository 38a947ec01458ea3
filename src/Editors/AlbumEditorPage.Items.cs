/*
 * Handles the album editor's item controls: switching views, cycling layout modes, locking drops,
 * reordering items, dropping items and rebuilding the grid shown in dropZone. Most handlers start
 * from dropZone.Tag, which holds the element being edited, and map it to its model with
 * LayoutHelper.GetTag. Each album's ChannelItem is kept in channelItems and looked up through
 * jbl3vxRPqB. isHovering picks the single-item view (true) or the grid view (false), and
 * isDragBlocked makes OnDrop do nothing. After an album's items change, a new Image from oHnoAmwjp
 * is wired to the mouse handlers, swapped into the old element's grid cell, stored in
 * dropZone.Tag, and then RefreshLayout(0) rebuilds the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using AnimationTimelines;
using Disposables;
using AudioItems;
using Handles;
using Bitmaps;
using Markers;
using EditorPages;
using LayoutItems;
using Rendering.Layout;
using Rendering.Models;
using ShapeEntries;
using TextEntries;
using Albums;

namespace Editors
{
    partial class AlbumEditorPage : EditorPageBase
    {
        /// <summary>
        /// Called when the user clicks one of the two view switch buttons. Shows the other
        /// button and refreshes the page
        /// </summary>
        /// <param name="sender">The button invoking the event</param>
        /// <param name="e">The arguments relating to the event</param>
        void OnViewSwitchClick(object sender, MouseButtonEventArgs e)
        {
            // P9ndbuCSEX and singlePanel act as a pair, so clicking one hides it and shows the
            // other.
            if (sender == P9ndbuCSEX)
            {
                P9ndbuCSEX.Visibility = Visibility.Hidden;
                singlePanel.Visibility = Visibility.Visible;
            }
            else if (sender == singlePanel)
            {
                P9ndbuCSEX.Visibility = Visibility.Visible;
                singlePanel.Visibility = Visibility.Hidden;
            }

            // aix(null) runs for every sender, including one that matches neither button and so
            // changes no visibility.
            aix(null);
        }

        /// <summary>
        /// Shows the button that belongs to the given layout mode and hides the others
        /// </summary>
        /// <param name="type">The layout mode of the album</param>
        void ApplyLayoutMode(ItemGroup.LayoutMode type)
        {
            // Exactly one of the four mode buttons stays visible, and that button is the one
            // clicked next. A mode value outside these four leaves every button's visibility as it
            // was.
            if (type == ItemGroup.LayoutMode.Auto)
            {
                autoModeButton.Visibility = Visibility.Visible;
                cropModeButton.Visibility = Visibility.Hidden;
                fillModeButton.Visibility = Visibility.Hidden;
                fitModeButton.Visibility = Visibility.Hidden;
            }
            else if (type == ItemGroup.LayoutMode.Crop)
            {
                autoModeButton.Visibility = Visibility.Hidden;
                cropModeButton.Visibility = Visibility.Visible;
                fillModeButton.Visibility = Visibility.Hidden;
                fitModeButton.Visibility = Visibility.Hidden;
            }
            else if (type == ItemGroup.LayoutMode.Fill)
            {
                autoModeButton.Visibility = Visibility.Hidden;
                cropModeButton.Visibility = Visibility.Hidden;
                fillModeButton.Visibility = Visibility.Visible;
                fitModeButton.Visibility = Visibility.Hidden;
            }
            else if (type == ItemGroup.LayoutMode.Fit)
            {
                autoModeButton.Visibility = Visibility.Hidden;
                cropModeButton.Visibility = Visibility.Hidden;
                fillModeButton.Visibility = Visibility.Hidden;
                fitModeButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Called when the user clicks the layout mode button. Moves the current album on to the
        /// next layout mode.
        /// </summary>
        /// <param name="sender">The item that invoked the event</param>
        /// <param name="e">The arguments relating to the event</param>
        private void OnLayoutModeClick(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)dropZone.Tag;
            object ob = LayoutHelper.GetTag(element);
            // The exact-type check means only a PhotoAlbum (not a subclass) can change mode, and
            // any other element is ignored.
            if (ob == null || ob.GetType() != typeof(PhotoAlbum))
                return;
            PhotoAlbum s = (PhotoAlbum)ob;
            // The visible button marks the current mode, so the click moves on to the next mode in
            // the cycle Auto → Crop → Fill → Fit → Auto. Any sender not matched here, including
            // fitModeButton, resets the mode to Auto.
            if (sender == autoModeButton)
                s.Mode = ItemGroup.LayoutMode.Crop;
            else if (sender == cropModeButton)
                s.Mode = ItemGroup.LayoutMode.Fill;
            else if (sender == fillModeButton)
                s.Mode = ItemGroup.LayoutMode.Fit;
            else
                s.Mode = ItemGroup.LayoutMode.Auto;

            // This refreshes the buttons so the new mode's button is the one shown. No
            // RefreshLayout call happens here.
            ApplyLayoutMode(s.Mode);
        }

        /// <summary>
        /// Called when the user changes between the grid view of the album and the single
        /// element view
        /// </summary>
        /// <param name="sender">The button invoking the event</param>
        /// <param name="e">The arguments relating to the event</param>
        void OnOrientationClick(object sender, MouseButtonEventArgs e)
        {
            // copyButton switches to the grid view (isHovering false) and pasteButton switches to
            // the single-item view (isHovering true). RefreshLayout(0) rebuilds the view without
            // moving the current index.
            if (sender == copyButton)
            {
                isHovering = false;
                copyButton.Visibility = Visibility.Hidden;
                pasteButton.Visibility = Visibility.Visible;
                RefreshLayout(0);
            }
            else if (sender == pasteButton)
            {
                isHovering = true;
                copyButton.Visibility = Visibility.Visible;
                pasteButton.Visibility = Visibility.Hidden;
                RefreshLayout(0);
            }
        }

        /// <summary>
        /// Called when the user blocks or allows dropping onto the current element
        /// </summary>
        /// <param name="sender">The button invoking the event</param>
        /// <param name="e">The arguments relating to the event</param>
        private void OnLockToggleClick(object sender, MouseButtonEventArgs e)
        {
            // Unlike the other handlers, this one checks for a null dropZone.Tag before casting.
            if (dropZone.Tag == null)
                return;
            UIElement element = (UIElement)dropZone.Tag;
            object ob = LayoutHelper.GetTag(element);
            // Locking is refused when the element is exactly one of these three types, so the flag
            // keeps its old value for them.
            if (ob == null ||
                ob.GetType() == typeof(PhotoItem) ||
                ob.GetType() == typeof(LayoutItem) ||
                ob.GetType() == typeof(AudioItem))
                return;
            // Only aio sets the block. Any other sender clears it.
            if (sender == aio)
                isDragBlocked = true;
            else
                isDragBlocked = false;
            PF3N7Bn38();
        }

        /// <summary>
        /// Shows the previous element, or moves the selected element one place earlier in the album
        /// </summary>
        /// <param name="sender">The button invoking the event</param>
        /// <param name="e">The arguments relating to the event</param>
        private void MoveItemLeft(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)dropZone.Tag;
            object ob = LayoutHelper.GetTag(element);
            if (ob == null || ob.GetType() != typeof(PhotoAlbum))
                return;
            PhotoAlbum album = (PhotoAlbum)ob;
            ChannelItem channel = jbl3vxRPqB(album);
            if (channel == null)
                return;

            // In the single-item view, left means showing the previous item. RefreshLayout(-1)
            // lowers the index and clamps it at 0, and then the shown item is passed to mpV2I4G8K.
            if (isHovering)
            {
                RefreshLayout(-1);
                object current = LayoutHelper.GetTag(channel.Elements[channel.Index]);
                if (current != null)
                    mpV2I4G8K(current);
                return;
            }

            object item = LayoutHelper.GetTag(channel.Elements[channel.Index]);
            if (item == null)
                return;
            // Worked example: Items [A,B,C] with B selected gives index 1, so B is removed and
            // reinserted at 0 to make [B,A,C], and the channel index follows to 0. At index 0, or
            // when the item is not found (-1), the order stays unchanged.
            int index = album.Items.IndexOf(item);
            if (index >= 1)
            {
                album.Items.Remove(item);
                album.Items.Insert(index - 1, item);
                channel.Index = index - 1;
            }

            // A new album image is built even when no move happened. It gets the same handlers as
            // any album image so it can be clicked and dragged.
            Image image = album.oHnoAmwjp();
            image.Stretch = Stretch.Uniform;
            image.Tag = album;
            image.AllowDrop = true;
            image.MouseLeftButtonDown += new MouseButtonEventHandler(NmL3Un0i6g);
            image.MouseLeftButtonUp += new MouseButtonEventHandler(Tts31A23Ql);
            image.MouseMove += new MouseEventHandler(Ava383TD47);
            // The new image takes the old element's grid cell, and dropZone.Tag must then point at
            // it because later handlers read the current element from there.
            MoveElementToSlot(element, image);
            dropZone.Tag = image;
            RefreshLayout(0);
        }

        /// <summary>
        /// Shows the next element, or moves the selected element one place later in the album
        /// </summary>
        /// <param name="sender">The button invoking the event</param>
        /// <param name="e">The arguments relating to the event</param>
        private void MoveItemRight(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)dropZone.Tag;
            object ob = LayoutHelper.GetTag(element);
            if (ob == null || ob.GetType() != typeof(PhotoAlbum))
                return;
            PhotoAlbum album = (PhotoAlbum)ob;
            ChannelItem channel = jbl3vxRPqB(album);
            if (channel == null)
                return;

            // In the single-item view, right means showing the next item. RefreshLayout(1) raises
            // the index and clamps it at the last element.
            if (isHovering)
            {
                RefreshLayout(1);
                object current = LayoutHelper.GetTag(channel.Elements[channel.Index]);
                if (current != null)
                    mpV2I4G8K(current);
                return;
            }

            object item = LayoutHelper.GetTag(channel.Elements[channel.Index]);
            if (item == null)
                return;
            int index = album.Items.IndexOf(item);
            // Worked example: with 3 items, index 1 moves to 2, while index 2 fails 2 + 1 < 3 and
            // stays in place. An item that is not found (-1) fails the first test.
            if (index >= 0 && index + 1 < album.Items.Count)
            {
                album.Items.Remove(item);
                album.Items.Insert(index + 1, item);
                channel.Index = index + 1;
            }

            Image image = album.oHnoAmwjp();
            image.Stretch = Stretch.Uniform;
            image.Tag = album;
            image.AllowDrop = true;
            image.MouseLeftButtonDown += new MouseButtonEventHandler(NmL3Un0i6g);
            image.MouseLeftButtonUp += new MouseButtonEventHandler(Tts31A23Ql);
            image.MouseMove += new MouseEventHandler(Ava383TD47);
            MoveElementToSlot(element, image);
            dropZone.Tag = image;
            RefreshLayout(0);
        }

        private void OnDragCancelled(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Called when the user drops elements onto the current element. The element is
        /// turned into an album if it is not one already.
        /// </summary>
        /// <param name="sender">The shape invoking the event</param>
        /// <param name="e">The arguments relating to the event</param>
        void OnDrop(object sender, DragEventArgs e)
        {
            // While dropping is blocked, the drop is ignored before the dropped items are even
            // read.
            if (isDragBlocked)
                return;

            List<object> list = GetDroppedItems(e, new Point(0, 0));
            UIElement element = (UIElement)dropZone.Tag;
            PhotoAlbum stp = null;
            object ob = LayoutHelper.GetTag(element);
            // A dropped item needs a target model. A PhotoAlbum is used as is, and any other model
            // is wrapped in a new album.
            if (ob == null)
                return;
            else if (ob.GetType() == typeof(PhotoAlbum))
            {
                stp = (PhotoAlbum)ob;
            }
            else
            {
                // Swap the single element to an album
                stp = new PhotoAlbum();
                // The new album's surface is centred for transforms, and its Tag points back at
                // the album so the surface can be mapped to its model.
                stp.USMS8FpDk = true;
                stp.Surface.RenderTransformOrigin = new Point(0.5, 0.5);
                stp.Surface.RenderTransform = LayoutHelper.CreateTransformGroup();
                stp.Surface.Tag = stp;
                // The existing element becomes the album's first item, and its ChannelItem keeps
                // the original element as ContentElement.
                stp.Items.Add(ob);
                ChannelItem r = new ChannelItem(ob, stp);
                r.ContentElement = element;
                channelItems.Add(r);

                // Carry over the visual of the single element
                if (ob.GetType() == typeof(BitmapItem))
                {
                    BitmapItem m_ = (BitmapItem)ob;
                    if (m_.GXIFNjxHs != null && stp.Surface.Children.Contains(m_.GXIFNjxHs) == false)
                    {
                        stp.Surface.Children.Add(m_.GXIFNjxHs);
                    }
                }

                if (ob.GetType() == typeof(FourthGroupEntry))
                {
                    FourthGroupEntry v = (FourthGroupEntry)ob;
                    if (v.Visual != null && stp.Surface.Children.Contains(v.Visual) == false)
                    {
                        stp.Surface.Children.Add(v.Visual);
                    }
                }

                if (ob.GetType() == typeof(FifthGroupEntry))
                {
                    // TextControl is reached through the ElementItem view of the entry.
                    ElementItem t = (FifthGroupEntry)ob;
                    if (t.TextControl != null && stp.Surface.Children.Contains(t.TextControl) == false)
                    {
                        stp.Surface.Children.Add(t.TextControl);
                    }
                }

                stp.BqqUuAPO8 = true;
            }

            ChannelItem l = jbl3vxRPqB(stp);
            if (l != null)
            {
                // In the grid view, the insert position comes from the cell under the mouse. In
                // the single-item view, the current l.Index is used as is.
                if (isHovering == false)
                {
                    Point p = e.GetPosition(l.RootGrid);
                    Point positionInGrid = ZPL3VFcqK7(l.RootGrid, p);

                    // l.Index starts at l.Elements.Count, so a drop on a cell that holds no
                    // element uses that count as the insert position.
                    l.Index = l.Elements.Count;
                    foreach (UIElement child in l.Elements)
                    {
                        if (child == l.FrameBorder)
                            continue;
                        // The grid position's X is compared with the column and its Y with the
                        // row, both truncated to int. The first element in that cell sets the
                        // index, and the frame border is skipped because it shares a cell with the
                        // selected element.
                        if (Grid.GetColumn(child) == (int)positionInGrid.X && Grid.GetRow(child) == (int)positionInGrid.Y)
                        {
                            l.Index = l.Elements.IndexOf(child);
                            break;
                        }
                    }
                }

                InsertItemsAt(stp, list, l.Index);
            }
            else
            {
                // Without a ChannelItem, the dropped items go in at the front of the album.
                InsertItemsAt(stp, list, 0);
            }

            // Dropping always ends with a new album image in the old element's cell, whether the
            // target was already an album or was just converted into one.
            Image albumImage = stp.oHnoAmwjp();
            albumImage.Stretch = Stretch.Uniform;
            albumImage.Tag = stp;
            albumImage.AllowDrop = true;
            albumImage.MouseLeftButtonDown += new MouseButtonEventHandler(NmL3Un0i6g);
            albumImage.MouseLeftButtonUp += new MouseButtonEventHandler(Tts31A23Ql);
            albumImage.MouseMove += new MouseEventHandler(Ava383TD47);
            MoveElementToSlot(element, albumImage);
            dropZone.Tag = albumImage;
            RefreshLayout(0);
        }

        /// <summary>
        /// Removes a single element from an album that holds at least two elements
        /// </summary>
        /// <param name="ov_panel">The album containing the element</param>
        /// <param name="ov">The element to remove from the album</param>
        private void RemoveItemFromAlbum(PhotoAlbum ov_panel, object ov)
        {
            UIElement ovn = LayoutHelper.tkBQrxSqy(ov);

            // An album with fewer than two items is left alone, so this method never empties an
            // album. A null album, or an element with no visual from tkBQrxSqy, also returns
            // early.
            if (ov_panel == null || ovn == null || ov_panel.Items.Count < 2)
                return;
            // Both the surface must hold the visual and Items must hold the model, and only then
            // are both removed, which keeps the two collections in step.
            if (ov_panel.Surface.Children.Contains(ovn) == true)
            {
                if (ov != null && ov_panel.Items.Contains(ov) == true)
                {
                    ov_panel.Items.Remove(ov);
                    ov_panel.Surface.Children.Remove(ovn);
                }
            }
        }

        /// <summary>
        /// Inserts copies of the given elements into an album
        /// </summary>
        /// <param name="ov_panel">The album to hold the elements</param>
        /// <param name="ov_list">The list of elements</param>
        /// <param name="position">The index to insert the elements to</param>
        private void InsertItemsAt(PhotoAlbum ov_panel, List<object> ov_list, int position)
        {
            // Each item is inserted at the same position, so a batch ends up reversed. For
            // example, inserting [X,Y] at 2 puts X at 2, and then Y at 2 pushes X to 3.
            foreach (object ov in ov_list)
            {
                // Photos, layout items, audio and whole albums are skipped, and any type not
                // handled below is also left out. The checks use exact types, so subclasses do not
                // match.
                if (ov.GetType() == typeof(PhotoItem) ||
                    ov.GetType() == typeof(LayoutItem) ||
                    ov.GetType() == typeof(AudioItem) ||
                    ov.GetType() == typeof(PhotoAlbum))
                    continue;
                if (ov.GetType() == typeof(BitmapItem))
                {
                    BitmapItem m = (BitmapItem)ov;
                    // The copy gets its own bitmap clone saved under a new temporary file name
                    // with the source's extension, for example ".png" from "b.png". The copy
                    // therefore does not share the original's file.
                    BitmapItem m_ = new BitmapItem();
                    m_.Name = m.Name;
                    // The file name comes from OriginalFile when it is set and falls back to File
                    // otherwise. Only its extension is passed on.
                    string extension = m.OriginalFile != null ? m.OriginalFile : m.File;
                    string ext = Path.GetExtension(extension);
                    m_.OriginalFile = CreateTempFileName(ext);
                    m_.Bitmap = m.Bitmap.Clone();
                    SaveImage(m_.Bitmap, m_.OriginalFile);
                    m_.Folder = App.Tree.ItemKind.SecondaryLabel;
                    m_.CreateVisual();

                    // ZsAlTekca is given the new copy. The entry branches below make the matching
                    // calls, mpDliSgGZ and IdKgSePnE.
                    m.ZsAlTekca(m_);

                    if (m_.GXIFNjxHs != null && ov_panel.Surface.Children.Contains(m_.GXIFNjxHs) == false)
                    {
                        // The visual is inserted at the same position as the model so
                        // Surface.Children and Items stay in matching order.
                        ov_panel.Surface.Children.Insert(position, m_.GXIFNjxHs);
                    }

                    ov_panel.Items.Insert(position, m_);
                    // The surface only grows, to the largest item seen. For example, an 800x600
                    // surface with a 1024x500 bitmap becomes 1024x600.
                    if (ov_panel.Surface.Width < m_.Bitmap.PixelWidth)
                    {
                        ov_panel.Surface.Width = m_.Bitmap.PixelWidth;
                    }
                    if (ov_panel.Surface.Height < m_.Bitmap.PixelHeight)
                    {
                        ov_panel.Surface.Height = m_.Bitmap.PixelHeight;
                    }
                }
                if (ov.GetType() == typeof(FourthGroupEntry))
                {
                    FourthGroupEntry v = (FourthGroupEntry)ov;
                    FourthGroupEntry v_ = v.Clone();
                    v_.Name = v.Name;
                    v.mpDliSgGZ(v_);

                    if (v_.Visual != null && ov_panel.Surface.Children.Contains(v_.Visual) == false)
                    {
                        ov_panel.Surface.Children.Insert(position, v_.Visual);
                    }

                    ov_panel.Items.Insert(position, v_);
                    // NPmoF9a8v supplies the size used to grow the surface, and it is called again
                    // for each comparison and assignment.
                    if (ov_panel.Surface.Width < v_.NPmoF9a8v().Width)
                    {
                        ov_panel.Surface.Width = v_.NPmoF9a8v().Width;
                    }
                    if (ov_panel.Surface.Height < v_.NPmoF9a8v().Height)
                    {
                        ov_panel.Surface.Height = v_.NPmoF9a8v().Height;
                    }
                }
                if (ov.GetType() == typeof(FifthGroupEntry))
                {
                    FifthGroupEntry t = (FifthGroupEntry)ov;
                    FifthGroupEntry t_ = t.Clone();
                    ((ElementItem)t_).Name = ((ElementItem)t).Name;
                    t.IdKgSePnE(t_);

                    if (((ElementItem)t).TextControl != null && ov_panel.Surface.Children.Contains(((ElementItem)t_).TextControl) == false)
                    {
                        ov_panel.Surface.Children.Insert(position, ((ElementItem)t_).TextControl);
                    }

                    ov_panel.Items.Insert(position, t_);
                    // rKUMUoEnD supplies the size used to grow the surface in the same way.
                    if (ov_panel.Surface.Width < t_.rKUMUoEnD().Width)
                    {
                        ov_panel.Surface.Width = t_.rKUMUoEnD().Width;
                    }
                    if (ov_panel.Surface.Height < t_.rKUMUoEnD().Height)
                    {
                        ov_panel.Surface.Height = t_.rKUMUoEnD().Height;
                    }
                }
            }
        }

        /// <summary>
        /// Cuts an old element out of its grid slot to put a new one in its place
        /// </summary>
        /// <param name="ov">The element to be cut out</param>
        /// <param name="ov_new">The element to add into the gap made from cutting out the old one</param>
        private void MoveElementToSlot(UIElement ov, UIElement ov_new)
        {
            // If either element is null, nothing is swapped.
            if (ov == null || ov_new == null)
                return;
            Canvas cs = null;
            bool flag_found = false;
            // Only the children after dropCanvas in contentPanel are searched, and among them only
            // Canvas children. Each such canvas's Tag is expected to be a ColumnItem.
            foreach (UIElement child in contentPanel.Children)
            {
                if (child == dropCanvas)
                {
                    flag_found = true;
                    continue;
                }
                else if (flag_found == false)
                    continue;

                if (child.GetType() == typeof(Canvas))
                {
                    cs = (Canvas)child;
                    ColumnItem cf2_ = (ColumnItem)cs.Tag;
                    if (cf2_.W3fAJIg8A != null)
                    {
                        Grid grd = (Grid)cf2_.W3fAJIg8A.XbuHHLI1P();
                        // The old element's column and row are read before it is removed, so the
                        // new element lands in the same cell. The search stops at the first grid
                        // that holds it, and if none does, ov_new is never placed.
                        if (grd.Children.Contains(ov) == true)
                        {
                            int column = Grid.GetColumn(ov);
                            int row = Grid.GetRow(ov);

                            grd.Children.Remove(ov);
                            LayoutHelper.iiohdtjQl(grd, ov_new, column, row);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the current panel view to an earlier or later state
        /// </summary>
        /// <param name="number">The direction state of the panel view. -1, 0 or 1</param>
        void RefreshLayout(int number)
        {
            UIElement ov = (UIElement)dropZone.Tag;
            object shape = LayoutHelper.GetTag(ov);
            if (shape == null || shape.GetType() != typeof(PhotoAlbum))
                return;
            PhotoAlbum p = (PhotoAlbum)shape;
            ChannelItem g = jbl3vxRPqB(p);
            // An album seen for the first time gets a ChannelItem that uses the album as both of
            // its arguments, and it is registered for later lookups.
            if (g == null)
            {
                g = new ChannelItem(p, p);
                channelItems.Add(g);
            }
            // number shifts the current index before the elements are rebuilt. The index is only
            // clamped further down, after the elements exist.
            g.Index += number;
            g.CreateElements();
            List<UIElement> list = g.Elements;

            IwB3AfYXAv(list);

            // The grid is rebuilt from scratch on each call so that cells from an earlier layout
            // do not remain.
            g.RootGrid.Children.Clear();
            g.RootGrid.ColumnDefinitions.Clear();
            g.RootGrid.RowDefinitions.Clear();

            g.RootGrid.Width = dropZone.Width;
            g.RootGrid.Height = dropZone.Height;

            // With no elements, the grid is left cleared and sized, but dropZone.Child is not
            // reassigned.
            if (list == null || list.Count < 1)
                return;

            // The frame border is added first so that the selected element, added later, draws
            // above it.
            g.RootGrid.Children.Add(g.FrameBorder);

            // The single-item view uses a 1x1 grid that shows only the element at the clamped
            // index. For example, index -1 becomes 0, and index 5 of 3 becomes 2.
            if (isHovering == true)
            {
                g.RootGrid.ColumnDefinitions.Add(new ColumnDefinition());
                g.RootGrid.RowDefinitions.Add(new RowDefinition());

                if (g.Index < 0)
                    g.Index = 0;
                if (g.Index >= list.Count)
                    g.Index = list.Count - 1;

                g.RootGrid.Children.Add(list[g.Index]);
            }
            else
            {
                // The X of the result is used as the column count and the Y as the row count.
                Point positions = KiX3uEWSsG(list);

                for (int d = 0; d < positions.X; d++)
                    g.RootGrid.ColumnDefinitions.Add(new ColumnDefinition());
                for (int d = 0; d < positions.Y; d++)
                    g.RootGrid.RowDefinitions.Add(new RowDefinition());

                int c;
                int r;
                int k;
                int i;
                int count = 0;
                // Elements are placed row by row. For example, 5 elements in 3 columns by 2 rows
                // fill row 0 with items 0–2 and row 1 with items 3–4, and the rest of the cells
                // stay empty.
                for (r = 0; r < positions.Y; r++)
                {
                    for (c = 0; c < positions.X; c++)
                    {
                        if (count >= list.Count)
                            break;
                        UIElement u = list[count];
                        LayoutHelper.iiohdtjQl(g.RootGrid, u, c, r);
                        count++;
                    }
                    if (count >= list.Count)
                        break;
                }

                if (g.Index < 0)
                    g.Index = 0;
                if (g.Index >= list.Count)
                    g.Index = list.Count - 1;

                // The frame border is placed over the selected element's cell, with row = Index /
                // columns and column = the remainder. For example, index 4 with 3 columns gives
                // row 1 and column 1.
                k = g.Index / g.RootGrid.ColumnDefinitions.Count;
                i = g.Index - k * g.RootGrid.ColumnDefinitions.Count;

                Grid.SetRow(g.FrameBorder, k);
                Grid.SetColumn(g.FrameBorder, i);
            }

            // The rebuilt grid becomes the child of dropZone, replacing whatever dropZone showed
            // before.
            dropZone.Child = g.RootGrid;
        }
    }
}
