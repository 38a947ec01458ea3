/*
 * Reads and writes the selected board item's properties for slider and text controls, keeps the
 * item tree and selection panel in step, and copies items and visuals. The selected item comes
 * from the ItemDescriptor stored in ContentGrid.Tag. The window's Brightness, Contrast, Position
 * and Zoom fields are shared between the getter and the setter. Duplication is a three-step path:
 * CreateItem clones the item, FindInRoots finds the original's container, and AddChild inserts the
 * clone there. Every type test here compares exact runtime types, so a subclass of a listed type
 * falls through to the default branch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PhotoSlideshow;
using AnimatedLayout;
using AnimationTimelines;
using AudioItems;
using LabelItems;
using Bitmaps;
using Markers;
using MediaViewer;
using LayoutItems;
using FrameItems;
using TaskScheduling;
using ItemChanges;
using ShapeEntries;
using TextEntries;
using Albums;

namespace App.Board
{
    internal partial class BoardWindow : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object GetProperty(App.Tree.ItemKind.ClipDirection sim)
        {
            // Gets the selected item from the grid's tag.
            ItemDescriptor data = (ItemDescriptor)ContentGrid.Tag;

            // Brightness, Contrast, Position and Zoom come from the window's own fields, so they
            // are returned even when nothing is selected. Only the Text kind needs a selected
            // item.
            object ret;
            if (sim == App.Tree.ItemKind.ClipDirection.Text && data != null)
            {
                // The item is matched as a FifthGroupEntry but read through the ElementItem cast,
                // so its Text property is the one returned.
                if (data.Item.GetType() == typeof(FifthGroupEntry))
                {
                    ret = ((ElementItem)data.Item).Text;
                }
                else if (data.Item.GetType() == typeof(AudioItem))
                {
                    ret = ((AudioItem)data.Item).Url;
                }
                else
                {
                    ret = null;
                }
            }
            else if (sim == App.Tree.ItemKind.ClipDirection.Brightness)
            {
                ret = Brightness;
            }
            else if (sim == App.Tree.ItemKind.ClipDirection.Contrast)
            {
                ret = Contrast;
            }
            else if (sim == App.Tree.ItemKind.ClipDirection.Position)
            {
                ret = Position;
            }
            else if (sim == App.Tree.ItemKind.ClipDirection.Zoom)
            {
                // Zoom is stored as a plain scale factor and reported as a percentage. For
                // example, a stored 1.5 is returned as 150.0.
                ret = (double)(Zoom * 100);
            }
            else
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Dispatches first on the runtime type of argument and then on the property kind. A string
        /// can only set Text, and a double can set Brightness, Contrast, Position or Zoom.
        /// Arguments of any other type do nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetProperty(App.Tree.ItemKind.ClipDirection str, object argument)
        {
            // If no element was specified
            if (argument == null)
            {
                return;
            }

            // Gets the selected item from the grid's tag.
            ItemDescriptor data = (ItemDescriptor)ContentGrid.Tag;

            // If the logic needed was a call made by a text element
            if (argument.GetType() == typeof(String))
            {
                String text = (String)argument;

                if (str == App.Tree.ItemKind.ClipDirection.Text)
                {
                    // The text is written to three places in turn: the item, its editor textbox if
                    // one exists, and the Image visual, which gets a freshly rendered source. The
                    // visual must be an Image for the cast on the next lines to succeed.
                    if (data != null && data.Item.GetType() == typeof(FifthGroupEntry))
                    {
                        FifthGroupEntry txt = (FifthGroupEntry)data.Item;
                        ((ElementItem)txt).Text = text;

                        // Also update the text in the textbox.
                        if (txt.Editor != null)
                        {
                            txt.Editor.Text = text;
                        }

                        // Refresh the rendered image.
                        var img = txt.RenderImage();
                        var sender = (Image)data.Visual;
                        sender.Source = img.Source;
                    }

                    // Navigate runs before the Url is stored. If it throws, the empty catch leaves
                    // the item's Url unchanged and the exception is swallowed.
                    if (data != null && data.Item.GetType() == typeof(AudioItem))
                    {
                        // Try to navigate to the URL
                        try
                        {
                            WebBrowser element = (WebBrowser)data.Visual;
                            element.Navigate(text);

                            ((AudioItem)data.Item).Url = (String)text;
                        }
                        catch
                        {

                        }
                    }
                }
            }


            // If the logic needed was a call made by a slider
            if (argument.GetType() == typeof(Double))
            {
                // Brightness, Contrast and Position are applied only when the selected item is
                // exactly a LayoutItem. Zoom is handled below whatever is selected.
                var sliderValue = (Double)argument;

                // If the selected element is a media item
                if (data != null && data.Item.GetType() == typeof(LayoutItem))
                {
                    var mediaElement = (LayoutItem)data.Item;

                    if (str == App.Tree.ItemKind.ClipDirection.Brightness)
                    {
                        this.Brightness = sliderValue;
                    }
                    if (str == App.Tree.ItemKind.ClipDirection.Contrast)
                    {
                        Contrast = sliderValue;
                    }
                    // Position is clamped to the range 0 to Duration, upper bound first, and is
                    // then turned into a fraction of Duration. For example, with Duration 120, a
                    // slider value of 150 becomes 120 and ratio 1.0, and a value of -5 becomes 0
                    // and ratio 0.
                    if (str == App.Tree.ItemKind.ClipDirection.Position)
                    {
                        Position = sliderValue;

                        // If the position exceeds the total duration
                        if (Position > Duration)
                        {
                            // Max that value can be
                            Position = Duration;
                        }

                        if (Position < 0)
                        {
                            Position = 0; // Min that value can be
                        }


                        // Calculates the relative playback position.
                        double ratio = (Position / Duration);
                        // Update
                        SetPlaybackRatio(ratio);
                        // Refresh
                        RefreshMedia((MediaElement)data.Visual);
                    }

                    // All three window values are copied to the item on every double call, so the
                    // properties that were not changed are written back as well.
                    mediaElement.Position = Position;
                    mediaElement.Brightness = Brightness;
                    mediaElement.Contrast = Contrast;
                }
                if (str == App.Tree.ItemKind.ClipDirection.Zoom)
                {
                    this.Zoom = sliderValue;

                    // The same value scales both axes. For example, 1.5 makes the canvas one and a
                    // half times larger, and GetProperty then reports it as 150.
                    this.ZoomCanvas.RenderTransform = new ScaleTransform(sliderValue, sliderValue);

                }
            }
        }

        /// <summary>
        /// A null item leaves the current panel on the canvas. Otherwise the old panel is removed
        /// before the new one is created, so only one panel is on WorkCanvas at a time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSelectItem(object sender, ItemChangeArgs args)
        {
            if (args.Item == null)
            {
                return;
            }

            // The shown panel is taken off before it is replaced, and the new one takes its place.
            if (Selection != null)
                WorkCanvas.Children.Remove(Selection);
            this.Selection = SelectionPanel.CreatePanel(args.Item);
            App.Tree.ItemKind.PlaceAt(WorkCanvas, Selection, new Point(0, 220));
        }

        /// <summary>
        /// Searches depth-first through list, comparing by reference, and returns the object whose
        /// Children (or Effects) list directly holds target. It returns null if target is not
        /// found. Only the six container types tested below are searched further down, and the
        /// recursion depth follows the nesting depth.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object FindContainer(object parent, List<object> list, object target)
        {
            foreach (object e in list)
            {
                if (e == target)
                {
                    return parent;
                }
                else if (e.GetType() == typeof(BoxItem))
                {
                    BoxItem arg = (BoxItem)e;

                    object ret = FindContainer(arg, arg.Children, target);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                else if (e.GetType() == typeof(PhotoAlbum))
                {
                    PhotoAlbum arg = (PhotoAlbum)e;

                    object ret = FindContainer(arg, arg.Children, target);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                else if (e.GetType() == typeof(PhotoSlide))
                {
                    PhotoSlide arg = (PhotoSlide)e;

                    object ret = FindContainer(arg, arg.Children, target);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                else if (e.GetType() == typeof(EffectHostBase))
                {
                    // An effect host is searched twice, first its Children and then its Effects,
                    // so a target in either list reports this host as its container.
                    EffectHostBase arg = (EffectHostBase)e;

                    object ret = FindContainer(arg, arg.Children, target);
                    if (ret != null)
                    {
                        return ret;
                    }

                    ret = FindContainer(arg, arg.Effects, target);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                else if (e.GetType() == typeof(LabelItem))
                {
                    LabelItem arg = (LabelItem)e;

                    object ret = FindContainer(arg, arg.Children, target);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
                else if (e.GetType() == typeof(FrameItem))
                {
                    FrameItem arg = (FrameItem)e;

                    object ret = FindContainer(arg, arg.Children, target);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the window itself when target is a root item, which AddChild treats as a request
        /// to add to RootItems. For a deeper target it returns the direct container, and it returns
        /// null when the target is absent. The item argument is not read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object FindInRoots(object item, object target)
        {
            for (int i = 0; i < RootItems.Count; i++)
            {
                ImageItem arg = RootItems[i];

                if (arg == target)
                {
                    return this;
                }

                object ret;
                // Each root is passed as the parent of its own children, so a target one level
                // down returns that root.
                ret = FindContainer(arg, arg.Children, target);
                if (ret != null)
                {
                    return ret;
                }
            }

            return null;
        }

        /// <summary>
        /// IsDirty is set before the type is checked, so the board is marked changed even when an
        /// unknown type yields null. Each known type is cloned and the clone registered with
        /// LayoutHelper; an unknown type returns null and nothing is registered.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object CreateItem(object source)
        {
            IsDirty = true;

            object arg;
            if (source.GetType() == typeof(BitmapItem))
            {
                BitmapItem uiElement = ((BitmapItem)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(FifthGroupEntry))
            {
                FifthGroupEntry uiElement = ((FifthGroupEntry)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(FourthGroupEntry))
            {
                FourthGroupEntry uiElement = ((FourthGroupEntry)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(PhotoAlbum))
            {
                PhotoAlbum uiElement = ((PhotoAlbum)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(LayoutItem))
            {
                // LayoutItem and AudioItem are copied without a player: the copy is reset or
                // refreshed, registered and returned.
                LayoutItem uiElement = ((LayoutItem)source).Clone();
                // Reset runs before Register, so the clone is registered in its reset state. The
                // AudioItem branch below does the same with Refresh.
                uiElement.Reset();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(AudioItem))
            {
                AudioItem uiElement = (AudioItem)((AudioItem)source).Clone();
                uiElement.Refresh();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(PhotoSlide))
            {
                PhotoSlide uiElement = ((PhotoSlide)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(EffectHostBase))
            {
                EffectHostBase uiElement = ((EffectHostBase)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(LabelItem))
            {
                LabelItem uiElement = ((LabelItem)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(FrameItem))
            {
                FrameItem uiElement = ((FrameItem)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(BoxItem))
            {
                BoxItem uiElement = ((BoxItem)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else if (source.GetType() == typeof(ImageItem))
            {
                ImageItem uiElement = ((ImageItem)source).Clone();

                LayoutHelper.Register(uiElement);
                arg = uiElement;
            }
            else
            {
                arg = null;
            }

            return arg;
        }

        /// <summary>
        /// Appends blacklistedItem to the end of the container's children, choosing the list by the
        /// exact type of from. A from of any other type is ignored without an error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddChild(object from, object blacklistedItem)
        {
            // Adds the item to the root items of the board
            if (from.GetType() == typeof(BoardWindow))
            {
                // Root items must be ImageItems. Any other item here makes the cast throw
                // InvalidCastException.
                RootItems.Add((ImageItem)blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(ImageItem))
            {
                ((ImageItem)from).Children.Add(blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(BoxItem))
            {
                ((BoxItem)from).Children.Add(blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(PhotoSlide))
            {
                ((PhotoSlide)from).Children.Add(blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(EffectHostBase))
            {
                ((EffectHostBase)from).Children.Add(blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(LabelItem))
            {
                ((LabelItem)from).Children.Add(blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(FrameItem))
            {
                ((FrameItem)from).Children.Add(blacklistedItem);
            }

            // Adds the item to the children of the container
            if (from.GetType() == typeof(PhotoAlbum))
            {
                ((PhotoAlbum)from).Children.Add(blacklistedItem);
            }
        }

        /// <summary>
        /// The old panel is always removed and hidden first, so a null item simply clears the
        /// selection without updating the clip controls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateSelection(object item)
        {
            // If the selection panel is shown on the work canvas
            if (Selection != null && WorkCanvas.Children.Contains(Selection))
            {
                // Removes the panel from the Children Collection
                WorkCanvas.Children.Remove(Selection);
                Selection.Visibility = Visibility.Hidden;
            }

            // If the specifies element is null
            if (item == null)
            {
                return;
            }

            // For each clip control
            foreach (var clip in snIdeaktNv)
            {
                // Preview clips get a fresh preview of a box item
                if (clip.Settings.Kind == App.Tree.ItemKind.ClipDirection.Preview)
                {
                    // For Preview clips on any other item type, the previous Settings.Preview is
                    // left in place.
                    if (item.GetType() == typeof(BoxItem))
                    {
                        clip.Settings.Preview = ((BoxItem)item).CreatePreview(clip.Settings.Kind);
                    }
                }

                // Let the clip control update itself
                clip.Update(item);
            }

            // Create the panel for the selected element
            Selection = SelectionPanel.CreatePanel(item);

            // If the panel is not yet on the work canvas
            if (Selection != null && !WorkCanvas.Children.Contains(Selection))
            {
                // Place it on the canvas and show it
                App.Tree.ItemKind.PlaceAt(WorkCanvas, Selection, new Point(0, 220));
                // The panel is placed at the fixed point (0, 220) on WorkCanvas, which matches
                // OnSelectItem. A null panel is not placed at all.
                Selection.Visibility = Visibility.Visible;
            }

            // If the input is a container element
            if (item.GetType() == typeof(BoxItem) || item.GetType() == typeof(PhotoSlide) || item.GetType() == typeof(EffectHostBase))
            {
                // The toolbar is shown only for BoxItem, PhotoSlide and EffectHostBase, and is
                // hidden for every other type, including other containers such as PhotoAlbum.
                Toolbar.Visibility = Visibility.Visible;
            }
            else
                Toolbar.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Handles item commands from the item tree: duplication, change notices and picks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HandleCommand(object sender, ItemChangeArgs args)
        {
            // Duplicates the element and adds the copy to the element's container
            if (args.Kind == App.Tree.ItemKind.ItemKind2.Duplicate)
            {
                // The container is looked up from the original item, because the copy is not yet
                // in the tree. If the original is not found, the copy is neither added nor
                // recorded, but CreateItem has already registered it and marked the board changed.
                object copy = CreateItem(args.Item);
                object container = FindInRoots(copy, args.Item);
                if (container != null)
                {
                    AddChild(container, copy);
                    // The add is recorded in History after the copy has been inserted, together
                    // with the container it went into.
                    History.RecordAdd(container, copy);
                }
            }

            // Marks the board as changed
            if (args.Kind == App.Tree.ItemKind.ItemKind2.Modified)
            {
                IsDirty = true;
            }

            // The three kinds are tested with separate ifs, not else-ifs. Each command runs at
            // most one branch only because a Kind holds a single value.
            if (args.Kind == App.Tree.ItemKind.ItemKind2.Selected)
            {
                SelectItem(args.Item);
            }
        }

        /// <summary>
        /// A null item is ignored. Otherwise DetachItem and then DeleteItem run on the same item,
        /// in that order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveItem(object sender, ItemChangeArgs args)
        {
            // If an element was not supplied
            if (args.Item == null)
            {
                return;
            }

            DetachItem(args.Item);
            DeleteItem(args.Item);

        }

        /// <summary>
        /// Walks the tree pre-order: the element itself, then its Children, then its Overlay's
        /// children. The descendants are visited even when the element itself is neither shown nor
        /// linked, so a hidden parent can still contribute shown children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CollectElements(ItemDescriptor parent, ItemDescriptor descriptor, List<object> list)
        {
            // If the element takes part, add its resolved item
            if (descriptor.IsShown || descriptor.IsLinked)
            {
                // The item is added through the resolved descriptor, which is given both the
                // parent and the element's own descriptor.
                ItemDescriptor resolved = ResolveDescriptor(parent, descriptor);
                list.Add(resolved.Item);
            }

            // Look at the children of the element
            if (descriptor.Children.Count > 0)
            {
                foreach (UIElement child in descriptor.Children)
                {
                    // The current descriptor becomes the parent of each child. Every child's
                    // descriptor must be an ItemDescriptor for the cast to succeed.
                    CollectElements(descriptor, (ItemDescriptor)GetDescriptor(child), list);
                }
            }

            // Look at the children of the overlay
            if (descriptor.Overlay != null && descriptor.Overlay.Children.Count > 0)
            {
                foreach (UIElement child in descriptor.Overlay.Children)
                {
                    CollectElements(descriptor, (ItemDescriptor)GetDescriptor(child), list);
                }
            }
        }


        /// <summary>
        /// Only Layers[0] is walked, and it acts as the parent descriptor of its top-level
        /// elements. Items in other layers are not collected. The list keeps the pre-order of
        /// CollectElements.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<object> GetAllElements()
        {
            List<object> deepChecked = new List<object>();

            // For each item in the main items list
            foreach (var kv in Layers[0].Children)
            {
                // Collect the element and its children
                CollectElements(Layers[0], (ItemDescriptor)GetDescriptor(kv), deepChecked);
            }

            return deepChecked;
        }


        /// <summary>
        /// Returns the first element of GridElements, other than SourceCell itself, whose row and
        /// column equal SourceCell's. Row and column spans are not compared. It returns null if no
        /// element matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UIElement FindElementInSameCell()
        {
            // Grab column and row of the source cell
            int localParentColumnIndex = Grid.GetColumn(SourceCell);
            // Grid.GetRow and Grid.GetColumn return 0 when the attached value is unset, so
            // elements without grid placement all count as cell (0, 0).
            int localParentRowIndex = Grid.GetRow(SourceCell);

            foreach (var item in GridElements)
            {
                // Skip the source cell itself
                if (item == SourceCell)
                {
                    continue;
                }

                // Grab column and row
                int parentColumnIndex = Grid.GetColumn(item);
                int parentRowIndex = Grid.GetRow(item);

                // If we have a pair
                if (parentColumnIndex == localParentColumnIndex &&
                    parentRowIndex == localParentRowIndex)
                {
                    // Then return this element
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Makes a new element for three exact types, copying only the properties listed below. Any
        /// other element, including a subclass of these types, is returned as the same instance,
        /// not a copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UIElement CloneVisual(UIElement element)
        {
            // If this is image then copy the data attributes about the image into self
            if (element.GetType() == typeof(Image))
            {
                Image img = (Image)element;

                Image nwA = new Image();
                // The new Image shares the same Source object rather than a copy of the bitmap.
                nwA.Source = img.Source;

                return nwA;
            }

            // If this is a path then copy the data attributes about the path into self
            if (element.GetType() == typeof(System.Windows.Shapes.Path))
            {
                System.Windows.Shapes.Path img = (System.Windows.Shapes.Path)element;

                var nwA = new System.Windows.Shapes.Path();
                // Data, Fill and Stroke are shared by reference, and StrokeThickness is copied.
                // Other Path properties such as transforms keep their defaults.
                nwA.Data = img.Data;
                nwA.Fill = img.Fill;
                nwA.Stroke = img.Stroke;
                nwA.StrokeThickness = img.StrokeThickness;

                return nwA;
            }

            // If this is a text block then copy the data attributes about the text into self
            if (element.GetType() == typeof(TextBlock))
            {
                TextBlock img = (TextBlock)element;

                TextBlock nwA = new TextBlock();
                // The copy is always centered, whatever the alignment of the original; only Text
                // and Foreground are taken from it.
                nwA.HorizontalAlignment = HorizontalAlignment.Center;
                nwA.VerticalAlignment = VerticalAlignment.Center;
                nwA.Text = img.Text;
                nwA.Foreground = img.Foreground;

                return nwA;
            }

            return element;
        }
    }
}
