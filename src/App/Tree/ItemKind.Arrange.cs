/*
 * Lays out and reorders a three-level tree held in overflowPanel: each ScalableItem row holds
 * ClipControl entries and nested ScalableItem groups, and those groups hold ClipControl entries.
 * ArrangeRows walks the tree from top to bottom and gives each beg element and each clip's
 * rUF3IBJQJ7 a Canvas top at a running offset. UpdateZOrder walks the same tree from bottom to top
 * and stacks the matching visuals. DetachHoverTarget finds hoverTarget in the tree and passes it
 * to MoveGroup or MoveClip, which detach it, re-run both passes, clear hoverTarget and raise
 * RightResizeHandle. The drop handlers take dropped DiagramNode items back in.
 */
using AnimationTimelines;
using BoardLayout;
using Diagramming;
using Editors;
using TaskScheduling;
using ScalableBlocks;
using UndoHistory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App.Tree
{
    internal partial class
        ItemKind :
        EditorPages.EditorPageBase
    {
        #region Rearrange

        /// <summary>
        /// Computes vertical positions in one pass with a running offset, dRet, that starts at
        /// rowOffset. Each visible beg or rUF3IBJQJ7 gets Canvas top dRet + 1, and dRet then grows
        /// by the height of that slot. The tree is read in the order of the Children collections,
        /// so reordering overflowPanel or a ContentPanel changes the layout on the next call.
        /// </summary>
        private void
            ArrangeRows()
            {
            // The flag stays true for the whole pass and is reset only at the end, with no
            // try/finally around the loop.
            isHandlingClick = true;
            double
                dRet = rowOffset;
            foreach (ScalableItem
                iro in overflowPanel.Children)
                {
                Canvas.SetTop(iro.beg, dRet + 1);
                iro.beg.Visibility = Visibility.Visible;
                // Every beg header takes a fixed slot of 20.6, whereas clip rows below take 20.
                // For example, with rowOffset 0 the first row's header sits at 1 and dRet becomes
                // 20.6.
                dRet += 20.6;

                // When the row's dfPxSnCR2 is set, none of its children get a slot. Nested beg
                // elements and all clip rUF3IBJQJ7 elements are collapsed, so dRet advances only
                // by the row's own header and the height adjustment after the loop.
                if (iro.dfPxSnCR2)
                    {
                    foreach (UIElement
                        ij in iro.ContentPanel.Children)
                        {
                        // An exact type check is used, so subclasses of ScalableItem or
                        // ClipControl fall through both branches and are neither hidden nor
                        // positioned.
                        if (ij.GetType() == typeof(ScalableItem))
                            {
                            ScalableItem
                                jk =
                                    (ScalableItem)ij;
                            jk.beg.Visibility = Visibility.Collapsed;
                            foreach (UIElement
                                ik in jk.ContentPanel.Children)
                                {
                                if (ik.GetType() == typeof(ClipControl))
                                    {
                                    ((ClipControl)ik).rUF3IBJQJ7.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }
                        if (ij.GetType() == typeof(ClipControl))
                            {
                            ((ClipControl)ij).rUF3IBJQJ7.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                else
                    {
                    // With dfPxSnCR2 clear, the row's children are laid out in order, and nested
                    // groups are handled the same way one level down.
                    foreach (UIElement
                        ij in iro.ContentPanel.Children)
                        {
                        if (ij.GetType() == typeof(ScalableItem))
                            {
                            ScalableItem
                                jk = (ScalableItem)ij;
                            Canvas.SetTop(jk.beg, dRet + 1);
                            jk.beg.Visibility = Visibility.Visible;
                            dRet += 20.6;
                            // A nested group with dfPxSnCR2 set keeps its header but sets its
                            // clips to Hidden rather than Collapsed, and they receive no new
                            // Canvas top.
                            if (jk.dfPxSnCR2)
                                {
                                foreach (UIElement
                                    ik in jk.ContentPanel.Children)
                                    {
                                    if (ik.GetType() == typeof(ClipControl))
                                        {
                                        ((ClipControl)ik).rUF3IBJQJ7.Visibility = Visibility.Hidden;
                                        }
                                    }
                                }
                            else
                                {
                                foreach (UIElement
                                    ik in jk.ContentPanel.Children)
                                    {
                                    if (ik.GetType() == typeof(ClipControl))
                                        {
                                        ClipControl
                                            kl = (ClipControl)ik;
                                        kl.rUF3IBJQJ7.Visibility = Visibility.Visible;
                                        Canvas.SetTop(kl.rUF3IBJQJ7, dRet + 1);
                                        // Each visible clip advances the offset by 20. For
                                        // example, a header at 0 followed by one clip places the
                                        // clip at 21.6 and leaves dRet at 40.6.
                                        dRet += 20;
                                        }
                                    }
                                }
                            // After a nested group's children, dRet is adjusted by the group's
                            // dkKj2iX6b height plus twice PJwUrNX3y, minus 20. With dRet 40.6, a
                            // height of 40 and a PJwUrNX3y of 5, this gives 40.6 + 40 + 10 − 20 =
                            // 70.6.
                            dRet = dRet + (jk.dkKj2iX6b.Height) + (2 * jk.PJwUrNX3y) - 20;
                            }
                        if (ij.GetType() == typeof(ClipControl))
                            {
                            ClipControl
                                kl = (ClipControl)ij;
                            kl.rUF3IBJQJ7.Visibility = Visibility.Visible;
                            Canvas.SetTop(kl.rUF3IBJQJ7, dRet + 1);
                            dRet += 20;
                            }
                        }
                    }
                // The same adjustment is applied to the top-level row, so the next row's header
                // starts below this row's dkKj2iX6b area.
                dRet = dRet + (iro.dkKj2iX6b.Height) + (2 * iro.PJwUrNX3y) - 20;
                }
            isHandlingClick = false;
            }

        /// <summary>
        /// Assigns Panel.ZIndex to the visual that LayoutHelper.tkBQrxSqy returns for each clip's
        /// Tag. It walks rows, children and nested children in reverse, starting at 1. The last
        /// clip of the last row gets the lowest index, and clips earlier in the tree are drawn
        /// above later ones. For example, with two rows of one clip each, row 1's visual gets 1 and
        /// row 0's gets 2.
        /// </summary>
        private void
            UpdateZOrder()
            {
            // Nothing is reordered while hoverTarget is null. This is why the move methods call
            // this before they clear hoverTarget.
            if (hoverTarget == null)
                return;
            int
                zIndex = 1;
            for (int
                i = (overflowPanel.Children.Count - 1); i >= 0; i--)
                {
                ScalableItem
                    row = (ScalableItem)overflowPanel.Children[i];
                for (int
                    j = (row.ContentPanel.Children.Count - 1); j >= 0; j--)
                    {
                    UIElement
                        oi = row.ContentPanel.Children[j];
                    if (oi.GetType() == typeof(ScalableItem))
                        {
                        ScalableItem
                            oj = (ScalableItem)oi;
                        for (int
                            k = (oj.ContentPanel.Children.Count - 1); k >= 0; k--)
                            {
                            // Every child of a nested group is cast straight to ClipControl here,
                            // unlike ArrangeRows, which checks the type first.
                            ClipControl
                                ok = (ClipControl)oj.ContentPanel.Children[k];
                            UIElement
                                visual = LayoutHelper.tkBQrxSqy(ok.Tag);
                            // A clip with no visual is skipped and does not use up an index, so
                            // the indices stay consecutive.
                            if (visual != null)
                                {
                                Panel.SetZIndex(visual, zIndex);
                                zIndex++;
                                }
                            }
                        }
                    else
                        {
                        ClipControl
                            ios = (ClipControl)oi;
                        UIElement
                            visual = LayoutHelper.tkBQrxSqy(ios.Tag);
                        if (visual != null)
                            {
                            Panel.SetZIndex(visual, zIndex);
                            zIndex++;
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Detaches a group from the tree, then refreshes layout and notifies listeners. If the
        /// group has no Parent, the detach step is skipped but the refresh and the
        /// RightResizeHandle call still run.
        /// </summary>
        private void
            MoveGroup(ScalableItem group, DiagramNode node)
            {
            if (group.Parent != null)
                {
                // With no ParentNode, the group is taken out of its parent StackPanel.
                // Host.CBp7BW81m is called on its beg and on every clip's rUF3IBJQJ7 at both
                // levels, and each clip's visual is removed from dropCanvas if it is there.
                if (node.ParentNode == null)
                    {
                    StackPanel ru = (StackPanel)group.Parent;
                    ru.Children.Remove(group);
                    if (group.beg != null)
                        Host.CBp7BW81m(group.beg);
                    for (int ffeee = 0; ffeee < group.ContentPanel.Children.Count; ffeee++)
                        {
                        if (group.ContentPanel.Children[ffeee].GetType() == typeof(ClipControl))
                            {
                            ClipControl er = (ClipControl)group.ContentPanel.Children[ffeee];
                            Host.CBp7BW81m(er.rUF3IBJQJ7);
                            UIElement
                                visual = LayoutHelper.tkBQrxSqy(er.Tag);
                            if (visual != null)
                                {
                                // The Contains check limits removal to visuals that are currently
                                // in dropCanvas.
                                if (dropCanvas.Children.Contains(visual))
                                    {
                                    dropCanvas.Children.Remove(visual);
                                    }
                                }
                            }
                        if (group.ContentPanel.Children[ffeee].GetType() == typeof(ScalableItem))
                            {
                            ScalableItem yt = (ScalableItem)group.ContentPanel.Children[ffeee];
                            if (yt.beg != null)
                                Host.CBp7BW81m(yt.beg);
                            for (int ffrw = 0; ffrw < yt.ContentPanel.Children.Count; ffrw++)
                                {
                                if (yt.ContentPanel.Children[ffrw].GetType() == typeof(ClipControl))
                                    {
                                    ClipControl er = (ClipControl)yt.ContentPanel.Children[ffrw];
                                    Host.CBp7BW81m(er.rUF3IBJQJ7);
                                    UIElement
                                        visual = LayoutHelper.tkBQrxSqy(er.Tag);
                                    if (visual != null)
                                        {
                                        if (dropCanvas.Children.Contains(visual))
                                            {
                                            dropCanvas.Children.Remove(visual);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                else
                    {
                    // With a ParentNode, only the group's direct ClipControl children are
                    // processed here. Clips inside nested groups keep their rUF3IBJQJ7
                    // registration and their visuals.
                    for (int i = 0; i < group.ContentPanel.Children.Count; i++)
                        {
                        if (group.ContentPanel.Children[i].GetType() == typeof(ClipControl))
                            {
                            ClipControl
                                jk = (ClipControl)group.ContentPanel.Children[i];
                            Host.CBp7BW81m(jk.rUF3IBJQJ7);
                            UIElement
                                visual = LayoutHelper.tkBQrxSqy(jk.Tag);
                            if (visual != null)
                                {
                                if (dropCanvas.Children.Contains(visual))
                                    {
                                    dropCanvas.Children.Remove(visual);
                                    }
                                }
                            }
                        }
                    // The group is passed to ParentNode.bei after its clips are processed, and its
                    // beg is passed to Host.CBp7BW81m afterwards.
                    if (node.ParentNode != null)
                        node.ParentNode.bei(group);
                    if (group.beg != null)
                        Host.CBp7BW81m(group.beg);
                    }
                }
            // Layout runs before the z-order pass, and hoverTarget is cleared only after
            // UpdateZOrder. Clearing it first would make UpdateZOrder return without doing
            // anything.
            ArrangeRows();
            UpdateZOrder();
            hoverTarget = null;
            ItemChanges.ItemChangeArgs
                args =
                    new ItemChanges.ItemChangeArgs(node);
            // RightResizeHandle receives an ItemChangeArgs built from the same node that drove the
            // move.
            RightResizeHandle(this,
                args);
            }

        /// <summary>
        /// Moves a single clip through node.ParentNode.bei. This happens only when node has both a
        /// ParentNode and a Panel, and that Panel contains the clip. Otherwise only the refresh and
        /// notification below run.
        /// </summary>
        private void
            MoveClip(ClipControl clip, DiagramNode node)
            {
            if (node.ParentNode != null && node.Panel != null)
                {
                if (node.Panel.Children.Contains(clip))
                    {
                    // The clip's rUF3IBJQJ7 goes to Host.CBp7BW81m before bei is called, and its
                    // visual is removed from dropCanvas after.
                    Host.CBp7BW81m(clip.rUF3IBJQJ7);
                    node.ParentNode.bei(clip);
                    UIElement
                        visual = LayoutHelper.tkBQrxSqy(clip.Tag);
                    if (visual != null)
                        {
                        if (dropCanvas.Children.Contains(visual))
                            {
                            dropCanvas.Children.Remove(visual);
                            }
                        }
                    }
                }
            // The same refresh sequence as in MoveGroup runs here, with hoverTarget cleared after
            // UpdateZOrder.
            ArrangeRows();
            UpdateZOrder();
            hoverTarget = null;
            ItemChanges.ItemChangeArgs
                args =
                    new ItemChanges.ItemChangeArgs(node);
            RightResizeHandle(this,
                args);
            }

        /// <summary>
        /// Searches for hoverTarget at three depths: top-level rows, a row's direct children, and
        /// the children of nested groups. It builds a DiagramNode describing the move and acts on
        /// the first match only. If hoverTarget is null or not found, nothing happens.
        /// </summary>
        public void
            DetachHoverTarget()
            {
            if (hoverTarget == null)
                return;
            foreach (ScalableItem
                row in overflowPanel.Children)
                {
                // A top-level row becomes a group move. Its DiagramNode gets this as the second
                // argument and null as the third, where deeper matches pass their containing
                // group.
                if (row == hoverTarget)
                    {
                    DiagramNode
                        node = new DiagramNode(UndoManager.DiagramHost.Move, this, null, row);
                    MoveGroup(row, node);
                    // Each match returns at once. The move changes the collections this foreach is
                    // enumerating, so the loop must not continue.
                    return;
                    }
                foreach (UIElement
                    child in row.ContentPanel.Children)
                    {
                    if (child.GetType() == typeof(ScalableItem))
                        {
                        ScalableItem
                            subGroup = (ScalableItem)child;
                        // A nested group that is itself the target is moved as a group, with its
                        // row and the row's Tag recorded in the node.
                        if (child == hoverTarget)
                            {
                            DiagramNode
                                node = new DiagramNode(UndoManager.DiagramHost.Move, row.Tag, row, subGroup);
                            MoveGroup(subGroup, node);
                            return;
                            }
                        foreach (UIElement subChild in subGroup.ContentPanel.Children)
                            {
                            // A match inside a nested group is treated as a clip, and hoverTarget
                            // is cast to ClipControl.
                            if (subChild == hoverTarget)
                                {
                                DiagramNode
                                    node = new DiagramNode(UndoManager.DiagramHost.Move, subGroup.Tag, subGroup, (ClipControl)hoverTarget);
                                MoveClip((ClipControl)hoverTarget, node);
                                return;
                                }
                            }
                        }
                    else
                        {
                        // A direct child that is not a ScalableItem is treated as a clip, and
                        // hoverTarget is cast to ClipControl.
                        if (child == hoverTarget)
                            {
                            DiagramNode
                                node = new DiagramNode(UndoManager.DiagramHost.Move, row.Tag, row, (ClipControl)hoverTarget);
                            MoveClip((ClipControl)hoverTarget, node);
                            return;
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Handles drops on the top-level panel. Items are read with a fixed position of (0, 0),
        /// and only DiagramNode items are processed. For a node whose Source is this page, the
        /// group is appended to the end of overflowPanel, which reverses MoveGroup's top-level
        /// detach. A node from any other source shows a message box instead.
        /// </summary>
        private void
            OnPanelDrop(object sender,
                    DragEventArgs e)
            {
            // The event is marked handled first, so it stops at this panel.
            e.Handled = true;
            List<object>
                items =
                    AlbumEditorPage
                        .GetDroppedItems(e,
                                    new Point(0, 0));
            foreach (object
                item in items)
                {
                if (item.GetType() == typeof(DiagramNode))
                    {
                    DiagramNode
                        node =
                            (DiagramNode)item;
                    if (node.Source == this)
                        {
                        // UndoManager.ClearSelected runs for the node before its group is
                        // re-added.
                        UndoHistory
                            .UndoManager
                            .ClearSelected(node);
                        if (node.Control != null)
                            {
                            ScalableItem
                                group = node.Control;
                            // The group is appended, so it becomes the last row and takes the
                            // lowest z-order on the next UpdateZOrder pass.
                            overflowPanel.Children.Add(node.Control);
                            if (node.Overlay != null)
                                AlbumEditorPage.ajo(node.Overlay);
                            // Host.Pcjr8BndI is called on the group's beg and on the rUF3IBJQJ7 of
                            // each clip at both levels, the same elements that MoveGroup passed to
                            // Host.CBp7BW81m.
                            if (group.beg != null)
                                Host.Pcjr8BndI(group.beg);
                            for (int iq = 0; iq < group.ContentPanel.Children.Count; iq++)
                                {
                                if (group.ContentPanel.Children[iq].GetType() == typeof(ClipControl))
                                    {
                                    ClipControl
                                        hello = (ClipControl)group.ContentPanel.Children[iq];
                                    Host.Pcjr8BndI(hello.rUF3IBJQJ7);
                                    UIElement
                                        visual = LayoutHelper.tkBQrxSqy(hello.Tag);
                                    if (visual != null)
                                        {
                                        // Each visual is added only if dropCanvas does not already
                                        // hold it, so repeated drops do not add it twice.
                                        if (!dropCanvas.Children.Contains(visual))
                                            {
                                            dropCanvas.Children.Add(visual);
                                            }
                                        }
                                    }
                                if (group.ContentPanel.Children[iq].GetType() == typeof(ScalableItem))
                                    {
                                    ScalableItem
                                        ifg = (ScalableItem)group.ContentPanel.Children[iq];
                                    if (ifg.beg != null)
                                        Host.Pcjr8BndI(ifg.beg);
                                    for (int jkttt = 0; jkttt < ifg.ContentPanel.Children.Count; jkttt++)
                                        {
                                        if (ifg.ContentPanel.Children[jkttt].GetType() == typeof(ClipControl))
                                            {
                                            ClipControl
                                                hello = (ClipControl)ifg.ContentPanel.Children[jkttt];
                                            Host.Pcjr8BndI(hello.rUF3IBJQJ7);
                                            UIElement
                                                visual = LayoutHelper.tkBQrxSqy(hello.Tag);
                                            if (visual != null)
                                                {
                                                if (!dropCanvas.Children.Contains(visual))
                                                    {
                                                    dropCanvas.Children.Add(visual);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            // The exact-type check means only a Tag whose runtime type is
                            // ImageItem becomes the active item. In that case the image is made
                            // the active button, activeBlock is cleared, and hoverTarget is set to
                            // the image's Handler.
                            if (group.Tag != null && group.Tag.GetType() == typeof(ImageItem))
                                {
                                ImageItem image = (ImageItem)group.Tag;
                                activeButton = image;
                                activeBlock = null;
                                hoverTarget = image.Handler;
                                // SeU33vqoUa is called with ItemKind2.Moved only while IsRecording
                                // is true.
                                if (IsRecording)
                                    {
                                    SeU33vqoUa(ItemKind2.Moved,
                                               image);
                                    }
                                }
                            }
                        }
                    else
                        MessageBox
                            .Show("OOT");
                    }
                }
            }
        /// <summary>
        /// Handles drops onto a ScalableItem. The sender is cast to ScalableItem, and the drop
        /// point is measured relative to that group. Each dropped DiagramNode is passed to
        /// DropElement with that point, and other item types are ignored.
        /// </summary>
        private void
            OnGroupDrop(object sender,
                    DragEventArgs e)
            {
            e.Handled = true;
            ScalableItem output = (ScalableItem)sender;

            // Unlike the panel handler, which uses (0, 0), this point is also passed to
            // GetDroppedItems, so the items are read at the actual drop location.
            Point
                pt = e.GetPosition(output);
            List<object>
                items =
                    AlbumEditorPage
                        .GetDroppedItems(e,
                                    pt);
            foreach (object
                item in items)
                {
                if (item.GetType() == typeof(DiagramNode))
                    {
                    DropElement(output,
                              (DiagramNode)item, pt);
                    }
                }
            }
        #endregion
        }
    }
