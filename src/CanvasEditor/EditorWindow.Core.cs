using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CanvasTools;
using AnimatedLayout;
using AnimationTimelines;
using App.Dashboard;
using App.Strings;
using App.Tree;
using App.Visuals;
using BoardLayout;
using Editors;
using ElementNodes;
using LabelItems;
using Inserters;
using Bitmaps;
using MediaViewer;
using EditorPages;
using PathEditor;
using PhotoSlideshow;
using Languages;
using Rendering.Models;
using SettingsLookup;
using FrameItems;
using ElementSnapshots;
using TaskScheduling;
using ItemChanges;
using ShapeEntries;
using TextEntries;
using Albums;
using PointerSource = PointerTools.PointerTool.PointerSource;

namespace CanvasEditor
{
    internal partial class EditorWindow
    {
        /// <summary>
        /// The document (slide, effect host, frame or label) that dropped items go into.
        /// </summary>
        private object opsdF5ZfgE;
        /// <summary>
        /// The segments of the open project.
        /// </summary>
        private List<ImageItem> handDR2n2Q;
        /// <summary>
        /// The parts the split view hides: the right panel and the tool strip.
        /// </summary>
        private UIElement XTHJGhumPO, tmid37BIBQ;
        /// <summary>
        /// The document picked last in the sequencer or a timeline.
        /// </summary>
        private object ActiveDocument;
        /// <summary>
        /// The item whose text the value box under the menu edits.
        /// </summary>
        private ItemBase editedItem;
        /// <summary>
        /// The timed changes of the overlay canvas (the documents' frames).
        /// </summary>
        private readonly Storyboard overlayStoryboard = new Storyboard();

        #region Building

        /// <summary>
        /// The menus: file, edit commands, view, settings, help and effects. Every leaf goes to
        /// OnMenuItemClick, which tells them apart by header; the effects go to
        /// OnApplyEffectClick.
        /// </summary>
        void m0rZNcpYd()
        {
            fileMenuItem = NewMenu(PropertyPaths.LookupKeyField(AttributeNames.File));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuNew));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuOpen));
            fileMenuItem2 = AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.SaveMenuKey));
            fileMenuItem2.IsEnabled = false;
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuSaveAs));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuReset));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuReparent));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuLoadDiagram));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuOpenFile));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuReload));
            AddMenuItem(fileMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuClose));

            editMenuItem = NewMenu(PropertyPaths.LookupKeyField(AttributeNames.Document));
            AddMenuItem(editMenuItem, AttributeNames.CommandA);
            AddMenuItem(editMenuItem, AttributeNames.CommandB);
            AddMenuItem(editMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CommandC));
            AddMenuItem(editMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CommandD));
            AddMenuItem(editMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CommandE));
            AddMenuItem(editMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CommandF));
            AddMenuItem(editMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CommandG));
            AddMenuItem(editMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CommandH));

            viewMenuItem = NewMenu(PropertyPaths.LookupKeyField(AttributeNames.View));
            AddMenuItem(viewMenuItem, PropertyPaths.LookupKeyField(AttributeNames.SplitViewStart) + Strings2.TextCatalog.GetText(6436) + PropertyPaths.LookupKeyField(AttributeNames.SplitViewEnd));
            // Any header OnMenuItemClick does not know brings back the default panels.
            AddMenuItem(viewMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CanvasView));
            AddMenuItem(viewMenuItem, PropertyPaths.LookupKeyField(AttributeNames.CanvasSizeStart) + Strings2.TextCatalog.GetText(6442) + PropertyPaths.LookupKeyField(AttributeNames.CanvasSizeEnd));

            toolsMenuItem = NewMenu(PropertyPaths.LookupKeyField(AttributeNames.Settings));
            AddMenuItem(toolsMenuItem, AttributeNames.DefaultLanguage);
            AddMenuItem(toolsMenuItem, FallbackSettings.AlternateLanguage);
            AddMenuItem(toolsMenuItem, PropertyPaths.LookupKeyField(AttributeNames.ShowLabelStart) + Strings2.TextCatalog.GetText(6454) + PropertyPaths.LookupKeyField(AttributeNames.FilterLabelEnd));
            AddMenuItem(toolsMenuItem, PropertyPaths.LookupKeyField(AttributeNames.ShowLabelStart) + Strings2.TextCatalog.GetText(6460) + PropertyPaths.LookupKeyField(AttributeNames.HistoryLabelEnd));

            MenuItem effectsMenuItem = NewMenu(PropertyPaths.LookupKeyField(AttributeNames.Effects));
            // The effects AnimationBase.Create builds.
            string[] effectNames = { AttributeNames.EffectName1, AttributeNames.EffectName2, AttributeNames.EffectName3 };
            foreach (string effectName in effectNames)
            {
                // In the default language the header is the effect's own name, otherwise its
                // translation, which OnApplyEffectClick maps back.
                MenuItem effectItem = new MenuItem();
                effectItem.Header = ItemKind.Footer == AttributeNames.DefaultLanguage ? effectName : PropertyPaths.LookupKeyField(effectName);
                effectItem.Click += OnApplyEffectClick;
                effectsMenuItem.Items.Add(effectItem);
            }

            helpMenuItem = NewMenu(PropertyPaths.LookupKeyField(AttributeNames.MenuHelp));
            AddMenuItem(helpMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuHelp));
            AddMenuItem(helpMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuWebsite));
            AddMenuItem(helpMenuItem, PropertyPaths.LookupKeyField(AttributeNames.MenuContact));
            AddMenuItem(helpMenuItem, PropertyPaths.LookupKeyField(AttributeNames.ShowLabelStart) + Strings2.TextCatalog.GetText(6448) + PropertyPaths.LookupKeyField(AttributeNames.AboutLabelEnd));
        }

        MenuItem NewMenu(string header)
        {
            MenuItem menu = new MenuItem();
            menu.Header = header;
            menu.Foreground = new SolidColorBrush(ItemKind.ForegroundColor);
            menuBar.Items.Add(menu);
            return menu;
        }

        MenuItem AddMenuItem(MenuItem menu, string header)
        {
            MenuItem item = new MenuItem();
            item.Header = header;
            item.Foreground = Brushes.Black;
            item.Click += OnMenuItemClick;
            menu.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The middle column: a black area that clips the canvases drawn in it.
        /// </summary>
        void ox()
        {
            centerBorder = new Border();
            centerBorder.Background = Brushes.Black;
            centerBorder.ClipToBounds = true;
            contentCanvas = new Canvas();
            centerBorder.Child = contentCanvas;
            spacerBorder.Child = centerBorder;
        }

        /// <summary>
        /// The right panel's pages: the properties of the picked item and the album editor.
        /// </summary>
        void f9loQDyby()
        {
            Selection = new GaugePanel(new Size(sideColumnWidth, 800));
            fileLoader.H5mJp30sD(Selection);
            dragRouter = new AlbumEditorPage(new Size(sideColumnWidth, 800));
            fileLoader.H5mJp30sD(dragRouter);
        }

        /// <summary>
        /// The drawing area: hostCanvas in the middle column, holding the main canvas (the items
        /// of the documents, where items are dropped) and the lower canvas (one column at a
        /// time, hidden at first). Each layer is scaled by its own factor.
        /// </summary>
        void xOcV4xhMQ()
        {
            hostCanvas = new Canvas();
            contentCanvas.Children.Add(hostCanvas);
            MainCanvas = NewLayer(ItemKind.MarginTop);
            MainCanvas.Background = new SolidColorBrush(ItemKind.ShadowColor);
            MainCanvas.AllowDrop = true;
            MainCanvas.Drop += OnCanvasDrop;
            MainCanvas.DragOver += OnCanvasDragOver;
            hostCanvas.Children.Add(MainCanvas);
            LowerCanvas = NewLayer(ItemKind.PaddingRight);
            LowerCanvas.Background = new SolidColorBrush(ItemKind.ShadowColor);
            LowerCanvas.Visibility = Visibility.Collapsed;
            hostCanvas.Children.Add(LowerCanvas);
        }

        Canvas NewLayer(double scale)
        {
            Canvas layer = new Canvas();
            layer.Width = screenSize.Width;
            layer.Height = screenSize.Height;
            layer.ClipToBounds = true;
            layer.RenderTransform = new ScaleTransform(scale, scale);
            NameScope.SetNameScope(layer, new NameScope());
            layer.PreviewMouseLeftButtonDown += OnLayerPressed;
            layer.MouseLeftButtonDown += u3U3KdaDQr;
            layer.MouseMove += gZO3cG7fBW;
            layer.MouseLeftButtonUp += l1H3EBankL;
            return layer;
        }

        /// <summary>
        /// The lower timeline, the value strip of the editor, the connection and gradient handles,
        /// and the wiring of the pages' change events.
        /// </summary>
        void ElZBHiYly()
        {
            OverlayCanvas.PreviewMouseLeftButtonDown += OnLayerPressed;
            ThirdTimeline = new ItemInserter(LowerCanvas, new Size(leftPanelBorder.Width - 10, 700), ItemKind.PrimaryColor, ItemKind.BackgroundColor, ItemKind.HoverColor);
            ThirdTimeline.Visibility = Visibility.Collapsed;
            ThirdTimeline.vGk3dJ31pS += rPnJbAE6KA;
            ThirdTimeline.QAb3QfPb5o += OnElementRemoved;
            fileSaver.H5mJp30sD(ThirdTimeline);
            // The value strip shows the editor's own numbers (GetBindingValue): a typed zoom
            // scales the main canvas. The changes the property panel hands on go to
            // ApplyEditAction.
            bridge = new ClipControl(new ClipBinding(ItemKind.ClipKind.Number, ItemKind.ClipDirection.Zoom, new Size(sideColumnWidth, 20)));
            Selection.ItemSizeChanged += OnEditChanged;
            bridge.Changed += OnZoomChanged;
            LayoutHelper.PlaceAt(menuBarHost, bridge, new Point(sideColumnWidth + 60, 22));
            connection = new ConnectionInfo();
            colorApplier = new ConnectorTool();
            XTHJGhumPO = rightPanelBorder;
            tmid37BIBQ = navigationBorder;
            ActivePlayer = MainTimeline;
        }

        /// <summary>
        /// The layer the pointer works on at first: the main canvas, the only one shown.
        /// </summary>
        ItemKind.DisplayMode oJxJgKNCjX()
        {
            if (OverlayCanvas.Visibility == Visibility.Visible) return ItemKind.DisplayMode.Overlay;
            if (LowerCanvas.Visibility == Visibility.Visible) return ItemKind.DisplayMode.Lower;
            return ItemKind.DisplayMode.Main;
        }

        #endregion

        #region Window and key handlers

        void IGUJws2tqA(object sender, SizeChangedEventArgs e)
        {
            UpdatePanels();
        }

        void pq(object sender, EventArgs e)
        {
            UpdatePanels();
        }

        void QFw5LViiN(object sender, RoutedEventArgs e)
        {
            OnWindowLoaded(sender, e);
            UpdatePanels();
            Keyboard.Focus(rootCanvas);
        }

        /// <summary>
        /// Keys on the editor: Delete takes the picked item off, Ctrl+Z undoes, Ctrl+Y redoes,
        /// Escape ends the stroke being drawn.
        /// </summary>
        void hsd3NPfLPc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete) RunCommandD();
            else if (e.Key == Key.Z && Keyboard.Modifiers == ModifierKeys.Control) RunCommandA();
            else if (e.Key == Key.Y && Keyboard.Modifiers == ModifierKeys.Control) RunCommandB();
            else if (e.Key == Key.Escape && activeTool != null) activeTool.Complete();
        }

        /// <summary>
        /// Enter writes the value box's text to the item it edits and hides the bar.
        /// </summary>
        void WMQgrWS26(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;
            if (editedItem != null) editedItem.Text = ValueTextBox.Text;
            ItemKind.IsFullScreen = true;
            dropBar.Visibility = Visibility.Hidden;
            Keyboard.Focus(rootCanvas);
        }

        /// <summary>
        /// The label of the value box takes its own width; the box the rest of the bar.
        /// </summary>
        void jotJqewWOc(object sender, RoutedEventArgs e)
        {
            dropBar.ColumnDefinitions[0].Width = new GridLength(((TextBlock)sender).ActualWidth + 2);
        }

        void afd83Zhgi(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// A file or text dropped on the bar goes into the value box.
        /// </summary>
        void tbRxe0MYN(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files != null && files.Length > 0) ValueTextBox.Text = files[0];
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                ValueTextBox.Text = (string)e.Data.GetData(DataFormats.Text);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The left panel changed size: the middle column takes the rest.
        /// </summary>
        void tCAJiDLOec(object sender, ItemChangeArgs e)
        {
            UpdatePanels();
        }

        /// <summary>
        /// A panel shows another page: a timeline page becomes the active player.
        /// </summary>
        void GH4J5lmdKj(object sender, ItemChangeArgs e)
        {
            if (e.Item == MainTimeline || e.Item == SecondaryTimeline || e.Item == PreviewPlayer || e.Item == ThirdTimeline)
                ActivePlayer = (EditorPageBase)e.Item;
        }

        #endregion

        #region Pointer handlers of the canvases

        /// <summary>
        /// A press on a canvas makes it the layer the pointer works on, before the item under the
        /// pointer sees the press.
        /// </summary>
        void OnLayerPressed(object sender, MouseButtonEventArgs e)
        {
            ActiveTool = LayerOf((Canvas)sender);
        }

        /// <summary>
        /// A press on the canvas itself: with the drawing tool on it starts a stroke, otherwise it
        /// lets go of the picked item.
        /// </summary>
        void u3U3KdaDQr(object sender, MouseButtonEventArgs e)
        {
            Canvas canvas = (Canvas)sender;
            if (activeTool != null && (dockState == ItemKind.DockMode.Drawing || dockState == ItemKind.DockMode.ToolActive))
            {
                if (!canvas.Children.Contains(activeTool.Preview))
                {
                    RemoveFromLayers(activeTool.Preview);
                    canvas.Children.Add(activeTool.Preview);
                }
                activeTool.Begin(e.GetPosition(canvas));
                dockState = ItemKind.DockMode.ToolActive;
                canvas.CaptureMouse();
                e.Handled = true;
                return;
            }
            if (e.Source != canvas) return;
            PendingItem = null;
            RemoveFromLayers(connection);
            RemoveFromLayers(colorApplier.Handle);
            connection.IsActive = false;
        }

        void gZO3cG7fBW(object sender, MouseEventArgs e)
        {
            if (dockState == ItemKind.DockMode.ToolActive && activeTool != null)
            {
                if (e.LeftButton == MouseButtonState.Pressed) activeTool.AddPoint(e.GetPosition((Canvas)sender));
                return;
            }
            HandleMouseMove(e);
        }

        void l1H3EBankL(object sender, MouseButtonEventArgs e)
        {
            ((Canvas)sender).ReleaseMouseCapture();
            HandleMouseUp(e);
        }

        ItemKind.DisplayMode LayerOf(Canvas canvas)
        {
            if (canvas == OverlayCanvas) return ItemKind.DisplayMode.Overlay;
            if (canvas == LowerCanvas) return ItemKind.DisplayMode.Lower;
            return ItemKind.DisplayMode.Main;
        }

        Canvas CanvasOf(ItemKind.DisplayMode layer)
        {
            if (layer == ItemKind.DisplayMode.Overlay) return OverlayCanvas;
            if (layer == ItemKind.DisplayMode.Lower) return LowerCanvas;
            return MainCanvas;
        }

        void RemoveFromLayers(UIElement element)
        {
            if (element == null) return;
            if (MainCanvas.Children.Contains(element)) MainCanvas.Children.Remove(element);
            if (OverlayCanvas.Children.Contains(element)) OverlayCanvas.Children.Remove(element);
            if (LowerCanvas.Children.Contains(element)) LowerCanvas.Children.Remove(element);
        }

        /// <summary>
        /// Carries the end of the connection being dragged to the pointer.
        /// </summary>
        void DragConnection(MouseEventArgs e, Canvas canvas)
        {
            connection.DragTo(e.GetPosition(canvas));
        }

        #endregion

        #region Timeline and sequencer handlers

        /// <summary>
        /// A clip was picked on the main, album or lower timeline.
        /// </summary>
        void rPnJbAE6KA(object sender, ItemChangeArgs args)
        {
            ActivePlayer = (EditorPageBase)sender;
            HandleItemStarted(sender, args);
        }

        /// <summary>
        /// A clip was picked on the preview of an effect host.
        /// </summary>
        void YZxJoI9agW(object sender, ItemChangeArgs args)
        {
            ActivePlayer = PreviewPlayer;
            HandleItemStarted(sender, args);
        }

        void UM6Je7JKAQ(object sender, ItemChangeArgs args)
        {
            OnElementRemoved(sender, args);
        }

        /// <summary>
        /// A clip was taken off a timeline: its item leaves the canvas and the project.
        /// </summary>
        void OnElementRemoved(object sender, ItemChangeArgs args)
        {
            if (args.Item == null) return;
            UIElement visual = VisualOf(args.Item);
            if (visual != null)
            {
                visual.MouseDown -= HandleMouseDown;
                RemoveFromLayers(visual);
            }
            RemoveFromTimeline(args.Item);
            MainTimeline.RemoveClip(args.Item);
            SecondaryTimeline.RemoveClip(args.Item);
            PreviewPlayer.RemoveClip(args.Item);
            ThirdTimeline.RemoveClip(args.Item);
            if (PendingItem == args.Item) PendingItem = null;
            if (pendingItem == args.Item) pendingItem = null;
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// The sequencer picked a segment, block or item (or changed the kind of the pick): a
        /// column is rebuilt on the lower canvas, a selection change goes to the property page,
        /// anything else becomes the picked item.
        /// </summary>
        void DispatchItemChange(object sender, ItemChangeArgs args)
        {
            if (args.Item == null) return;
            if (args.Item.GetType() == typeof(ColumnItem))
            {
                ShowItemTimeline(args.Item);
                RebuildCanvas(sender, args);
                return;
            }
            if (IsDocument(args.Item)) ActiveDocument = args.Item;
            if (args.Kind == ItemKind.ItemKind2.Selected)
            {
                ApplySelectionAction(sender, args);
                return;
            }
            HandleItemStarted(sender, args);
        }

        /// <summary>
        /// The sequencer's tree changed (an item added, moved or removed): the project has
        /// changes, a moved node or a changed property goes to ApplyPropertyAction, and the
        /// documents of the item or of the node's row join or leave the canvas (ShowDocuments).
        /// </summary>
        void ClearBoard(object sender, ItemChangeArgs args)
        {
            ItemKind.IsFullScreen = true;
            // The sequencer hands a moved tree node over as the item.
            if (args.Node == null && args.Item != null && args.Item.GetType() == typeof(Diagramming.DiagramNode))
                args.Node = (Diagramming.DiagramNode)args.Item;
            ShowDocuments(args.Node != null ? args.Node.Payload : args.Item);
            // A redone removal is on the undo stack already.
            if (args.Node != null && args.Node == ClipTracker.PeekUndo())
                return;
            if (args.Node != null || args.Snapshot != null)
            {
                ApplyPropertyAction(sender, args);
            }
        }

        /// <summary>
        /// A document the project's segments hold gets its frame on the overlay and its track on
        /// the main timeline; one they no longer hold loses both. A segment or block stands for
        /// the documents in it.
        /// </summary>
        void ShowDocuments(object item)
        {
            if (item == null) return;
            if (item.GetType() == typeof(ImageItem)) foreach (object child in ((ImageItem)item).Children) ShowDocuments(child);
            if (item.GetType() == typeof(BoxItem)) foreach (object child in ((BoxItem)item).Items2) ShowDocuments(child);
            if (!IsDocument(item)) return;
            UIElement frame = DocumentElement(item);
            if (ContainsModel(item))
            {
                if (frame == null || !OverlayCanvas.Children.Contains(frame))
                {
                    AddToCanvas(item);
                    MainTimeline.AddEntry(item);
                }
            }
            else
            {
                if (frame != null)
                {
                    frame.MouseDown -= HandleMouseDown;
                    RemoveFromLayers(frame);
                }
                MainTimeline.RemoveEntry(item);
            }
        }

        /// <summary>
        /// A change handed on by the property panel; an edited text item is kept for the value box.
        /// </summary>
        void OnEditChanged(object sender, ItemChangeArgs args)
        {
            if (args != null && args.Item != null && args.Item.GetType() == typeof(ItemBase))
            {
                editedItem = (ItemBase)args.Item;
                dropBar.Visibility = Visibility.Visible;
            }
            ApplyEditAction(sender, args);
        }

        /// <summary>
        /// The zoom typed into the value strip scales the main canvas.
        /// </summary>
        void OnZoomChanged(object sender, ItemChangeArgs args)
        {
            if (args.Item == null || args.Item.GetType() != typeof(double) || (double)args.Item <= 0d) return;
            ItemKind.MarginTop = (double)args.Item;
            MainCanvas.RenderTransform = new ScaleTransform(ItemKind.MarginTop, ItemKind.MarginTop);
            UpdatePanels();
        }

        #endregion

        #region Items on the canvases

        /// <summary>
        /// Puts the entries' timed changes (a property of an element set to a value at a time)
        /// into the storyboard of the canvas: the main and lower timelines play their canvases,
        /// the overlay has its own. Changes of one property of one element share one animation.
        /// </summary>
        void AttachVisibilityEntries(List<ElementSnapshot> entries, Canvas canvas)
        {
            Storyboard storyboard = overlayStoryboard;
            if (canvas == MainCanvas) storyboard = MainTimeline.Animator.GetStoryboard();
            else if (canvas == LowerCanvas) storyboard = ThirdTimeline.Animator.GetStoryboard();
            foreach (ElementSnapshot entry in entries)
            {
                DependencyObject target = entry.Target as DependencyObject;
                if (target == null || entry.Property == null) continue;
                ObjectAnimationUsingKeyFrames animation = null;
                foreach (Timeline child in storyboard.Children)
                {
                    PropertyPath path = Storyboard.GetTargetProperty(child);
                    if (Storyboard.GetTarget(child) == target && path != null && path.PathParameters.Count == 1 && path.PathParameters[0] == (object)entry.Property)
                    {
                        animation = child as ObjectAnimationUsingKeyFrames;
                        break;
                    }
                }
                if (animation == null)
                {
                    animation = new ObjectAnimationUsingKeyFrames();
                    Storyboard.SetTarget(animation, target);
                    Storyboard.SetTargetProperty(animation, new PropertyPath(entry.Property));
                    storyboard.Children.Add(animation);
                }
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(entry.NewValue, KeyTime.FromTimeSpan(entry.Time)));
            }
        }

        void AddBitmapItem(BitmapItem item)
        {
            ShowOnLayer(item.Visual);
        }

        void AddFourthEntry(FourthGroupEntry entry)
        {
            ShowOnLayer(entry.Visual);
        }

        void AddFifthEntry(FifthGroupEntry entry)
        {
            ShowOnLayer(entry.Visual);
        }

        void AddPathNode(PathNode node)
        {
            if (node.IsDegenerate) return;
            ShowOnLayer(node.Shape);
        }

        /// <summary>
        /// Puts the visual on the canvas of the layer the pointer works on (the main canvas when
        /// that is not a layer), listening to presses on it.
        /// </summary>
        void ShowOnLayer(UIElement visual)
        {
            if (visual == null) return;
            visual.MouseDown -= HandleMouseDown;
            visual.MouseDown += HandleMouseDown;
            // A visual already placed (on an album's surface, say) stays where it is.
            if (LogicalTreeHelper.GetParent(visual) != null) return;
            CanvasOf(ActiveTool).Children.Add(visual);
        }

        /// <summary>
        /// Puts a document's frame on the overlay canvas, listening to presses on it.
        /// </summary>
        void AddToCanvas(object document)
        {
            UIElement frame = DocumentElement(document);
            if (frame == null || OverlayCanvas.Children.Contains(frame)) return;
            OverlayCanvas.Children.Add(frame);
            frame.MouseDown += HandleMouseDown;
        }

        /// <summary>
        /// The items of an album get their clips on the album's track.
        /// </summary>
        void PlaceAlbumItems(PhotoAlbum album, ScalableBlocks.ScalableItem track, List<ElementAnnotations.Annotation> rows, double width)
        {
            foreach (object item in album.Items)
            {
                ClipControl clip = SecondaryTimeline.CreateClip(item, width);
                track.AddClip(clip, new Size(width, 20));
                if (clip.Marker != null) rows.Add(clip.Marker);
            }
        }

        /// <summary>
        /// A new album (made from a text entry) goes onto the main canvas and into the active
        /// document.
        /// </summary>
        void AddAlbum(PhotoAlbum album)
        {
            album.Prepare();
            ShowOnLayer(album.Visual);
            AddToDocument(ActiveDocument, album);
        }

        /// <summary>
        /// The dropped items go into the document they were dropped on (or the album shown on
        /// the album timeline) and get their clips on its track.
        /// </summary>
        void AddDroppedItems(List<object> items)
        {
            if (ActivePlayer == SecondaryTimeline && SecondaryTimeline.Tag != null)
            {
                PhotoAlbum album = (PhotoAlbum)SecondaryTimeline.Tag;
                foreach (object item in items)
                {
                    album.Items.Add(item);
                    ClipControl clip = SecondaryTimeline.CreateClip(item, album.Layout.Width / 2d);
                    album.Layout.AddClip(clip, new Size(album.Layout.Width / 2d, 20));
                }
                ItemKind.IsFullScreen = true;
                return;
            }
            foreach (object item in items)
                AddToDocument(opsdF5ZfgE, item);
        }

        /// <summary>
        /// The item joins the document's items and gets its clip on the document's track.
        /// </summary>
        void AddToDocument(object document, object item)
        {
            if (document == null) return;
            IList children = null;
            ScalableBlocks.ScalableItem track = null;
            if (document.GetType() == typeof(PhotoSlide)) { children = ((PhotoSlide)document).Animations; track = ((PhotoSlide)document).pageRenderer; }
            else if (document.GetType() == typeof(EffectHostBase)) { children = ((EffectHostBase)document).Animators; track = ((EffectHostBase)document).Track; }
            else if (document.GetType() == typeof(FrameItem)) { children = ((FrameItem)document).Children; track = ((FrameItem)document).Track; }
            else if (document.GetType() == typeof(LabelItem)) { children = ((LabelItem)document).Children; track = ((LabelItem)document).Track; }
            if (children == null) return;
            children.Add(item);
            if (track != null)
            {
                ClipControl clip = MainTimeline.CreateClip(item, track.TrackWidth / 2d);
                track.AddClip(clip, new Size(track.TrackWidth / 2d, 20));
            }
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// The path becomes a shape entry in its place: on the canvas and in the active document.
        /// </summary>
        object ConvertPathNode(PathNode node)
        {
            FourthGroupEntry entry = new FourthGroupEntry(node);
            entry.Prepare();
            AddFourthEntry(entry);
            AddToDocument(ActiveDocument, entry);
            return entry;
        }

        /// <summary>
        /// Lets go of a path: it stops listening to presses and leaves the project.
        /// </summary>
        void ReleasePathNode(PathNode node)
        {
            if (node.Shape != null) node.Shape.MouseDown -= HandleMouseDown;
            RemoveFromTimeline(node);
            if (PendingItem == node) PendingItem = null;
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// A video got its size: the property page shows the item's new width and height.
        /// </summary>
        void HandleMediaSizeChanged(object sender, SizeChangedEventArgs e)
        {
            object item = ((MediaElement)sender).Tag;
            if (item == null) return;
            Selection.RefreshItem(item, FrameworkElement.WidthProperty);
            Selection.RefreshItem(item, FrameworkElement.HeightProperty);
        }

        #endregion

        #region State of items

        /// <summary>
        /// The item takes the place and size its visual has now.
        /// </summary>
        void RefreshBounds(object item)
        {
            FrameworkElement element = (VisualOf(item) ?? DocumentElement(item)) as FrameworkElement;
            if (element == null) return;
            Rect bounds = ConnectionInfo.BoundsOf(element);
            if (item.GetType() == typeof(PhotoAlbum)) ((PhotoAlbum)item).Position = bounds.Location;
            else if (item.GetType() == typeof(FourthGroupEntry)) { ((FourthGroupEntry)item).Position = bounds.Location; ((FourthGroupEntry)item).Bounds = bounds; }
            else if (item.GetType() == typeof(FifthGroupEntry)) ((FifthGroupEntry)item).Bounds = bounds;
            else if (item.GetType() == typeof(BitmapItem)) ((BitmapItem)item).Bounds = bounds;
            else if (item.GetType() == typeof(PhotoSlide)) ((PhotoSlide)item).Bounds = bounds;
            else if (item.GetType() == typeof(EffectHostBase)) ((EffectHostBase)item).Bounds = bounds;
            else if (item.GetType() == typeof(FrameItem)) ((FrameItem)item).Bounds = bounds;
            else if (item.GetType() == typeof(LabelItem)) ((LabelItem)item).Bounds = bounds;
        }

        /// <summary>
        /// The project has changes, and the property page shows the item again.
        /// </summary>
        void NotifyChanged(object item)
        {
            ItemKind.IsFullScreen = true;
            Selection.RefreshItem(item, null);
        }

        /// <summary>
        /// A recorded change: the project has changes. Undo keeps the sequencer's removals
        /// (ClipTracker), not property values.
        /// </summary>
        void RecordUndo(object item, ElementSnapshot snapshot)
        {
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// Applies a change to an item: the item types that keep their own state apply it
        /// themselves; for the others the property is set on the item's visual.
        /// </summary>
        void ApplySnapshot(object item, ElementSnapshot snapshot)
        {
            if (item == null || snapshot == null) return;
            if (item.GetType() == typeof(PhotoAlbum)) { ((PhotoAlbum)item).ApplySnapshot(snapshot); return; }
            if (item.GetType() == typeof(BitmapItem)) { ((BitmapItem)item).ApplySnapshot(snapshot); return; }
            if (item.GetType() == typeof(FourthGroupEntry)) { ((FourthGroupEntry)item).ApplySnapshot(snapshot); return; }
            if (item.GetType() == typeof(FifthGroupEntry)) { ((FifthGroupEntry)item).ApplySnapshot(snapshot); return; }
            UIElement element = VisualOf(item) ?? DocumentElement(item);
            if (element != null && snapshot.Property != null) element.SetValue(snapshot.Property, snapshot.NewValue);
        }

        /// <summary>
        /// After a video got its clock, its timed visibility goes on its canvas and its clip shows
        /// the new length.
        /// </summary>
        void UpdateTimeline(List<object> items)
        {
            foreach (object item in items)
            {
                List<ElementSnapshot> entries = LayoutHelper.BuildVisibilityEntries(null, item);
                UIElement visual = VisualOf(item);
                Canvas canvas = visual != null && LowerCanvas.Children.Contains(visual) ? LowerCanvas : MainCanvas;
                if (entries != null) AttachVisibilityEntries(entries, canvas);
                MainTimeline.RefreshItem(item);
                ThirdTimeline.RefreshItem(item);
            }
        }

        /// <summary>
        /// The value of the editor a value strip shows by direction: the zoom of the main canvas
        /// and its size.
        /// </summary>
        public double GetBindingValue(ItemKind.ClipDirection binding)
        {
            if (binding == ItemKind.ClipDirection.Zoom) return ItemKind.MarginTop;
            if (binding == ItemKind.ClipDirection.Width) return MainCanvas.Width;
            if (binding == ItemKind.ClipDirection.Height) return MainCanvas.Height;
            return 0d;
        }

        /// <summary>
        /// The layer the pointer works on (Sequence, Timeline and Inserter are the overlay, main
        /// and lower canvas under the names the change handlers use).
        /// </summary>
        ItemKind.DisplayMode GetDisplayMode()
        {
            return ActiveTool;
        }

        /// <summary>
        /// Inside an album, or with the viewing tool, nothing new may be made.
        /// </summary>
        ItemKind.StripKind GetStripKind()
        {
            if (ActivePlayer == SecondaryTimeline || currentMode == PointerSource.Viewing) return ItemKind.StripKind.ReadOnly;
            return ItemKind.StripKind.General;
        }

        static bool TryRemove(IList list, object item)
        {
            if (list == null || !list.Contains(item)) return false;
            list.Remove(item);
            return true;
        }

        static bool IsDocument(object item)
        {
            Type type = item.GetType();
            return type == typeof(PhotoSlide) || type == typeof(EffectHostBase) || type == typeof(FrameItem) || type == typeof(LabelItem);
        }

        /// <summary>
        /// The visual of an item drawn on a canvas (a path's shape included), or null.
        /// </summary>
        static UIElement VisualOf(object item)
        {
            if (item == null) return null;
            if (item.GetType() == typeof(PathNode)) return ((PathNode)item).Shape;
            if (item.GetType() == typeof(LayoutItems.LayoutItem)) return ((LayoutItems.LayoutItem)item).Player;
            return LayoutHelper.tkBQrxSqy(item);
        }

        /// <summary>
        /// The frame of a document on the overlay canvas, or null.
        /// </summary>
        static UIElement DocumentElement(object item)
        {
            if (item == null) return null;
            if (item.GetType() == typeof(PhotoSlide)) return ((PhotoSlide)item).Target;
            if (item.GetType() == typeof(EffectHostBase)) return ((EffectHostBase)item).Element;
            if (item.GetType() == typeof(FrameItem)) return ((FrameItem)item).Frame;
            if (item.GetType() == typeof(LabelItem)) return ((LabelItem)item).TextElement;
            return null;
        }

        /// <summary>
        /// Whether the project's segments still hold the document (directly or in a block).
        /// </summary>
        bool ContainsModel(object item)
        {
            foreach (ImageItem segment in Sequencer.ButtonModels)
            {
                if (segment.Children.Contains(item)) return true;
                foreach (object child in segment.Children)
                {
                    if (child.GetType() == typeof(BoxItem) && ((BoxItem)child).Items2.Contains(item)) return true;
                }
            }
            return false;
        }

        #endregion

        #region Views

        /// <summary>
        /// The property page shows the effects put on the item, when its timeline has them.
        /// </summary>
        void ShowItemProperties(object item)
        {
            if (item == null) return;
            Formulas.ColumnFormula entry = null;
            if (ActivePlayer == SecondaryTimeline) entry = SecondaryTimeline.FindEntry(item);
            else if (ActivePlayer == ThirdTimeline) entry = ThirdTimeline.FindEntry(item);
            else entry = MainTimeline.FindEntry(item);
            if (entry != null && entry.ElZBHiYly.vQBKv4eSI.Exists(section => section.mOwlwX0JW.f9loQDyby.Count > 0)) Selection.ShowEntry(entry, item);
        }

        /// <summary>
        /// Shows the layer an item belongs to: a column on the lower canvas with its timeline, a
        /// document on the main canvas (it then takes dropped items), a segment or block on the
        /// overlay with the sequencer. Items on a canvas keep the view as it is.
        /// </summary>
        void ShowItemTimeline(object item)
        {
            if (item == null) return;
            Type type = item.GetType();
            if (type == typeof(ColumnItem))
            {
                ShowLayer(ItemKind.DisplayMode.Lower);
                ThirdTimeline.Visibility = Visibility.Visible;
                MainTimeline.Visibility = Visibility.Collapsed;
                ActivePlayer = ThirdTimeline;
                return;
            }
            if (IsDocument(item))
            {
                ActiveDocument = item;
                opsdF5ZfgE = item;
                ShowLayer(ItemKind.DisplayMode.Main);
                MainTimeline.Visibility = Visibility.Visible;
                ThirdTimeline.Visibility = Visibility.Collapsed;
                PreviewPlayer.Visibility = type == typeof(EffectHostBase) ? Visibility.Visible : Visibility.Collapsed;
                if (type == typeof(EffectHostBase)) PreviewPlayer.Register((EffectHostBase)item);
                ActivePlayer = MainTimeline;
                return;
            }
            if (type == typeof(ImageItem) || type == typeof(BoxItem))
            {
                ShowLayer(ItemKind.DisplayMode.Overlay);
                ActivePlayer = Sequencer;
            }
        }

        void ShowLayer(ItemKind.DisplayMode layer)
        {
            OverlayCanvas.Visibility = layer == ItemKind.DisplayMode.Overlay ? Visibility.Visible : Visibility.Collapsed;
            MainCanvas.Visibility = layer == ItemKind.DisplayMode.Main ? Visibility.Visible : Visibility.Collapsed;
            LowerCanvas.Visibility = layer == ItemKind.DisplayMode.Lower ? Visibility.Visible : Visibility.Collapsed;
            ActiveTool = layer;
            UpdatePanels();
        }

        /// <summary>
        /// Lays the window out at its size: the menu across, the panels down to the bottom, the
        /// middle column in the width the shown side parts leave, each canvas centred in it.
        /// </summary>
        void UpdatePanels()
        {
            double width = ActualWidth > 0 ? ActualWidth : screenSize.Width;
            double height = ActualHeight > 0 ? ActualHeight : screenSize.Height;
            menuBar.Width = Math.Max(0d, width - 6);
            dropBar.Width = Math.Max(0d, width - 6);
            double sides = 0d;
            foreach (UIElement part in sidePanelStack.Children)
            {
                if (part == spacerBorder || part.Visibility == Visibility.Collapsed) continue;
                sides += ((FrameworkElement)part).Width;
            }
            double panelHeight = Math.Max(0d, height - menuBarHost.Height - 40);
            spacerBorder.Width = Math.Max(0d, width - sides - 16);
            foreach (UIElement part in sidePanelStack.Children)
                ((FrameworkElement)part).Height = panelHeight;
            hostCanvas.Width = spacerBorder.Width;
            hostCanvas.Height = panelHeight;
            Center(MainCanvas, ItemKind.MarginTop);
            Center(LowerCanvas, ItemKind.PaddingRight);
            Center(OverlayCanvas, ItemKind.MarginLeft);
        }

        void Center(Canvas layer, double scale)
        {
            if (layer == null) return;
            Canvas.SetLeft(layer, Math.Max(0d, (hostCanvas.Width - layer.Width * scale) / 2d));
            Canvas.SetTop(layer, Math.Max(0d, (hostCanvas.Height - layer.Height * scale) / 2d));
        }

        /// <summary>
        /// After the canvas size changed: the layers are laid out again and the sequencer's rows
        /// too; the project has changes.
        /// </summary>
        void RedrawCanvas()
        {
            UpdatePanels();
            Sequencer.RefreshLayout();
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// Forgets the picks, the tools, the lower column and the recorded changes of the
        /// project that was open.
        /// </summary>
        void ResetEditorState()
        {
            PendingItem = null;
            pendingItem = null;
            ActiveDocument = null;
            opsdF5ZfgE = null;
            editedItem = null;
            handDR2n2Q = null;
            SelectedItems.Clear();
            ClipTracker = new UndoHistory.UndoManager();
            overlayStoryboard.Children.Clear();
            LowerCanvas.Children.Clear();
            ThirdTimeline.Clear();
            activeTool = null;
            dockState = ItemKind.DockMode.Idle;
            connection.IsActive = false;
            ActivePlayer = MainTimeline;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Undo: the sequencer's last removed or moved row is put back (its drag visual on
        /// LowerCanvas, which ApplyPropertyAction took it off), with its documents.
        /// </summary>
        void RunCommandA()
        {
            Diagramming.DiagramNode node = ClipTracker.Undo();
            if (node == null) return;
            Sequencer.RestoreNode(node, LowerCanvas);
            ShowDocuments(node.Payload);
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// Redo: the row put back last is taken off again.
        /// </summary>
        void RunCommandB()
        {
            Diagramming.DiagramNode node = ClipTracker.Redo();
            if (node == null) return;
            if (node.Visual != null) LowerCanvas.Children.Remove(node.Visual);
            Sequencer.RemoveNode(node);
        }

        /// <summary>
        /// Opens the picked album for editing on the album timeline.
        /// </summary>
        void RunCommandC()
        {
            ActivePlayer = SecondaryTimeline;
            ShowPreview();
        }

        /// <summary>
        /// Takes the picked item off its canvas and out of the project.
        /// </summary>
        void RunCommandD()
        {
            object item = PendingItem ?? pendingItem;
            if (item == null) return;
            OnElementRemoved(this, new ItemChangeArgs(item));
            Selection.Clear();
        }

        /// <summary>
        /// Brings the picked item in front of the others on its canvas.
        /// </summary>
        void RunCommandE()
        {
            UIElement visual = VisualOf(PendingItem);
            Panel canvas = visual == null ? null : VisualTreeHelper.GetParent(visual) as Panel;
            if (canvas == null) return;
            int top = 0;
            foreach (UIElement child in canvas.Children) top = Math.Max(top, Panel.GetZIndex(child));
            Panel.SetZIndex(visual, top + 1);
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// Sends the picked item behind the others on its canvas.
        /// </summary>
        void RunCommandF()
        {
            UIElement visual = VisualOf(PendingItem);
            Panel canvas = visual == null ? null : VisualTreeHelper.GetParent(visual) as Panel;
            if (canvas == null) return;
            int bottom = 0;
            foreach (UIElement child in canvas.Children) bottom = Math.Min(bottom, Panel.GetZIndex(child));
            Panel.SetZIndex(visual, bottom - 1);
            ItemKind.IsFullScreen = true;
        }

        /// <summary>
        /// Switches between moving items by their place on the canvas and by their transform.
        /// </summary>
        void RunCommandG()
        {
            IsLocked = !IsLocked;
        }

        /// <summary>
        /// Leaves the album being edited: the album timeline closes and the main canvas shows the
        /// documents again.
        /// </summary>
        void RunCommandH()
        {
            if (SecondaryTimeline.Tag == null) return;
            PhotoAlbum album = (PhotoAlbum)SecondaryTimeline.Tag;
            SetMouseHandlers(album, false);
            MainCanvas.Children.Clear();
            MainCanvas.Tag = null;
            MainCanvas.Width = screenSize.Width;
            MainCanvas.Height = screenSize.Height;
            SecondaryTimeline.Visibility = Visibility.Collapsed;
            SecondaryTimeline.Tag = null;
            ActivePlayer = MainTimeline;
            if (ActiveDocument != null) RenderDocumentItems(ActiveDocument);
            UpdatePanels();
        }

        /// <summary>
        /// Puts the items of a document on the main canvas again.
        /// </summary>
        void RenderDocumentItems(object document)
        {
            IList items = null;
            if (document.GetType() == typeof(PhotoSlide)) items = ((PhotoSlide)document).Animations;
            else if (document.GetType() == typeof(EffectHostBase)) items = ((EffectHostBase)document).Animators;
            else if (document.GetType() == typeof(FrameItem)) items = ((FrameItem)document).Children;
            else if (document.GetType() == typeof(LabelItem)) items = ((LabelItem)document).Children;
            if (items == null) return;
            ActiveTool = ItemKind.DisplayMode.Main;
            foreach (object item in items) ShowOnLayer(VisualOf(item));
        }

        #endregion
    }
}
