/*
 * Drags canvas items with the mouse across three editing surfaces chosen by ActiveTool: Overlay,
 * Main and Lower. HandleMouseDown takes the item from the pressed element's Tag into PendingItem
 * and selects it in the active timeline. It also stores the pointer position in dragOffset and the
 * element's start position in lastMousePoint, then sets dockState to Moving. HandleMouseMove
 * places the element at the start position plus the pointer's travel, through Canvas.Left/Top or,
 * when IsLocked is true on Main and Lower, through the element's TranslateTransform. HandleMouseUp
 * refreshes and commits the item, records undo snapshots of the final position and, unless a tool
 * is active, returns dockState to Idle; in Connecting mode the press and move also drive the
 * connection object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Shapes;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CanvasEditor
{
    partial class EditorWindow : System.Windows.Window
    {
        /// <summary>
        /// Ends a press. With a tool active, only the tool is completed. Otherwise the item's
        /// element is looked up and its bounds and change notice are refreshed. If a move was in
        /// progress, the item is also committed, refreshed in its timeline and its final position
        /// is recorded for undo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseUp(MouseButtonEventArgs e)
        {
            // In Viewing mode a press never starts a move, so there is nothing to finish.
            if (currentMode == PointerTools.PointerTool.PointerSource.Viewing)
                return;

            // While a tool owns the pointer, the release completes it and skips all item handling,
            // leaving dockState as ToolActive.
            if (dockState == App.Tree.ItemKind.DockMode.ToolActive && activeTool != null)
            {
                activeTool.Complete();

                return;
            }

            // Copies PendingItem into the pendingItem field before the checks below, so the field
            // is updated even when the release then returns early.
            pendingItem = PendingItem;

            //если объект не выделен
            if (PendingItem == null)
                return;

            // Each item type exposes its visual under a different member. GetType() is compared
            // exactly, so a type derived from one of these classes matches none of them and leaves
            // element null. HandleMouseMove repeats this chain, so keep the two lists of types in
            // step.
            UIElement element = null;

            if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                element = ((Albums.PhotoAlbum)PendingItem).Container;

            if (PendingItem.GetType() == typeof(Bitmaps.BitmapItem))
                element = ((Bitmaps.BitmapItem)PendingItem).ImageElement;

            if (PendingItem.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                element = ((ShapeEntries.FourthGroupEntry)PendingItem).LinePath;

            // The cast to Markers.ElementItem throws InvalidCastException unless FifthGroupEntry
            // is, or derives from, that type.
            if (PendingItem.GetType() == typeof(TextEntries.FifthGroupEntry))
                element = ((Markers.ElementItem)PendingItem).Root;

            if (PendingItem.GetType() == typeof(PathEditor.PathNode))
                element = ((PathEditor.PathNode)PendingItem).Shape;

            if (PendingItem.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                element = ((PhotoSlideshow.PhotoSlide)PendingItem).Target; 

            if (PendingItem.GetType() == typeof(AnimatedLayout.EffectHostBase))
                element = ((AnimatedLayout.EffectHostBase)PendingItem).Element;

            if (PendingItem.GetType() == typeof(FrameItems.FrameItem))
                element = ((FrameItems.FrameItem)PendingItem).Frame;

            if (PendingItem.GetType() == typeof(LabelItems.LabelItem))
                element = ((LabelItems.LabelItem)PendingItem).TextElement;

            // An unrecognised item ends the release here, which also skips the reset of dockState
            // at the end.
            if (element == null)
                return;

            // Bounds and change notice run for every release over a recognised item, even when no
            // move was started, such as after a press that began a connection drag and returned
            // before setting Moving.
            RefreshBounds(PendingItem);

            NotifyChanged(PendingItem);

            // Only a release after a press that reached Moving commits the item and records undo.
            if (dockState == App.Tree.ItemKind.DockMode.Moving)
            {
                Selection.Commit(PendingItem);

                if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
                {
                    // Overlay items are positioned by Canvas.Top/Left, so those two values are
                    // recorded for undo.
                    Sequencer.UpdateItem(PendingItem);

                    RecordUndo(PendingItem, new ElementSnapshots.ElementSnapshot(
                                    Canvas.TopProperty, element, Canvas.GetTop(element)));

                    RecordUndo(PendingItem, new ElementSnapshots.ElementSnapshot(
                                    Canvas.LeftProperty, element, Canvas.GetLeft(element)));
                }
                else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                {
                    // The item is refreshed in whichever timeline is ActivePlayer.
                    // SecondaryTimeline is shown when it is the active player or when the item is
                    // a PhotoAlbum, and collapsed otherwise.
                    if (ActivePlayer == PreviewPlayer)
                    {
                        PreviewPlayer.RefreshItem(PendingItem);

                        if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                            SecondaryTimeline.Visibility = Visibility.Visible;
                        else
                            SecondaryTimeline.Visibility = Visibility.Collapsed;

                    }
                    else
                      if (ActivePlayer == SecondaryTimeline)
                        {
                            SecondaryTimeline.RefreshItem(PendingItem);

                            SecondaryTimeline.Visibility = Visibility.Visible;
                        }
                    else
                            {
                                MainTimeline.RefreshItem(PendingItem);

                            if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                                SecondaryTimeline.Visibility = Visibility.Visible;
                            else
                                SecondaryTimeline.Visibility = Visibility.Collapsed;
                        }

                    // A locked drag moved the TranslateTransform rather than Canvas.Left/Top, so
                    // its X and Y are recorded. An unlocked Main drag records no undo snapshot
                    // here.
                    if (IsLocked == true)
                    {
                        // Requires element.RenderTransform to be a TransformGroup, otherwise the
                        // cast throws, and relies on FindTransform returning a TranslateTransform
                        // from it.
                        TranslateTransform translate = (TranslateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(TranslateTransform));

                        RecordUndo(PendingItem, new ElementSnapshots.ElementSnapshot(
                                        TranslateTransform.XProperty, translate, translate.X));

                        RecordUndo(PendingItem, new ElementSnapshots.ElementSnapshot(
                                        TranslateTransform.YProperty, translate, translate.Y));
                    }
                }
                else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                {
                    // Lower items are refreshed only in ThirdTimeline, whatever ActivePlayer is,
                    // and as in Main only locked drags record undo.
                    ThirdTimeline.RefreshItem(PendingItem);

                    if (IsLocked == true)
                    {
                        TranslateTransform translate = (TranslateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(TranslateTransform));

                        RecordUndo(PendingItem, new ElementSnapshots.ElementSnapshot(
                                        TranslateTransform.XProperty, translate, translate.X));

                        RecordUndo(PendingItem, new ElementSnapshots.ElementSnapshot(
                                        TranslateTransform.YProperty, translate, translate.Y));
                    }
                }
            }

            // A ToolActive state is left untouched. Every other state, including Moving, returns
            // to Idle, so later mouse moves no longer reposition the item.
            if (dockState != App.Tree.ItemKind.DockMode.ToolActive)
                dockState = App.Tree.ItemKind.DockMode.Idle;
        }

        /// <summary>
        /// Follows the pointer while the left button is held. In Connecting mode it drags the
        /// pending connection, and once a press has set Moving it moves the pending item's element
        /// so the element keeps the offset it had from the pointer at the press.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseMove(MouseEventArgs e)
        {
            if (PendingItem == null)
                return;

            if (currentMode == PointerTools.PointerTool.PointerSource.Viewing)
                return;

            // Marked handled before the button check, so moves with the button released are still
            // consumed whenever an item is pending outside Viewing mode.
            e.Handled = true;

            if (e.LeftButton == MouseButtonState.Released)
                return;

            UIElement element = null;

            // Runs before the Moving check. A press that calls connection.BeginDrag returns before
            // dockState becomes Moving, so placing this after that check would stop the connection
            // from following the pointer.
            if (currentMode == PointerTools.PointerTool.PointerSource.Connecting &&
                connection.IsActive == true)
            {
                if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
                    DragConnection(e, OverlayCanvas);
                else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                    DragConnection(e, MainCanvas);
                else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                    DragConnection(e, LowerCanvas);
            }

            // Only a press that set up a move may reposition the item.
            if (dockState != App.Tree.ItemKind.DockMode.Moving)
                return;

            // Same type-to-element lookup as in HandleMouseUp. An item whose exact type is not
            // listed cannot be dragged.
            if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                element = ((Albums.PhotoAlbum)PendingItem).Container;

            if (PendingItem.GetType() == typeof(Bitmaps.BitmapItem))
                element = ((Bitmaps.BitmapItem)PendingItem).ImageElement;

            if (PendingItem.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                element = ((ShapeEntries.FourthGroupEntry)PendingItem).LinePath;

            if (PendingItem.GetType() == typeof(TextEntries.FifthGroupEntry))
                element = ((Markers.ElementItem)PendingItem).Root;

            if (PendingItem.GetType() == typeof(PathEditor.PathNode))
                element = ((PathEditor.PathNode)PendingItem).Shape;

            if (PendingItem.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                element = ((PhotoSlideshow.PhotoSlide)PendingItem).Target;

            if (PendingItem.GetType() == typeof(AnimatedLayout.EffectHostBase))
                element = ((AnimatedLayout.EffectHostBase)PendingItem).Element;

            if (PendingItem.GetType() == typeof(FrameItems.FrameItem))
                element = ((FrameItems.FrameItem)PendingItem).Frame;

            if (PendingItem.GetType() == typeof(LabelItems.LabelItem))
                element = ((LabelItems.LabelItem)PendingItem).TextElement;

            if (element == null)
                return;

            if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
            {
                Point position = e.GetPosition(OverlayCanvas);

                // New position = start + pointer now - pointer at press. For example, an element
                // at Left 100, pressed at X 120 with the pointer now at X 150, goes to 100 + 150 -
                // 120 = 130, moving by the same 30 as the pointer.
                element.SetValue(Canvas.LeftProperty, lastMousePoint.X + position.X - dragOffset.X);
                element.SetValue(Canvas.TopProperty, lastMousePoint.Y + position.Y - dragOffset.Y);

                // The selection and ApplySnapshot receive the same computed coordinates on every
                // move, not only at release.
                Selection.UpdateProperty(PendingItem, Canvas.TopProperty);
                Selection.UpdateProperty(PendingItem, Canvas.LeftProperty);

                ApplySnapshot(PendingItem,
                        new ElementSnapshots.ElementSnapshot(
                                Canvas.LeftProperty, lastMousePoint.X + position.X - dragOffset.X));

                ApplySnapshot(PendingItem,
                        new ElementSnapshots.ElementSnapshot(
                                Canvas.TopProperty, lastMousePoint.Y + position.Y - dragOffset.Y));
            }
            else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
            {

                Point position = e.GetPosition(MainCanvas);

                // Locked items move through their TranslateTransform and leave Canvas.Left/Top
                // alone. At the press, lastMousePoint was read from this same transform, so the
                // sum stays in one coordinate system.
                if (IsLocked == true)
                {
                    TranslateTransform translate = (TranslateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(TranslateTransform));

                    translate.X = lastMousePoint.X + position.X - dragOffset.X;
                    translate.Y = lastMousePoint.Y + position.Y - dragOffset.Y;

                    Selection.UpdateProperty(PendingItem, TranslateTransform.XProperty);
                    Selection.UpdateProperty(PendingItem, TranslateTransform.YProperty);

                    // When colorApplier's Handle is on MainCanvas and a FourthGroupEntry is
                    // dragged, it is reattached on each move. The cast requires LinePath to be a
                    // Path.
                    if (MainCanvas.Children.Contains((UIElement)colorApplier.Handle) == true &&
                            PendingItem.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                    {
                        ShapeEntries.FourthGroupEntry entry =
                            (ShapeEntries.FourthGroupEntry)PendingItem;

                        colorApplier.Attach((Path)entry.LinePath);
                    }
                }
                else
                {
                    double left = lastMousePoint.X + position.X - dragOffset.X;
                    double top = lastMousePoint.Y + position.Y - dragOffset.Y;

                    element.SetValue(Canvas.LeftProperty, left);
                    element.SetValue(Canvas.TopProperty, top);

                    Selection.UpdateProperty(PendingItem, Canvas.LeftProperty);
                    Selection.UpdateProperty(PendingItem, Canvas.TopProperty);

                    // Only the unlocked branch calls RefreshPosition on a PhotoAlbum after its
                    // Canvas position changes.
                    if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                        ((Albums.PhotoAlbum)PendingItem).RefreshPosition();

                    // Moves the connection to the same left and top just given to the element.
                    if (currentMode == PointerTools.PointerTool.PointerSource.Connecting)
                        connection.MoveTo(new Point(left, top));
                }
            }
            else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
            {
                // Mirrors Main against LowerCanvas, except that in the unlocked branch
                // RefreshPosition runs before the selection updates.
                Point position = e.GetPosition(LowerCanvas);

                if (IsLocked == true)
                {
                    TranslateTransform translate = (TranslateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(TranslateTransform));

                    translate.X = lastMousePoint.X + position.X - dragOffset.X;
                    translate.Y = lastMousePoint.Y + position.Y - dragOffset.Y;

                    Selection.UpdateProperty(PendingItem, TranslateTransform.XProperty);
                    Selection.UpdateProperty(PendingItem, TranslateTransform.YProperty);

                    if (LowerCanvas.Children.Contains((UIElement)colorApplier.Handle) == true &&
                            PendingItem.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                    {
                        ShapeEntries.FourthGroupEntry entry =
                            (ShapeEntries.FourthGroupEntry)PendingItem;

                        colorApplier.Attach((Path)entry.LinePath);
                    }
                }
                else
                {
                    double left = lastMousePoint.X + position.X - dragOffset.X;
                    double top = lastMousePoint.Y + position.Y - dragOffset.Y;

                    element.SetValue(Canvas.LeftProperty, left);
                    element.SetValue(Canvas.TopProperty, top);

                    if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                        ((Albums.PhotoAlbum)PendingItem).RefreshPosition();

                    Selection.UpdateProperty(PendingItem, Canvas.LeftProperty);
                    Selection.UpdateProperty(PendingItem, Canvas.TopProperty);

                    if (currentMode == PointerTools.PointerTool.PointerSource.Connecting)
                        connection.MoveTo(new Point(left, top));
                }
            }
        }

        /// <summary>
        /// Starts a press on an item element. It takes the item from the element's Tag, handles
        /// connection clicks in Connecting mode and selects the item in the active timeline. It
        /// then stores the pointer and element start positions that HandleMouseMove combines, and
        /// finally sets dockState to Moving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseDown(Object sender, MouseButtonEventArgs e)
        {
            // Focus moves to rootCanvas on every press, before the Viewing and tool checks, so
            // even ignored presses take keyboard focus.
            Keyboard.Focus(rootCanvas);

            if (currentMode == PointerTools.PointerTool.PointerSource.Viewing)
                return;

            // While a tool owns the pointer, the press is left unhandled and keeps routing;
            // HandleMouseUp later completes the tool.
            if (dockState == App.Tree.ItemKind.DockMode.ToolActive && activeTool != null)
                return;

            // The sender is treated as the dragged element and must be a UIElement, or this cast
            // throws. Its Canvas position or transform is read below.
            UIElement element = (UIElement)sender;
            e.Handled = true;

            // Tag is read only for these five exact control types. Any other sender, or a null
            // Tag, leaves PendingItem unchanged, so the press acts on the item that was already
            // pending.
            Object tag = null;

            if (sender.GetType() == typeof(Canvas))
                tag = ((Canvas)sender).Tag;

            if (sender.GetType() == typeof(Image))
                tag = ((Image)sender).Tag;

            if (sender.GetType() == typeof(Path))
                tag = ((Path)sender).Tag;

            if (sender.GetType() == typeof(TextBlock))
                tag = ((TextBlock)sender).Tag;

            if (sender.GetType() == typeof(Border))
                tag = ((Border)sender).Tag;

            if (tag != null)
                PendingItem = tag;

            // In Connecting mode, pressing a PhotoAlbum ends the press without a connection or a
            // move.
            if (currentMode == PointerTools.PointerTool.PointerSource.Connecting && PendingItem != null)
            {
                if (PendingItem.GetType() == typeof(Albums.PhotoAlbum))
                {
                    return;
                }
                else
                {
                    // Pressing an item other than connection.Source connects to it with a kind
                    // chosen by ActiveTool and then still falls through to a normal move.
                    if (PendingItem != connection.Source)
                    {
                        if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
                            connection.Connect(PendingItem, App.Tree.ItemKind.MarginLeft);
                        else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                            connection.Connect(PendingItem, App.Tree.ItemKind.MarginTop);
                        else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                            connection.Connect(PendingItem, App.Tree.ItemKind.PaddingRight);
                    }
                    else
                    {
                        // Pressing the source itself starts a connection drag only while the
                        // connection is active; otherwise the press falls through to a normal
                        // move.
                        if (connection.IsActive == true)
                        {
                            // The point stays (0,0) if ActiveTool matches none of the three modes.
                            Point point = new Point();

                            if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
                                point = e.GetPosition(OverlayCanvas);
                            else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                                point = e.GetPosition(MainCanvas);
                            else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                                point = e.GetPosition(LowerCanvas);

                            connection.BeginDrag(PendingItem, point);
                            return;
                        }
                    }
                }
            }

            // Selection goes to the timeline that is ActivePlayer. Any player other than
            // PreviewPlayer and SecondaryTimeline falls back to MainTimeline.
            if (tag != null)
            {
                if (ActivePlayer == PreviewPlayer)
                {
                    PreviewPlayer.SelectItem(tag);
                }
                else if (ActivePlayer == SecondaryTimeline)
                {
                    SecondaryTimeline.SelectItem(tag);
                }
                else
                    MainTimeline.SelectItem(tag);
            }

            // IsPaused ends true only for an Overlay press and false for every other mode.
            IsPaused = false;

            if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
            {
                IsPaused = true;

                // dragOffset holds the pointer at the press and lastMousePoint the element's
                // position at the press, both relative to OverlayCanvas.
                dragOffset = e.GetPosition(OverlayCanvas);
                // If Left or Top was never set, Canvas.GetLeft/GetTop return NaN, and every
                // position computed from it during the drag is NaN too.
                lastMousePoint = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
            {
                dragOffset = e.GetPosition(MainCanvas);

                // A running main storyboard is stopped on MainCanvas before the start position is
                // read. Stop removes its animated values, so it no longer overrides what is read
                // and set during the drag. The state is checked only when the storyboard has
                // children.
                if (MainTimeline.Animator.GetStoryboard().Children.Count > 0)
                    if (MainTimeline.Animator.GetStoryboard().GetCurrentState(MainCanvas) == System.Windows.Media.Animation.ClockState.Active)
                        MainTimeline.Animator.GetStoryboard().Stop(MainCanvas);

                // The transform is read on every Main press, so the element needs a TransformGroup
                // holding a TranslateTransform even when unlocked.
                TranslateTransform translate =
                (TranslateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(TranslateTransform));

                lastMousePoint = new Point(translate.X, translate.Y);

                // For unlocked items the start is replaced by Canvas.Left/Top, matching how
                // HandleMouseMove moves them.
                if (IsLocked == false)
                    lastMousePoint = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }
            else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
            {
                // Same as Main, except that the main storyboard is left running.
                dragOffset = e.GetPosition(LowerCanvas);

                TranslateTransform translate =
                (TranslateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)element.RenderTransform, typeof(TranslateTransform));

                lastMousePoint = new Point(translate.X, translate.Y);

                if (IsLocked == false)
                    lastMousePoint = new Point(Canvas.GetLeft(element), Canvas.GetTop(element));
            }

            // Set last, after every early return above, so HandleMouseMove repositions the element
            // only after a press that passed all the checks.
            dockState = App.Tree.ItemKind.DockMode.Moving;
        }
    }

}
