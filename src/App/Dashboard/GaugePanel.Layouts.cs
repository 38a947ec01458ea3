/*
 * Builds the contents of the gauge panel's chart groups and editor pages. Each Build method sets a
 * GroupPanel vertical with fixed colors and adds sections keyed through
 * PropertyPaths.LookupKeyField. It then fills section bodies with grids of ClipControl strips made
 * by CreateControl. BuildCompactLayout hands its Dimensions section to BuildTileStrips and keeps
 * those controls in SectionRows16. BuildBottomLayout and BuildTopLayout run the same steps and
 * differ only in whether the sliders go to BottomStrips or SecondItems, which must already exist
 * because AddRange is called on them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnimationTimelines;
using App.Strings;
using App.Tree;
using App.Visuals;
using AsMxwWeLafowvSYr9iT;
using BoardLayout;
using EditorPages;
using SettingsLookup;
using GroupPanels;

namespace App.Dashboard
{
	partial class GaugePanel : EditorPageBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildCompactLayout(GroupPanel panel, Size size)
		{
			panel.Orientation = GroupPanel.ChartOrientation.Vertical;
			panel.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);
			EditorPageBase section;
			// For any panel other than ChartLayoutA, only orientation and colors are set and no
			// sections are added.
			if (panel == ChartLayoutA)
			{
				section = panel.AddSection(ItemKind.StripKind.General, PropertyPaths.LookupKeyField(AttributeNames.General), size);
				// Header widths are fixed per section: 45 for most, 38 for Style and 39 for
				// Advanced.
				section.GetHeader().Width = 45.0;
				section = panel.AddSection(ItemKind.StripKind.Style, PropertyPaths.LookupKeyField(AttributeNames.Style), size);
				section.GetHeader().Width = 38.0;
				section = panel.AddSection(ItemKind.StripKind.Scale, PropertyPaths.LookupKeyField(AttributeNames.Scale), size);
				section.GetHeader().Width = 45.0;
				// Scale and Range each get their body filled by BuildDetailGrid right after being
				// added, before the next section replaces the local reference.
				BuildDetailGrid(section, size);
				section = panel.AddSection(ItemKind.StripKind.Range, PropertyPaths.LookupKeyField(AttributeNames.Range), size);
				section.GetHeader().Width = 45.0;
				BuildDetailGrid(section, size);
				section = panel.AddSection(ItemKind.StripKind.Dimensions, PropertyPaths.LookupKeyField(AttributeNames.Dimensions), size);
				section.GetHeader().Width = 45.0;
				// A fresh list is created on each call, so SectionRows16 then holds only the
				// Width, Height, ScaleX, ScaleY and two lock controls that BuildTileStrips
				// appends.
				SectionRows16 = new List<ClipControl>();
				BuildTileStrips(section, SectionRows16, size);
				section = panel.AddSection(ItemKind.StripKind.Effects, PropertyPaths.LookupKeyField(AttributeNames.Effects), size);
				section.GetHeader().Width = 45.0;
				section = panel.AddSection(ItemKind.StripKind.Animation, PropertyPaths.LookupKeyField(AttributeNames.Animation), size);
				// The cast assumes the Animation section body is a Grid; any other body type
				// throws InvalidCastException.
				LayoutHelper.SetColumnLayout((Grid)section.Body, 3, 0, null);
				section.GetHeader().Width = 45.0;
				section = panel.AddSection(ItemKind.StripKind.Advanced, PropertyPaths.LookupKeyField(AttributeNames.Advanced), size);
				section.GetHeader().Width = 39.0;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildBottomLayout(GroupPanel panel, Size size)
		{
			panel.Orientation = GroupPanel.ChartOrientation.Vertical;
			panel.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);
			EditorPageBase section = panel.AddSection(ItemKind.StripKind.General, PropertyPaths.LookupKeyField(AttributeNames.General), size);
			section.GetHeader().Width = 45.0;
			// Each slider gets half the remaining width at a fixed height of 20, e.g. a 200-wide
			// panel gives (200 - 10) / 2 = 95.
			size = new Size((size.Width - 10.0) / 2.0, 20.0);
			List<ClipControl> strips = new List<ClipControl>();
			ClipBinding s = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.Minimum, PropertyPaths.LookupKeyField(AttributeNames.Minimum), size);
			strips.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.Maximum, PropertyPaths.LookupKeyField(AttributeNames.Maximum), size);
			strips.Add(CreateControl(s));
			Grid grid = (Grid)section.Body;
			// Existing children and rows are cleared so the body holds only the Minimum and
			// Maximum sliders, one row each.
			grid.Children.Clear();
			grid.RowDefinitions.Clear();
			for (int i = 0; i < strips.Count; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition());
			}
			// The height allows 22 per strip, so the two sliders give 44.
			grid.Height = (strips.Count * 22);
			ClipControl.ArrangeCellRowsFlat(grid, strips, new Size(grid.Width, grid.Height));
			// Controls are appended, not replaced, so each call adds two more entries to
			// BottomStrips.
			BottomStrips.AddRange(strips);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildTopLayout(GroupPanel panel, Size size)
		{
			panel.Orientation = GroupPanel.ChartOrientation.Vertical;
			panel.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);
			EditorPageBase section = panel.AddSection(ItemKind.StripKind.General, PropertyPaths.LookupKeyField(AttributeNames.General), size);
			section.GetHeader().Width = 45.0;
			size = new Size((size.Width - 10.0) / 2.0, 20.0);
			List<ClipControl> strips = new List<ClipControl>();
			ClipBinding s = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.Minimum, PropertyPaths.LookupKeyField(AttributeNames.Minimum), size);
			strips.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.Maximum, PropertyPaths.LookupKeyField(AttributeNames.Maximum), size);
			strips.Add(CreateControl(s));
			Grid grid = (Grid)section.Body;
			grid.Children.Clear();
			grid.RowDefinitions.Clear();
			for (int i = 0; i < strips.Count; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition());
			}
			// Same sizing as the bottom layout: two rows of 22 give a height of 44.
			grid.Height = (strips.Count * 22);
			ClipControl.ArrangeCellRowsFlat(grid, strips, new Size(grid.Width, grid.Height));
			// Appends to SecondItems, so repeated calls keep growing the list.
			SecondItems.AddRange(strips);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildScaleStrips(EditorPageBase page, List<ClipControl> strips, Size size)
		{
			List<ClipControl> tileStrips = new List<ClipControl>();
			// Width is reduced by 30 and halved for the numeric fields, e.g. 300 becomes 270, then
			// 135 by 20.
			size = new Size(size.Width - 30.0, 20.0);
			var actualSize = new Size(size.Width / 2.0, size.Height);
			ClipBinding s;
			ClipControl stripAfter;
			// The three columns are 20 and 70 wide, with the third taking the remaining space,
			// across four equal rows in a 90-high grid.
			Grid grid = new Grid() { Height = 90, Margin = new Thickness(0, 0, 0, 2) };
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(70) });
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.ScaleX, PropertyPaths.LookupKeyField(AttributeNames.ScaleX), actualSize);
			// All three scale axes get the same SetBounds arguments.
			s.SetBounds(1, 1000, 1, false);
			tileStrips.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.ScaleY, PropertyPaths.LookupKeyField(AttributeNames.ScaleY), actualSize);
			s.SetBounds(1, 1000, 1, false);
			tileStrips.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.ScaleZ, PropertyPaths.LookupKeyField(AttributeNames.ScaleZ), actualSize);
			s.SetBounds(1, 1000, 1, false);
			tileStrips.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Toggle, ItemKind.ClipDirection.UniformScale, PropertyPaths.LookupKeyField(AttributeNames.Uniform), new Size(12, 20));
			s.Name = TextCatalog.GetString(42814);
			stripAfter = CreateControl(s);
			tileStrips.Add(stripAfter);
			int rowIndex = 0;
			// The three numeric fields and the Uniform toggle are placed on rows 0 to 3 in order,
			// each with an offset of 3.
			foreach (ClipControl strip in tileStrips)
			{
				ClipControl.PlaceCellWithOffset(strip, grid, rowIndex, 3);
				rowIndex++;
			}
			s = new ClipBinding(ItemKind.ClipKind.Toggle, ItemKind.ClipDirection.LockScaleX, PropertyPaths.LookupKeyField(AttributeNames.ScaleX), new Size(12, 20));
			s.Name = TextCatalog.GetString(42836);
			stripAfter = CreateControl(s);
			// The three lock toggles are not in the loop above. They are placed directly at cell
			// indices (0,0), (0,1) and (0,2).
			LayoutHelper.PlaceInCell(grid, stripAfter.GetElement(), 0, 0);
			tileStrips.Add(stripAfter);
			s = new ClipBinding(ItemKind.ClipKind.Toggle, ItemKind.ClipDirection.LockScaleY, PropertyPaths.LookupKeyField(AttributeNames.ScaleY), new Size(12, 20));
			s.Name = TextCatalog.GetString(42858);
			stripAfter = CreateControl(s);
			LayoutHelper.PlaceInCell(grid, stripAfter.GetElement(), 0, 1);
			tileStrips.Add(stripAfter);
			s = new ClipBinding(ItemKind.ClipKind.Toggle, ItemKind.ClipDirection.LockScaleZ, PropertyPaths.LookupKeyField(AttributeNames.ScaleZ), new Size(12, 20));
			s.Name = TextCatalog.GetString(42880);
			stripAfter = CreateControl(s);
			LayoutHelper.PlaceInCell(grid, stripAfter.GetElement(), 0, 2);
			tileStrips.Add(stripAfter);
			// The page body is replaced by the new grid. The caller's list then receives all seven
			// controls, first the four placed by the loop, then the three lock toggles.
			page.Body = grid;
			strips.AddRange(tileStrips);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BuildTileStrips(EditorPageBase page, List<ClipControl> tileStrips, Size size)
		{
			// Sizing matches BuildScaleStrips, but the row arrangement below gets the reduced
			// size, not the halved one.
			size = new Size(size.Width - 30.0, 20.0);
			var actualSize = new Size(size.Width / 2.0, size.Height);
			ClipBinding s;
			ClipControl stripAfter;
			// The first column is 20 wide and the other two share the rest, across four rows in a
			// 90-high grid.
			Grid grid = new Grid() { Height = 90, Margin = new Thickness(0, 0, 0, 2) };
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20) });
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			grid.RowDefinitions.Add(new RowDefinition());
			List<ClipControl> stripsFisrtColumn = new List<ClipControl>();
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.Width, PropertyPaths.LookupKeyField(AttributeNames.Width), actualSize);
			// Width and Height share one set of bounds, while ScaleX and ScaleY use the same
			// bounds as in BuildScaleStrips.
			s.SetBounds(10, 10000, 1, false);
			stripsFisrtColumn.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.Height, PropertyPaths.LookupKeyField(AttributeNames.Height), actualSize);
			s.SetBounds(10, 10000, 1, false);
			stripsFisrtColumn.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.ScaleX, PropertyPaths.LookupKeyField(AttributeNames.ScaleX), actualSize);
			s.SetBounds(1, 1000, 1, false);
			stripsFisrtColumn.Add(CreateControl(s));
			s = new ClipBinding(ItemKind.ClipKind.Numeric, ItemKind.ClipDirection.ScaleY, PropertyPaths.LookupKeyField(AttributeNames.ScaleY), actualSize);
			s.SetBounds(1, 1000, 1, false);
			stripsFisrtColumn.Add(CreateControl(s));
			ClipControl.ArrangeCellRowsFlat(grid, stripsFisrtColumn, size);
			// Every child placed so far moves one column right, and an unset column reads as 0, so
			// column 0 is left free. The loop runs before the lock toggles are added, so only the
			// four numeric strips move.
			foreach (UIElement element in grid.Children)
			{
				int currentch = Grid.GetColumn(element);
				Grid.SetColumn(element, currentch + 1);
			}
			// The caller's list gets the four numeric strips first, then the two lock toggles in
			// the order they are created.
			tileStrips.AddRange(stripsFisrtColumn);
			s = new ClipBinding(ItemKind.ClipKind.Toggle, ItemKind.ClipDirection.LockScaleX, PropertyPaths.LookupKeyField(AttributeNames.ScaleX), new Size(12, 20));
			s.Name = TextCatalog.GetString(42902);
			stripAfter = CreateControl(s);
			// The lock toggles are placed at cell indices (0,2) and (0,3) after the shift, so the
			// loop above does not move them.
			LayoutHelper.PlaceInCell(grid, stripAfter.GetElement(), 0, 2);
			tileStrips.Add(stripAfter);
			s = new ClipBinding(ItemKind.ClipKind.Toggle, ItemKind.ClipDirection.LockScaleY, PropertyPaths.LookupKeyField(AttributeNames.ScaleY), new Size(12, 20));
			s.Name = TextCatalog.GetString(42924);
			stripAfter = CreateControl(s);
			LayoutHelper.PlaceInCell(grid, stripAfter.GetElement(), 0, 3);
			tileStrips.Add(stripAfter);
			// The page body is replaced; unlike BuildScaleStrips, the controls reach the caller
			// only through tileStrips.
			page.Body = grid;
		}
	}
}
