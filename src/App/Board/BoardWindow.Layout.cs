/*
 * Builds the board window's visual tree in code: a two-row header grid inside the root grid, a
 * fixed-size ruler strip, overlapping pane surfaces, a collapsed strip of collapse and expand
 * buttons, and tabs and zoom buttons drawn on the ruler. BuildLayout creates the containers and
 * then calls BuildTabs, which needs the ruler canvas and the panes to exist because each tab
 * records its pane in Tag. BuildItems separately creates three clip controls, adds them to the
 * items list and places each one. Every button here reports to OnToolButtonUp and every tab to
 * OnTabUp, so those handlers must tell senders apart by the fields assigned here.
 */
using App.Visuals;
using Controls;
using App.Tree;
using BoardLayout;
using AnimationTimelines;
using App.Strings;
using SettingsLookup;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace App.Board
{
    internal partial class BoardWindow : Window
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildLayout()
        {
            // Row 0 is a fixed 30-pixel strip for the ruler; the second row has no height set, so
            // it takes the default star size and fills the remaining space.
            headerGrid = new Grid();
            RowDefinition headerRow = new RowDefinition();
            headerRow.Height = new GridLength(30);
            headerGrid.RowDefinitions.Add(headerRow);
            headerGrid.RowDefinitions.Add(new RowDefinition());
            LayoutHelper.PlaceInGrid(rootGrid, headerGrid, 0, 2);

            rulerCanvas = new Canvas();
            rulerCanvas.Width = 248;
            rulerCanvas.Height = 30;
            rulerCanvas.Background = borderBrush;
            rulerCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            // No grid position is set for the ruler, so it sits in the grid's default cell, row 0,
            // column 0.
            headerGrid.Children.Add(rulerCanvas);

            trackCanvas = new Canvas();
            trackCanvas.Background = trackBrush;
            // The track canvas, the two pane canvases and the content grid all get the same grid
            // arguments, so they share one cell and later children draw over earlier ones.
            LayoutHelper.PlaceInGrid(headerGrid, trackCanvas, 0, 1);

            leftPaneCanvas = new Canvas();
            leftPaneCanvas.Background = borderBrush;
            LayoutHelper.PlaceInGrid(headerGrid, leftPaneCanvas, 0, 1);
            // paneElements collects the panes in creation order: left pane, work canvas, then
            // content grid.
            paneElements.Add(leftPaneCanvas);

            WorkCanvas = new Canvas();
            WorkCanvas.Width = 248;
            WorkCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            WorkCanvas.VerticalAlignment = VerticalAlignment.Top;
            WorkCanvas.Background = borderBrush;
            LayoutHelper.PlaceInGrid(headerGrid, WorkCanvas, 0, 1);
            paneElements.Add(WorkCanvas);

            contentGrid = ContentGrid;
            LayoutHelper.PlaceInGrid(headerGrid, contentGrid, 0, 1);
            paneElements.Add(contentGrid);

            buttonCanvas = new Canvas();
            buttonCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            buttonCanvas.Width = 20;
            // Starts collapsed, so it takes no layout space until something makes it visible.
            buttonCanvas.Visibility = Visibility.Collapsed;
            LayoutHelper.PlaceInGrid(rootGrid, buttonCanvas, 1, 2);

            ArrowButton button = new ArrowButton(ArrowButton.ToolIcon.Minus, new Size(16, 16), new Size(12, 12), borderBrush, buttonBrush, hoverBrush);
            // The collapse and expand buttons are both placed at (2, 2) on the same canvas and
            // overlap, so the collapseButton and expandButton fields are what distinguish them.
            LayoutHelper.PlaceOnCanvas(buttonCanvas, button, new Point(2, 2));
            button.MouseLeftButtonUp += OnToolButtonUp;
            collapseButton = button;

            button = new ArrowButton(ArrowButton.ToolIcon.Plus, new Size(16, 16), new Size(12, 12), borderBrush, buttonBrush, hoverBrush);
            LayoutHelper.PlaceOnCanvas(buttonCanvas, button, new Point(2, 2));
            button.MouseLeftButtonUp += OnToolButtonUp;
            expandButton = button;

            // Has to come last, because the tabs use rulerCanvas, leftPaneCanvas, contentGrid and
            // WorkCanvas, which are only assigned above.
            BuildTabs();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildTabs()
        {
            Border tab = CreateTabBorder(AttributeNames.Chevron, borderBrush, true);
            // Tag stores the pane this tab stands for; the left tab shares the (75, 10) spot with
            // the right tab but starts hidden.
            tab.Tag = leftPaneCanvas;
            LayoutHelper.PlaceOnCanvas(rulerCanvas, tab, new Point(75, 10));
            tabBorders.Add(tab);
            tab.MouseLeftButtonUp += OnTabUp;
            tab.Visibility = Visibility.Hidden;
            leftTabBorder = tab;

            tab = CreateTabBorder(AttributeNames.Grip, borderBrush, true);
            tab.Tag = contentGrid;
            LayoutHelper.PlaceOnCanvas(rulerCanvas, tab, new Point(5, 10));
            tabBorders.Add(tab);
            tab.MouseLeftButtonUp += OnTabUp;
            centerTabBorder = tab;

            tab = CreateTabBorder(AttributeNames.Chevron, borderBrush, true);
            tab.Tag = WorkCanvas;
            LayoutHelper.PlaceOnCanvas(rulerCanvas, tab, new Point(75, 10));
            tabBorders.Add(tab);
            tab.MouseLeftButtonUp += OnTabUp;
            rightTabBorder = tab;

            ArrowButton button = new ArrowButton(ArrowButton.ToolIcon.Plus, new Size(16, 16), new Size(12, 12), borderBrush, buttonBrush, hoverBrush);
            // The x position follows the ruler width, 248 − 20 = 228; zoom in sits at y 0 and zoom
            // out below it at y 15.
            LayoutHelper.PlaceOnCanvas(rulerCanvas, button, new Point(rulerCanvas.Width - 20, 0));
            button.MouseLeftButtonUp += OnToolButtonUp;
            zoomInButton = button;

            button = new ArrowButton(ArrowButton.ToolIcon.Minus, new Size(16, 16), new Size(12, 12), borderBrush, buttonBrush, hoverBrush);
            LayoutHelper.PlaceOnCanvas(rulerCanvas, button, new Point(rulerCanvas.Width - 20, 15));
            button.MouseLeftButtonUp += OnToolButtonUp;
            zoomOutButton = button;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildItems()
        {
            Size itemSize = new Size(100, 18);

			ClipBinding binding = new ClipBinding(ItemKind.ClipKind.Marker, ItemKind.ClipDirection.Horizontal, PropertyPaths.LookupKeyField(AttributeNames.Pin), itemSize);
            items.Add(CreateClipControl(binding));

            binding = new ClipBinding(ItemKind.ClipKind.Label, ItemKind.ClipDirection.Vertical, PropertyPaths.LookupKeyField(AttributeNames.Ellipsis), itemSize);
            items.Add(CreateClipControl(binding));

            // The detail clip has no lookup key and takes its height from detailCanvas, so
            // detailCanvas must already be set when BuildItems runs.
            binding = new ClipBinding(ItemKind.ClipKind.Detail, ItemKind.ClipDirection.Stretch, null, new Size(400, detailCanvas.Height));
            items.Add(CreateClipControl(binding));

            // Each clip, including the detail clip bound with a width of 400, is placed using the
            // 100-pixel item width.
            foreach (ClipControl clip in items)
                ClipControl.Place(clip, 0, 2, itemSize.Width);
        }
	}
}
