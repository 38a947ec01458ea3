/*
 * Reacts to a change of pointer tool by updating the cursor, turning a path drawn with the
 * previous tool into the pending item, and placing the connection element and the color handle on
 * the canvases. It works through shared window state: currentMode, leftSelection, activeTool,
 * PendingItem, dockState, connection and colorApplier. Each step reads state that earlier steps
 * may have just changed, so the order matters. The layer that receives an element is picked from
 * ActiveTool, and each element is first removed from every canvas so it ends up in at most one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Bitmaps;
using ShapeEntries;
using TextEntries;
using PointerTools;
using CanvasTools;
using PointerSource = PointerTools.PointerTool.PointerSource;
namespace CanvasEditor
{
    internal partial class EditorWindow : System.Windows.Window
    {
        /// <summary>
        /// Runs top to bottom with three early returns, and each one skips every later step,
        /// including creating the new tool and removing the color handle.
        /// </summary>
        private void OnToolChanged(object sender, Events.ItemMouseEventArgs e)
        {
            // The outgoing mode is kept so the check below can tell whether the tool being left
            // was a drawing tool.
            leftSelection = currentMode;
            currentMode = e.Source;
            this.Cursor = Cursors.Arrow;
            if (e.Source == PointerSource.MouseMove)
                this.Cursor = Cursors.ScrollAll;
            // The path is committed only when leaving an UP_MOUSE_DOWN-category tool for MouseDown
            // or DoubleClick. This must run before the block that replaces activeTool, because it
            // reads the old tool's path.
            if (activeTool != null && PointerCategories.GetCategory(leftSelection) == PointerSource.UP_MOUSE_DOWN && (e.Source == PointerSource.MouseDown || e.Source == PointerSource.DoubleClick))
            {
                PathEditor.PathNode node = activeTool.GetPath();
                // A degenerate path makes the method return here, so activeTool stays the old tool
                // and no canvas cleanup happens.
                if (node.IsDegenerate)
                    return;
                // The new node becomes PendingItem right away. For example, finishing a drawing
                // with DoubleClick commits the path here, and the DoubleClick block below then
                // attaches the connection to that same node.
                PendingItem = node;
                node.Shape.MouseDown += new MouseButtonEventHandler(HandleMouseDown);
                dockState = App.Tree.ItemKind.DockMode.EditPath;
                dragRouter.AddPath(node);
                AddPathNode(node);
                Selection.Select(PendingItem);
            }
            // The connection is detached from all three canvases first, so re-attaching it never
            // adds it twice.
            if (e.Source == PointerSource.DoubleClick)
            {
                if (PendingItem == null)
                    return;
                if (MainCanvas.Children.Contains(connection))
                    MainCanvas.Children.Remove(connection);
                if (OverlayCanvas.Children.Contains(connection))
                    OverlayCanvas.Children.Remove(connection);
                if (LowerCanvas.Children.Contains(connection))
                    LowerCanvas.Children.Remove(connection);
                // Types are matched with GetType() ==, so a subclass of these item types matches
                // no branch. In that case, or when ActiveTool names none of the listed layers, the
                // connection stays off every canvas.
                if (PendingItem.GetType() == typeof(BitmapItem))
                {
                    Image image = (Image)((BitmapItem)PendingItem).ImageElement;
                    connection.RenderTransform = image.RenderTransform;
                    connection.Attach(PendingItem, App.Tree.ItemKind.MarginTop);
                    if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                        MainCanvas.Children.Add(connection);
                    else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                        LowerCanvas.Children.Add(connection);
                }
                if (PendingItem.GetType() == typeof(FourthGroupEntry))
                {
                    Path path = (Path)((FourthGroupEntry)PendingItem).ShapeElement;
                    connection.Attach(PendingItem, App.Tree.ItemKind.MarginTop);
                    connection.RenderTransform = path.RenderTransform;
                    if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                        MainCanvas.Children.Add(connection);
                    else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                        LowerCanvas.Children.Add(connection);
                }
                if (PendingItem.GetType() == typeof(FifthGroupEntry))
                {
                    TextBlock text = (TextBlock)((FifthGroupEntry)PendingItem).Element;
                    connection.Attach(PendingItem, App.Tree.ItemKind.MarginTop);
                    connection.RenderTransform = text.RenderTransform;
                    if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                        MainCanvas.Children.Add(connection);
                    else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                        LowerCanvas.Children.Add(connection);
                }
                // Path nodes are the only items whose connection may go on the OverlayCanvas.
                if (PendingItem.GetType() == typeof(PathEditor.PathNode))
                {
                    Path path = ((PathEditor.PathNode)PendingItem).Shape;
                    connection.Attach(PendingItem, App.Tree.ItemKind.MarginTop);
                    connection.RenderTransform = path.RenderTransform;
                    if (ActiveTool == App.Tree.ItemKind.DisplayMode.Overlay)
                        OverlayCanvas.Children.Add(connection);
                    else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                        MainCanvas.Children.Add(connection);
                    else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                        LowerCanvas.Children.Add(connection);
                }
            }
            else
            {
                // Any mode other than DoubleClick clears the old tool's preview and the connection
                // from every canvas.
                if (activeTool != null)
                {
                    if (MainCanvas.Children.Contains(activeTool.Preview))
                        MainCanvas.Children.Remove(activeTool.Preview);
                    if (OverlayCanvas.Children.Contains(activeTool.Preview))
                        OverlayCanvas.Children.Remove(activeTool.Preview);
                    if (LowerCanvas.Children.Contains(activeTool.Preview))
                        LowerCanvas.Children.Remove(activeTool.Preview);
                }
                if (MainCanvas.Children.Contains(connection))
                    MainCanvas.Children.Remove(connection);
                if (LowerCanvas.Children.Contains(connection))
                    LowerCanvas.Children.Remove(connection);
                if (OverlayCanvas.Children.Contains(connection))
                    OverlayCanvas.Children.Remove(connection);
            }
            // A drawing-category source gets a fresh CommandHandler, replacing the old one after
            // its path was read above.
            if (PointerCategories.GetCategory(e.Source) == PointerSource.UP_MOUSE_DOWN)
            {
                activeTool = new CommandHandler(e.Source);
                dockState = App.Tree.ItemKind.DockMode.Drawing;
            }
            // The color handle is shown again only on MouseUp. Any other source takes it off the
            // canvases in the else branch.
            if (e.Source == PointerSource.MouseUp)
            {
                // With nothing pending, the method returns before the handle is removed, so a
                // handle already shown stays where it is.
                if (PendingItem == null)
                    return;
                // The handle is only ever added to the Main or Lower canvas, so only those two are
                // cleared.
                if (MainCanvas.Children.Contains(colorApplier.Handle))
                    MainCanvas.Children.Remove(colorApplier.Handle);
                if (LowerCanvas.Children.Contains(colorApplier.Handle))
                    LowerCanvas.Children.Remove(colorApplier.Handle);
                if (PendingItem.GetType() == typeof(FourthGroupEntry))
                {
                    Path path = (Path)((FourthGroupEntry)PendingItem).ShapeElement;
                    // A handle is shown only for a non-null fill whose exact type is not
                    // SolidColorBrush, for example a gradient. A plain solid fill gets no handle.
                    if (path.Fill != null && path.Fill.GetType() != typeof(System.Windows.Media.SolidColorBrush))
                    {
                        // The bounds come from the shape's Canvas.Left, Canvas.Top, Width and
                        // Height.
                        colorApplier.Apply(path, path.Fill, new System.Windows.Rect(Canvas.GetLeft(path), Canvas.GetTop(path), path.Width, path.Height), App.Tree.ItemKind.MarginTop);
                        if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                            MainCanvas.Children.Add(colorApplier.Handle);
                        else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                            LowerCanvas.Children.Add(colorApplier.Handle);
                    }
                }
                else if (PendingItem.GetType() == typeof(FifthGroupEntry))
                {
                    TextBlock text = (TextBlock)((FifthGroupEntry)PendingItem).Element;
                    if (text.Foreground != null && text.Foreground.GetType() != typeof(System.Windows.Media.SolidColorBrush))
                    {
                        // Text uses ActualWidth and ActualHeight, the measured layout size, rather
                        // than the Width and Height the path branch uses.
                        colorApplier.Apply(text, text.Foreground, new System.Windows.Rect(Canvas.GetLeft(text), Canvas.GetTop(text), text.ActualWidth, text.ActualHeight), App.Tree.ItemKind.MarginTop);
                        if (ActiveTool == App.Tree.ItemKind.DisplayMode.Main)
                            MainCanvas.Children.Add(colorApplier.Handle);
                        else if (ActiveTool == App.Tree.ItemKind.DisplayMode.Lower)
                            LowerCanvas.Children.Add(colorApplier.Handle);
                    }
                }
            }
            else
            {
                // Every source other than MouseUp hides the handle.
                if (MainCanvas.Children.Contains(colorApplier.Handle))
                    MainCanvas.Children.Remove(colorApplier.Handle);
                if (LowerCanvas.Children.Contains(colorApplier.Handle))
                    LowerCanvas.Children.Remove(colorApplier.Handle);
            }

        }
    }
}
