/*
 * Builds the editing rows that GaugePanel stacks into a ScalableItem: each Add method creates
 * ClipBinding descriptors, turns them into BoardLayout.ClipControl instances, and hands the
 * visuals to the item with a reserved size. Every created control is also appended to the caller's
 * strips list, so that one list collects the controls from every builder and section that receives
 * it. The single-strip builders construct ClipControl directly and attach OnClipChanged
 * themselves. The grid builders go through CreateControl and let ClipControl.ArrangeCellRowsFlat
 * place the children. BuildSection adds a vertical group panel with five section pages that all
 * share the same strips list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Dashboard
{
    internal partial class GaugePanel : EditorPages.EditorPageBase
    {
        /// <summary>
        /// Adds one slider strip spanning the item's content width. The binding is created 300
        /// units tall, but the item reserves only 120 units for the strip. Relayout runs after the
        /// element is added, so the item picks up the new height straight away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSliderStrip(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var thumbVisualBase = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Slider, new Size(item.ContentWidth, 300.0), null);
            // This is the only builder in this file that gives its binding the owning item as
            // Layout.
            thumbVisualBase.Layout = item;

            var unitStrip = new BoardLayout.ClipControl(thumbVisualBase);
            unitStrip.Margin = new Thickness(0.0, 1.0, 0.0, 1.0);
            // The strip is built with the constructor rather than CreateControl, so the change
            // handler is attached here by hand.
            unitStrip.ClipChanged += OnClipChanged;
            strips.Add(unitStrip);
            item.AddElement(unitStrip, new Size(item.ContentWidth, 120.0));
            item.Relayout();

        }
        /// <summary>
        /// Adds a two-by-two grid holding two half-width toggles, one for keeping aspect and one
        /// for locking position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTitledGrid(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var grid = new Grid();
            grid.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            var thumbChildren = new List<BoardLayout.ClipControl>();
            // Both toggles share this half-width, 20-unit size. For a ContentWidth of 260, each
            // cell is 130 by 20.
            var sz = new Size(item.ContentWidth / 2.0, 20.0);
            var thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Toggle, App.Tree.ItemKind.ClipDirection.KeepAspect, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.KeepAspect), sz);
            thumbChildren.Add(CreateControl(thumbVisual));
            // The caption is two looked-up key fields joined with no separator between them.
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Toggle, App.Tree.ItemKind.ClipDirection.LockPosition, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Lock) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Position), sz);
            thumbChildren.Add(CreateControl(thumbVisual));
            // Unlike the other grid builders, this one passes the half-width size rather than a
            // full-width size to the arrangement step.
            BoardLayout.ClipControl.ArrangeCellRowsFlat(grid, thumbChildren, sz);
            // The grid height is two 20-unit rows plus 4 units of spacing, giving 44. The item
            // then reserves 5 more, so 49 in all.
            grid.Height = 2.0 * sz.Height + 4.0;
            item.AddElement(grid, new Size(item.ContentWidth, grid.Height + 5.0));
            item.Relayout();
            // The controls join strips only after the item has relaid out. The list order is still
            // the toggle creation order.
            strips.AddRange(thumbChildren);
        }
        /// <summary>
        /// Adds a six-row, two-column grid of numeric editors bound to Opacity, Width, Height,
        /// Canvas.Left, Canvas.Top and Panel.ZIndex. Each editor is half the content width and 20
        /// units tall. Unlike the slider, video and titled-grid builders, it does not call
        /// item.Relayout after adding its element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPropertyGrid(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var grid = new Grid();
            grid.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            var thumbChildren = new List<BoardLayout.ClipControl>();
            // sz1 is the full-width row size given to ArrangeCellRowsFlat. sz2 is the half-width
            // size each binding is created with.
            var sz1 = new Size(item.ContentWidth, 20.0);
            var sz2 = new Size(item.ContentWidth / 2.0, 20.0);
            var thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, UIElement.OpacityProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Opacity), sz2);
            // Opacity is the only binding in this grid that passes true as SetBounds' last
            // argument. Its first pair is 0 and 100, where the size bindings use 0 and 5000.
            thumbVisual.SetBounds(0.0, 100.0, 1.0, true);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, FrameworkElement.WidthProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Width), sz2);
            thumbVisual.SetBounds(0.0, 5000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, FrameworkElement.HeightProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Height), sz2);
            thumbVisual.SetBounds(0.0, 5000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, Canvas.LeftProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Left), sz2);
            // Left and Top take -5000 as SetBounds' first argument, unlike the size bindings,
            // which start at 0.
            thumbVisual.SetBounds(-5000.0, 10000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, Canvas.TopProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Top), sz2);
            thumbVisual.SetBounds(-5000.0, 10000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, Panel.ZIndexProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ZIndex), sz2);
            thumbVisual.SetBounds(0.0, 1000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            BoardLayout.ClipControl.ArrangeCellRowsFlat(grid, thumbChildren, sz1);
            // Six 20-unit rows plus 12 units of spacing give 132. The item reserves 137.
            grid.Height = 6.0 * sz1.Height + 12.0;
            item.AddElement(grid, new Size(item.ContentWidth, grid.Height + 5.0));
            strips.AddRange(thumbChildren);
        }
        /// <summary>
        /// Adds the numeric size and position editors, then optional appearance editors chosen by
        /// barStyle. CaptionAndBar adds a background colour. FullAndCaptionAndBar adds border
        /// thickness, border colour and background colour. For these two styles a 20-unit leading
        /// column is inserted, and enable toggles are placed in it. Any other barStyle gives a
        /// plain two-column, four-row grid of Width, Height, Left and Top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddModeGrid(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips, App.Tree.ItemKind.BlockKind barStyle)
        {
            var grid = new Grid();
            grid.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
            // The fixed 20-unit column must be the first definition so it becomes column 0. The
            // shift loop further down frees that column for the toggles.
            if (barStyle == App.Tree.ItemKind.BlockKind.FullAndCaptionAndBar || barStyle == App.Tree.ItemKind.BlockKind.CaptionAndBar)
            {
                var columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(20.0);
                grid.ColumnDefinitions.Add(columnDefinition);
            }
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            var thumbChildren = new List<BoardLayout.ClipControl>();
            var sz1 = new Size(item.ContentWidth, 20.0);
            // With the extra column, each editor is (ContentWidth - 70) / 2 wide. For a
            // ContentWidth of 270, that is 100 instead of the 135 used without it.
            var sz2 = barStyle == App.Tree.ItemKind.BlockKind.CaptionAndBar || barStyle == App.Tree.ItemKind.BlockKind.FullAndCaptionAndBar ? new Size((item.ContentWidth - 70.0) / 2.0, 20.0) : new Size(item.ContentWidth / 2.0, 20.0);
            var thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, FrameworkElement.WidthProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Width), sz2);
            thumbVisual.SetBounds(0.0, 5000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, FrameworkElement.HeightProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Height), sz2);
            thumbVisual.SetBounds(0.0, 5000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, Canvas.LeftProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Left), sz2);
            thumbVisual.SetBounds(-5000.0, 10000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, Canvas.TopProperty, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Top), sz2);
            thumbVisual.SetBounds(-5000.0, 10000.0, 1.0, false);
            thumbChildren.Add(CreateControl(thumbVisual));
            // The base height covers the four numeric rows: 4 × 20 + 8 = 88. Each optional row
            // added below adds 25 more.
            grid.Height = 4.0 * sz1.Height + 8.0;
            // CaptionAndBar ends up with five rows and a height of 113.
            if (barStyle == App.Tree.ItemKind.BlockKind.CaptionAndBar)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Color, App.Tree.ItemKind.ClipDirection.BackgroundColor, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Background), sz2);
                thumbChildren.Add(CreateControl(thumbVisual));
                grid.Height += sz1.Height + 5.0;
            }
            // FullAndCaptionAndBar adds three rows, for a height of 88 + 75 = 163. The item
            // reserves 168.
            if (barStyle == App.Tree.ItemKind.BlockKind.FullAndCaptionAndBar)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Number, App.Tree.ItemKind.ClipDirection.BorderThickness, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Border) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Thickness), sz2);
                // Border thickness uses 0 and 50 as the first two SetBounds arguments.
                thumbVisual.SetBounds(0.0, 50.0, 1.0, false);
                thumbChildren.Add(CreateControl(thumbVisual));
                grid.Height += sz1.Height + 5.0;
                grid.RowDefinitions.Add(new RowDefinition());
                thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Color, App.Tree.ItemKind.ClipDirection.BorderColor, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Border) + SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Color), sz2);
                thumbChildren.Add(CreateControl(thumbVisual));
                grid.Height += sz1.Height + 5.0;
                grid.RowDefinitions.Add(new RowDefinition());
                thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Color, App.Tree.ItemKind.ClipDirection.BackgroundColor, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Background), sz2);
                thumbChildren.Add(CreateControl(thumbVisual));
                grid.Height += sz1.Height + 5.0;
            }
            // The arrangement runs only after all optional bindings are in thumbChildren, so every
            // row is laid out in one pass.
            BoardLayout.ClipControl.ArrangeCellRowsFlat(grid, thumbChildren, sz1);
            item.AddElement(grid, new Size(item.ContentWidth, grid.Height + 5.0));
            strips.AddRange(thumbChildren);
            // The order of steps matters here. The existing children are moved first, and the
            // toggles are placed afterwards. If the toggles were placed before the loop, they
            // would be shifted out of column 0 as well.
            if (barStyle == App.Tree.ItemKind.BlockKind.CaptionAndBar || barStyle == App.Tree.ItemKind.BlockKind.FullAndCaptionAndBar)
            {
                // SetColumn changes an attached property, not the Children collection, so changing
                // it while enumerating is allowed.
                foreach (UIElement child in grid.Children)
                {
                    var column = Grid.GetColumn(child);
                    // Each child moves one column to the right, which leaves column 0 (the 20-unit
                    // column) empty.
                    Grid.SetColumn(child, column + 1);
                }
                // PlaceInCell receives 0 and then 4. Index 4 is the fifth row, which exists only
                // because this style added one.
                if (barStyle == App.Tree.ItemKind.BlockKind.CaptionAndBar)
                {
                    thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Toggle, App.Tree.ItemKind.ClipDirection.BackgroundEnabled, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ShowBackground), sz2);
                    var thumbUnit1 = CreateControl(thumbVisual);
                    // The toggles are appended to strips after the grid's editors, so they come
                    // last in the list.
                    strips.Add(thumbUnit1);
                    AnimationTimelines.LayoutHelper.PlaceInCell(grid, thumbUnit1.GetElement(), 0, 4);
                }
                // The indices 5 and 6 fall within the three rows this style added. Row index 4 is
                // left to the grid's own arrangement.
                if (barStyle == App.Tree.ItemKind.BlockKind.FullAndCaptionAndBar)
                {
                    thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Toggle, App.Tree.ItemKind.ClipDirection.BorderEnabled, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.Border), sz2);
                    var thumbUnit2 = CreateControl(thumbVisual);
                    strips.Add(thumbUnit2);
                    AnimationTimelines.LayoutHelper.PlaceInCell(grid, thumbUnit2.GetElement(), 0, 5);
                    thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Toggle, App.Tree.ItemKind.ClipDirection.BackgroundEnabled, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.ShowBackground), sz2);
                    var ddUnit1 = CreateControl(thumbVisual);
                    strips.Add(ddUnit1);
                    AnimationTimelines.LayoutHelper.PlaceInCell(grid, ddUnit1.GetElement(), 0, 6);
                }
            }
        }
        /// <summary>
        /// Adds a video source strip. The binding is 70 units tall, and the item reserves 100. The
        /// handler is attached directly, and the item relays out at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideoStrip(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Video, MediaElement.SourceProperty, new Size(item.ContentWidth, 70.0));
            var unitStrip = new BoardLayout.ClipControl(thumbVisual);
            unitStrip.Margin = new Thickness(0.0, 1.0, 0.0, 1.0);
            unitStrip.ClipChanged += OnClipChanged;
            strips.Add(unitStrip);
            item.AddElement(unitStrip, new Size(item.ContentWidth, 100.0));
            item.Relayout();

        }
        /// <summary>
        /// Adds a preview strip. The binding is 110 units tall but the item reserves 100, and no
        /// Relayout call follows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPreviewStrip(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Preview, MediaElement.SourceProperty, new Size(item.ContentWidth, 110.0));
            var unitStrip = new BoardLayout.ClipControl(thumbVisual);
            unitStrip.Margin = new Thickness(0.0, 1.0, 0.0, 1.0);
            unitStrip.ClipChanged += OnClipChanged;
            strips.Add(unitStrip);
            item.AddElement(unitStrip, new Size(item.ContentWidth, 100.0));
        }
        /// <summary>
        /// Adds a clip strip with a 50-unit binding inside a 100-unit reservation, also without a
        /// Relayout call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddClipStrip(ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var thumbVisual = new App.Visuals.ClipBinding(App.Tree.ItemKind.ClipKind.Clip, MediaElement.SourceProperty, new Size(item.ContentWidth, 50.0));
            var unitStrip = new BoardLayout.ClipControl(thumbVisual);
            unitStrip.Margin = new Thickness(0.0, 1.0, 0.0, 1.0);
            unitStrip.ClipChanged += OnClipChanged;
            strips.Add(unitStrip);
            item.AddElement(unitStrip, new Size(item.ContentWidth, 100.0));
        }
        /// <summary>
        /// Sets up a vertical group panel and adds it to the item with a 100-unit reservation
        /// before any sections exist. It then creates five section pages in a fixed order: General,
        /// Layout, Transform, Appearance, Behavior. Each page gets a full-width, 20-unit size and
        /// the shared strips list. The order of the AddSection calls is the order in which the
        /// panel receives the sections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildSection(GroupPanels.GroupPanel panel, ScalableBlocks.ScalableItem item, List<BoardLayout.ClipControl> strips)
        {
            var sz1 = new Size(item.ContentWidth, 100.0);
            panel.Orientation = GroupPanels.GroupPanel.ChartOrientation.Vertical;
            // Besides LightSteelBlue, the panel uses the page's fillBrush and outlineBrush fields.
            panel.SetBrushes(Brushes.LightSteelBlue, fillBrush, outlineBrush);
            item.AddElement(panel, sz1);
            var sectionPage = CreateSectionPage(new Size(item.ContentWidth, 20.0), strips, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.SectionGeneral));
            panel.AddSection(sectionPage);
            sectionPage = CreateSectionPage(new Size(item.ContentWidth, 20.0), strips, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.SectionLayout));
            panel.AddSection(sectionPage);
            sectionPage = CreateSectionPage(new Size(item.ContentWidth, 20.0), strips, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.SectionTransform));
            panel.AddSection(sectionPage);
            sectionPage = CreateSectionPage(new Size(item.ContentWidth, 20.0), strips, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.SectionAppearance));
            panel.AddSection(sectionPage);
            sectionPage = CreateSectionPage(new Size(item.ContentWidth, 20.0), strips, SettingsLookup.PropertyPaths.LookupKeyField(App.Strings.AttributeNames.SectionBehavior));
            panel.AddSection(sectionPage);
        }
    }
}
