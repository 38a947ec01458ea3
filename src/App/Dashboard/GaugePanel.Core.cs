using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Localization;
using App.Strings;
using App.Tree;
using App.Visuals;
using BoardLayout;
using Rulers;
using EditorPages;
using ElementSnapshots;
using ItemChanges;
using ScalableBlocks;
using StripControls;
using GroupPanels;

namespace App.Dashboard
{
    /// <summary>
    /// The property panel of the editor. It builds one stack of blocks per kind of item and
    /// shows the stack of the selected item in a scroll viewer, with the item bound to the
    /// stack's clips: a slide on the wide board, an album on the sorted board, a bitmap on the
    /// notice board, overlay and element entries on the colour and size sections, a layout on the
    /// double section, a media box on the boolean section, a path on the list section, and a
    /// timeline entry on the section controller with the easing editor.
    /// </summary>
    internal partial class GaugePanel : EditorPageBase
    {
        private List<ClipControl> MainItems;
        private StackPanel MainStack;
        private Image MainIcon;
        private ImageSource MainIconSource;
        private List<ClipControl> SecondItems;
        private StackPanel SecondStack;
        private Image SecondIcon;
        private ImageSource SecondIconSource;
        private ScalableItem SecondValueRow;
        private Image ThirdIcon;
        private ImageSource ThirdIconSource;
        private StackPanel SectionPanel07;
        private StackPanel SectionPanel08;
        private StackPanel SectionPanel10;
        private StackPanel SectionPanel12;
        private StackPanel SectionPanel13;
        private StackPanel SectionPanel14;
        private StackPanel SectionPanel15;
        private ScalableItem FourthPanelEntry;
        private ScalableItem FifthPanelEntry;
        private ScalableItem EighthPanelEntry;
        private ScalableItem NinthPanelEntry;
        // The three boards keep their clips in their own lists; the groups the Apply methods
        // push values to are those lists.
        private List<ClipControl> FirstGroup { get { return MainItems; } }
        private List<ClipControl> SecondGroup { get { return SecondItems; } }
        private List<ClipControl> ThirdGroup { get { return BottomStrips; } }
        private List<ClipControl> FourthGroup;
        private List<ClipControl> FifthGroup;
        private List<ClipControl> SixthGroup;
        private List<ClipControl> BottomStrips;
        private List<ClipControl> SectionRows11;
        private List<ClipControl> SectionRows13;
        private List<ClipControl> SectionRows14;
        private List<ClipControl> SectionRows15;
        private List<ClipControl> SectionRows16;
        private GroupPanel firstColumn;
        private GroupPanel lastColumn;
        private GroupPanel MeasureThree;
        private GroupPanel MeasureFour;
        private GroupPanel MeasureSix;
        private GroupPanel MeasureSeven;
        private GroupPanel ChartLayoutA;
        private EqualityHelper PrimaryBinding;
        private EqualityHelper SecondaryBinding;
        private ValueItem ActionHost;
        private CountFormula ViewContext;
        private Grid rootGrid;
        private List<ClipControl> detailAnimations;
        private Size LastSize;
        private SolidColorBrush AccentBrush;
        private SolidColorBrush fillBrush;
        private SolidColorBrush outlineBrush;
        private ScrollViewer hostPanel;

        /// <summary>
        /// The item shown, and the clips bound to it.
        /// </summary>
        private object currentItem;
        private List<ClipControl> currentGroup;

        /// <summary>
        /// The items last given to SetItems.
        /// </summary>
        private IList currentItems;

        private EasingPanel easingEditor;

        /// <summary>
        /// Hands on the changes the panel's editors make for the editor window: the easing
        /// editor's section times.
        /// </summary>
        public event ItemSizeChangedHandler ItemSizeChanged;

        public GaugePanel(Size size) : base(size)
        {
            LastSize = size;
            AccentBrush = new SolidColorBrush(ItemKind.AccentColor);
            fillBrush = new SolidColorBrush(ItemKind.PrimaryColor);
            outlineBrush = new SolidColorBrush(ItemKind.BorderColor);
            hostPanel = new ScrollViewer();
            hostPanel.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            hostPanel.Width = size.Width;
            hostPanel.Height = size.Height;
            Children.Add(hostPanel);
            BuildMainPanel();
            BuildSecondPanel();
            BuildThirdPanel();
            BuildPrimarySection();
            BuildSecondarySection();
            BuildTertiarySection();
            BuildQuaternarySection();
            BuildQuinarySection();
            BuildSectionController();
            // The bar strips join the sorted board's list (SecondGroup) on its canvas.
            BuildProgressBar((Canvas)SecondStack.Children[0], new Size(LastSize.Width, 20));
            SizeChanged += OnPanelSizeChanged;
        }

        private void OnPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ArrangeContent(e.NewSize);
        }

        #region Selection

        /// <summary>
        /// Shows the stack for the item's kind with the item bound to its clips. A null item, or
        /// one no stack is for, empties the panel.
        /// </summary>
        public void SelectItem(object item)
        {
            StackPanel stack = null;
            List<ClipControl> group = null;
            if (item is PhotoSlideshow.PhotoSlide) { stack = MainStack; group = FirstGroup; }
            else if (item is Albums.PhotoAlbum) { stack = SecondStack; group = SecondGroup; }
            else if (item is Bitmaps.BitmapItem) { stack = SectionPanel10; group = ThirdGroup; }
            else if (item is ShapeEntries.FourthGroupEntry) { stack = SectionPanel07; group = FourthGroup; }
            else if (item is TextEntries.FifthGroupEntry) { stack = SectionPanel08; group = FifthGroup; }
            else if (item is LayoutItems.LayoutItem) { stack = SectionPanel13; group = SixthGroup; }
            else if (item is MediaViewer.BoxItem) { stack = SectionPanel12; group = SectionRows11; }
            else if (item is AnimatedLayout.EffectHostBase) { stack = MainStack; group = FirstGroup; }
            else if (item is Formulas.ColumnFormula) { ShowEntry((Formulas.ColumnFormula)item, null); return; }
            else if (item is PathEditor.PathNode) { Select(item); return; }
            ShowStack(stack, group, item);
            if (item is ShapeEntries.FourthGroupEntry || item is TextEntries.FifthGroupEntry)
            {
                ShowOnRuler(item);
            }
        }

        /// <summary>
        /// Keeps the items (the selection, or the animations of the document shown) and shows the
        /// first of them; an empty list empties the panel.
        /// </summary>
        public void SetItems(IList items)
        {
            currentItems = items;
            SelectItem(items != null && items.Count > 0 ? items[0] : null);
        }

        /// <summary>
        /// Shows a path on the list section, its points bound to the path clip.
        /// </summary>
        public void Select(object path)
        {
            ShowStack(SectionPanel14, SectionRows13, path);
        }

        /// <summary>
        /// Empties the panel and gives the board icons back the images they were built with.
        /// </summary>
        public void Clear()
        {
            currentItems = null;
            ShowStack(null, null, null);
            MainIcon.Source = MainIconSource;
            SecondIcon.Source = SecondIconSource;
            ThirdIcon.Source = ThirdIconSource;
        }

        private void ShowStack(StackPanel stack, List<ClipControl> group, object item)
        {
            currentItem = stack == null ? null : item;
            currentGroup = stack == null ? null : group;
            hostPanel.Content = stack;
            Body = stack;
            if (currentGroup == null) return;
            foreach (ClipControl clip in currentGroup)
            {
                clip.Attach(item);
            }
        }

        /// <summary>
        /// Shows a timeline entry: the section controller with the easing editor under it, the
        /// entry's effects and keyframes listed, and the given effect or keyframe (if any)
        /// selected.
        /// </summary>
        public void ShowEntry(Formulas.ColumnFormula entry, object selected)
        {
            if (easingEditor == null)
            {
                // The editor's rows take about 340 of this height and its value editors the rest.
                easingEditor = new EasingPanel(new ClipBinding(ItemKind.ClipKind.Column_WOStorno, new Size(LastSize.Width, 500), (UIElement)null));
                easingEditor.StartBoundary += OnEasingChanged;
                SectionPanel15.Children.Add(easingEditor);
            }
            ShowStack(SectionPanel15, null, entry);
            easingEditor.ShowItem(entry, selected);
        }

        #endregion

        #region Pushing changes

        /// <summary>
        /// Pushes a changed property of the item to the clips bound to it; a null property pushes
        /// to the clips bound to no dependency property. A timeline entry is listed again.
        /// </summary>
        public void RefreshItem(object item, DependencyProperty property)
        {
            if (item is PhotoSlideshow.PhotoSlide) ApplyPropertyToFirstGroup((PhotoSlideshow.PhotoSlide)item, property);
            else if (item is Albums.PhotoAlbum) ApplyPropertyToSecondGroup((Albums.PhotoAlbum)item, property);
            else if (item is Bitmaps.BitmapItem) ApplyPropertyToThirdGroup((Bitmaps.BitmapItem)item, property);
            else if (item is ShapeEntries.FourthGroupEntry) ApplyPropertyToFourthGroup((ShapeEntries.FourthGroupEntry)item, property);
            else if (item is TextEntries.FifthGroupEntry) ApplyPropertyToFifthGroup((TextEntries.FifthGroupEntry)item, property);
            else if (item is LayoutItems.LayoutItem) ApplyPropertyToSixthGroup((LayoutItems.LayoutItem)item, property);
            else if (item is Formulas.ColumnFormula && easingEditor != null && easingEditor.ActiveItem == item) easingEditor.ShowItem((Formulas.ColumnFormula)item, null);
        }

        public void UpdateProperty(object item, DependencyProperty property)
        {
            RefreshItem(item, property);
        }

        /// <summary>
        /// After a move has ended, every clip bound to the item shows its values again.
        /// </summary>
        public void Commit(object item)
        {
            if (item != currentItem || currentGroup == null) return;
            foreach (ClipControl clip in currentGroup)
            {
                clip.Refresh();
            }
        }

        /// <summary>
        /// A change of an overlay or element entry's position or size moves its span on the
        /// section's ruler.
        /// </summary>
        public void ApplyChange(object entry, ElementSnapshot snapshot)
        {
            if (snapshot.Property == null || snapshot.Property == Canvas.LeftProperty || snapshot.Property == FrameworkElement.WidthProperty)
            {
                ShowOnRuler(entry);
            }
        }

        private void ShowOnRuler(object entry)
        {
            if (entry is Overlays.OverlayItem) PrimaryBinding.Show(((Overlays.OverlayItem)entry).Bounds.X, ((Overlays.OverlayItem)entry).Bounds.Width);
            if (entry is Markers.ElementItem) SecondaryBinding.Show(((Markers.ElementItem)entry).Bounds.X, ((Markers.ElementItem)entry).Bounds.Width);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// A kind picked in the board's contents list shows the first of the items given to
        /// SetItems that is an effect host of that kind (named as the list names it).
        /// </summary>
        private void dcv36WifV2(object sender, ItemChangeArgs e)
        {
            if (currentItems == null) return;
            foreach (object item in currentItems)
            {
                AnimatedLayout.EffectHostBase host = item as AnimatedLayout.EffectHostBase;
                if (host == null || host.Parent == null) continue;
                string kind = host.Parent.GetKindName();
                if (SettingsLookup.PropertyPaths.LookupKeyField(kind == AttributeNames.BaseKind ? AttributeNames.DefaultKind : kind) == e.Item as string)
                {
                    SelectItem(item);
                    return;
                }
            }
        }

        private void OnEasingChanged(object sender, ItemChangeArgs e)
        {
            if (ItemSizeChanged != null) ItemSizeChanged(this, e);
        }

        /// <summary>
        /// An image file dropped on a board icon takes the icon's place; Clear gives the icon its
        /// own image back.
        /// </summary>
        private void Boh3Ji6jEg(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files == null || files.Length == 0) return;
            ((Image)sender).Source = new BitmapImage(new Uri(files[0]));
            e.Handled = true;
        }

        /// <summary>
        /// A clip wrote its value to the item; the other clips show the item again, since one
        /// value can change others (keep aspect, lock).
        /// </summary>
        private void OnClipChanged(object sender, ItemChangeArgs e)
        {
            if (currentGroup == null) return;
            foreach (ClipControl clip in currentGroup)
            {
                if (clip != sender) clip.Refresh();
            }
        }

        /// <summary>
        /// A click on the path clip makes its path the one shown.
        /// </summary>
        private void OnClipActivated(object sender, ItemChangeArgs e)
        {
            if (e.Item != null) Select(e.Item);
        }

        /// <summary>
        /// A click on a ruler moves the shown overlay or element entry to the clicked position.
        /// </summary>
        private void OnRulerChanged(object sender, ItemChangeArgs e)
        {
            double x = (double)e.Item;
            if (currentItem is Overlays.OverlayItem)
            {
                Overlays.OverlayItem overlay = (Overlays.OverlayItem)currentItem;
                overlay.Bounds = new Rect(x, overlay.Bounds.Y, overlay.Bounds.Width, overlay.Bounds.Height);
                if (overlay.Visual != null) Canvas.SetLeft(overlay.Visual, x);
            }
            else if (currentItem is Markers.ElementItem)
            {
                Markers.ElementItem element = (Markers.ElementItem)currentItem;
                element.Bounds = new Rect(x, element.Bounds.Y, element.Bounds.Width, element.Bounds.Height);
                if (element.Visual != null) Canvas.SetLeft(element.Visual, x);
            }
            else return;
            ShowOnRuler(currentItem);
            RefreshItem(currentItem, Canvas.LeftProperty);
        }

        /// <summary>
        /// The actions meter changed the item; its clips show it again.
        /// </summary>
        private void OnMeterChanged(object sender, ItemChangeArgs e)
        {
            OnClipChanged(sender, e);
        }

        /// <summary>
        /// Another section number was chosen: that section of the timeline entry (the last one
        /// for a number past the end) is edited in the easing editor.
        /// </summary>
        private void OnSectionChanged(object sender, ItemChangeArgs e)
        {
            if (easingEditor == null || easingEditor.ActiveItem == null) return;
            Formulas.ColumnFormula entry = easingEditor.ActiveItem;
            List<Formulas.FormulaSection> sections = entry.ElZBHiYly.vQBKv4eSI;
            if (sections.Count == 0) return;
            entry.sd = sections[Math.Min((int)e.Item, sections.Count - 1)];
            easingEditor.ShowItem(entry, null);
        }

        #endregion

        #region Building parts

        /// <summary>
        /// A clip for the binding, wired to OnClipChanged.
        /// </summary>
        private ClipControl CreateControl(ClipBinding binding)
        {
            ClipControl clip = new ClipControl(binding);
            clip.Margin = new Thickness(0, 1, 0, 1);
            clip.Changed += new ClipControl.ClipChangedHandler(OnClipChanged);
            return clip;
        }

        /// <summary>
        /// A section page of a block's group panel. The transform section holds a tab for each
        /// transform (translate, rotate, scale, skew, rotate centre), whose clips join strips;
        /// the other sections start with an empty grid.
        /// </summary>
        private EditorPageBase CreateSectionPage(Size size, List<ClipControl> strips, string title)
        {
            EditorPageBase page = new EditorPageBase(size);
            page.SetTitle(title);
            if (title == SettingsLookup.PropertyPaths.LookupKeyField(AttributeNames.SectionTransform))
            {
                GroupPanel cells = new GroupPanel(new Size(size.Width, 70));
                cells.Direction = GroupPanel.LayoutDirection.Horizontal;
                cells.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);
                cells.AddSection(BuildTransformCell(size, strips, SettingsLookup.PropertyPaths.LookupKeyField(AttributeNames.Translate)));
                cells.AddSection(BuildTransformCell(size, strips, SettingsLookup.PropertyPaths.LookupKeyField(AttributeNames.Rotate)));
                cells.AddSection(BuildTransformCell(size, strips, SettingsLookup.PropertyPaths.LookupKeyField(AttributeNames.Scale)));
                cells.AddSection(BuildTransformCell(size, strips, SettingsLookup.PropertyPaths.LookupKeyField(AttributeNames.Skew)));
                cells.AddSection(BuildTransformCell(size, strips, SettingsLookup.PropertyPaths.LookupKeyField(AttributeNames.RotateCenter)));
                page.Body = cells;
            }
            else
            {
                page.Body = new Grid();
            }
            return page;
        }

        /// <summary>
        /// Fills a column with clips for the same bindings as the given clips, so the column
        /// shows those values again; the new clips join the list, so changes reach them too.
        /// </summary>
        private void AddSummaryClips(EditorPageBase column, List<ClipControl> clips, Size size)
        {
            List<ClipControl> copies = new List<ClipControl>();
            foreach (ClipControl clip in clips)
            {
                copies.Add(CreateControl(clip.Address));
            }
            Grid grid = new Grid();
            ClipControl.Arrange(grid, copies, size);
            column.Body = grid;
            clips.AddRange(copies);
        }

        private void AddDetailClips(EditorPageBase column, List<ClipControl> clips, Size size)
        {
            AddSummaryClips(column, clips, size);
        }

        #endregion
    }
}
