/*
 * Places ClipControl cells, their Elements and text labels from CreateLabel into WPF Grid cells by
 * setting the attached Grid.Column, Grid.Row and Grid.ColumnSpan properties.
 * ArrangeColumnWithZIndex only assigns positions and adds nothing to a grid. AddCellToGridRow and
 * PlaceCellWithOffset add one control's parts to a given row. The three list methods walk a list
 * of cells and give each its own row, a row with a nested cell, or half a row. Every element added
 * to grid.Children must not already have a parent panel, as WPF throws otherwise, so each control
 * should go through only one of the adding methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.CompilerServices;
using App.Visuals;
using App.Tree;
using ItemChanges;

namespace BoardLayout
{
    internal partial class ClipControl : System.Windows.Controls.Canvas
    {        
        /// <summary>
        /// Handler signature for change notifications that carry an ItemChangeArgs payload.
        /// </summary>
        public delegate void ClipChangedHandler(object sender, ItemChangeArgs e);

        /// <summary>
        /// NoInlining stops the JIT from inlining this method, so it keeps its own frame in stack
        /// traces; the same attribute is on every method below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ArrangeColumnWithZIndex(ClipControl control, int labelColumn, int column, int columnSpan, int row, double size) {
            // Sets grid positions on the control and its elements without adding any of them to a
            // grid, so the caller must place them in a panel. The label is appended to Elements
            // before the row loop, so that loop also gives the label its row.
            Grid.SetColumnSpan(control, columnSpan);
            Grid.SetColumn(control, column);
            foreach (UIElement element in control.Elements) {
                Grid.SetColumn(element, column);
                Grid.SetColumnSpan(element, columnSpan);              
                // For Video, the Border gets ZIndex 1 and the plain Canvas gets 2, so the Canvas
                // draws above the Border. Canvas.SetZIndex sets Panel.ZIndex, which also orders
                // children inside a Grid. The exact GetType match skips subclasses, including
                // ClipControl itself.
                if ((control.Address.Host == ItemKind.ClipKind.Video))
                {
                    if ((element.GetType() == typeof(Border)))
                    {
                        Canvas.SetZIndex(element, 1);
                    }
                    if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                    {
                        Canvas.SetZIndex(element, 2);
                    }
                }
            }
            // Each call adds a new label to Elements, so calling this twice on one control leaves
            // two labels. The label gets labelColumn and the default span of 1.
            if ((control.Address.Text != null))
            {
                TextBlock label = CreateLabel(control.Address.Text);
                control.Elements.Add(label);
                Grid.SetColumn(label, labelColumn);
            }            
            // Done after the label is added so the label shares the row with the other elements.
            foreach (UIElement element in control.Elements)
            {
                Grid.SetRow(element, row);
            }            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddCellToGridRow(ClipControl control, System.Windows.Controls.Grid grid, int row) {
            // The control itself joins the grid only when Address.IsEnabled is false. It then
            // spans every column of the grid and takes grid.Width as its width, which is NaN when
            // the grid has no explicit width.
            if ((control.Address.IsEnabled == false))
            {
                control.Width = grid.Width;
                Grid.SetColumnSpan(control, grid.ColumnDefinitions.Count);
                Grid.SetColumn(control, 0);
                Grid.SetRow(control, row);
                grid.Children.Add(control);
            }
            // The label column comes from Address.Row and its row from the row argument. With a
            // null Text, no label is made.
            if ((control.Address.Text != null))
            {
                TextBlock label = CreateLabel(control.Address.Text);
                grid.Children.Add(label);
                Grid.SetRow(label, row);
                Grid.SetColumn(label, control.Address.Row);
            }
            // Each element's column comes from Address.RowSpan. Only Video and Message also get
            // Address.ColumnSpan; the other kinds keep the default span of 1. Elements of a kind
            // not listed here are never added to the grid.
            foreach (UIElement element in control.Elements) {
                if ((control.Address.Host == ItemKind.ClipKind.Video))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetColumnSpan(element, control.Address.ColumnSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                    if ((element.GetType() == typeof(Border)))
                    {
                        Canvas.SetZIndex(element, 1);
                    }
                    if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                    {
                        Canvas.SetZIndex(element, 2);
                    }
                }
                if ((control.Address.Host == ItemKind.ClipKind.Image))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                if ((control.Address.Host == ItemKind.ClipKind.Message))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetColumnSpan(element, control.Address.ColumnSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                if ((control.Address.Host == ItemKind.ClipKind.Ticker))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                if ((control.Address.Host == ItemKind.ClipKind.Clock))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                if ((control.Address.Host == ItemKind.ClipKind.Weather))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                if ((control.Address.Host == ItemKind.ClipKind.Web))
                {
                    Grid.SetColumn(element, control.Address.RowSpan);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PlaceCellWithOffset(ClipControl control, System.Windows.Controls.Grid grid, int row, int columnCount) {
            // offset pushes the two-column block to the right end of the grid. With columnCount 5
            // the offset is 3, so the control spans columns 3 and 4 and Video, Image and Message
            // elements sit in column 4. With a columnCount of 2 or less the offset stays 0.
            int offset = 0;
            if ((columnCount > 2))
            {
                offset += (columnCount - 2);
            }            
            // Unlike AddCellToGridRow, the control is added whatever its IsEnabled value.
            Grid.SetColumnSpan(control, 2);
            Grid.SetColumn(control, offset);
            Grid.SetRow(control, row);
            grid.Children.Add(control);
            if ((control.Address.Text != null))
            {
                TextBlock label = CreateLabel(control.Address.Text);
                grid.Children.Add(label);
                Grid.SetRow(label, row);
                // Clock and Ticker labels ignore the offset and always go to column 1. Other
                // labels sit in the offset column, under the left half of the control.
                if (((control.Address.Host == ItemKind.ClipKind.Clock)
                            || (control.Address.Host == ItemKind.ClipKind.Ticker)))
                {
                    Grid.SetColumn(label, 1);
                }
                else
                {
                    Grid.SetColumn(label, offset);
                }
            }
            foreach (UIElement element in control.Elements) {
                if ((control.Address.Host == ItemKind.ClipKind.Video))
                {
                    Grid.SetColumn(element, (1 + offset));
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                    if ((element.GetType() == typeof(Border)))
                    {
                        Canvas.SetZIndex(element, 1);
                    }
                    if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                    {
                        Canvas.SetZIndex(element, 2);
                    }
                }
                if ((control.Address.Host == ItemKind.ClipKind.Image))
                {
                    Grid.SetColumn(element, (1 + offset));
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                if ((control.Address.Host == ItemKind.ClipKind.Message))
                {
                    Grid.SetColumn(element, (1 + offset));
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                // Ticker elements go to column 1 only when columnCount is exactly 2 and to column
                // 0 otherwise. With columnCount 4 the element is in column 0 while the control
                // spans columns 2 and 3.
                if ((control.Address.Host == ItemKind.ClipKind.Ticker))
                {
                    if ((columnCount == 2))
                    {
                        Grid.SetColumn(element, 1);
                    }
                    else
                    {
                        Grid.SetColumn(element, 0);
                    }
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
                // Clock elements always take column 0. Elements of Weather, Web and any other kind
                // not handled here are not added.
                if ((control.Address.Host == ItemKind.ClipKind.Clock))
                {
                    Grid.SetColumn(element, 0);
                    Grid.SetRow(element, row);
                    grid.Children.Add(element);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ArrangeCellRowsFlat(System.Windows.Controls.Grid grid, List<ClipControl> list, Size size) {
            // Gives each cell its own row in list order: the control spans columns 0 and 1, the
            // label sits in column 0 and the elements in column 1. An empty list adds nothing.
            int row = 0;
            foreach (ClipControl cell in list) {                
                Grid.SetColumnSpan(cell, 2);
                Grid.SetColumn(cell, 0);
                Grid.SetRow(cell, row);
                grid.Children.Add(cell);
                // There is no null check on Text here, unlike the single-cell methods, so
                // CreateLabel receives whatever Text holds.
                TextBlock label = CreateLabel(cell.Address.Text);
                Grid.SetColumn(label, 0);
                Grid.SetRow(label, row);
                grid.Children.Add(label);                
                // Only Video, Image, Message and Ticker elements are added. Clock, Weather and Web
                // elements of a listed cell stay out of the grid.
                foreach (UIElement element in cell.Elements) {
                    if ((cell.Address.Host == ItemKind.ClipKind.Video))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                        if ((element.GetType() == typeof(Border)))
                        {
                            Canvas.SetZIndex(element, 1);
                        }
                        if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                        {
                            Canvas.SetZIndex(element, 2);
                        }
                    }
                    if ((cell.Address.Host == ItemKind.ClipKind.Image))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                    if ((cell.Address.Host == ItemKind.ClipKind.Message))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                    if ((cell.Address.Host == ItemKind.ClipKind.Ticker))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                }
                row++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ArrangeCellRowsWithNested(System.Windows.Controls.Grid grid, List<ClipControl> list, Size size) {
            int row = 0;
            // Each nested cell gets a third of the given width. A size.Width of 900 gives 300.
            double nestedWidth = (size.Width / 3);
            // Same row layout as ArrangeCellRowsFlat, with a nested cell added to column 2 of the
            // same row, so the grid needs at least three columns.
            foreach (ClipControl cell in list) {                
                Grid.SetColumnSpan(cell, 2);
                Grid.SetColumn(cell, 0);
                Grid.SetRow(cell, row);
                grid.Children.Add(cell);
                TextBlock label = CreateLabel(cell.Address.Text);
                Grid.SetColumn(label, 0);
                Grid.SetRow(label, row);
                grid.Children.Add(label);
                foreach (UIElement element in cell.Elements) {
                    if ((cell.Address.Host == ItemKind.ClipKind.Video))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                        if ((element.GetType() == typeof(Border)))
                        {
                            Canvas.SetZIndex(element, 1);
                        }
                        if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                        {
                            Canvas.SetZIndex(element, 2);
                        }
                    }
                    if ((cell.Address.Host == ItemKind.ClipKind.Image))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                    if ((cell.Address.Host == ItemKind.ClipKind.Message))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                    if ((cell.Address.Host == ItemKind.ClipKind.Ticker))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                }
                // The nested cell gets no label and no ColumnSpan call here. Only its Video
                // elements are added, with the same ZIndex ordering as the outer cell.
                if ((cell.NestedCell != null))
                {
                    Grid.SetColumn(cell.NestedCell, 2);
                    Grid.SetRow(cell.NestedCell, row);
                    cell.NestedCell.Width = nestedWidth;
                    grid.Children.Add(cell.NestedCell);
                    foreach (UIElement element in cell.NestedCell.Elements) {
                        if ((cell.NestedCell.Address.Host == ItemKind.ClipKind.Video))
                        {
                            Grid.SetColumn(element, 2);
                            Grid.SetRow(element, row);
                            grid.Children.Add(element);
                            if ((element.GetType() == typeof(Border)))
                            {
                                Canvas.SetZIndex(element, 1);
                            }
                            if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                            {
                                Canvas.SetZIndex(element, 2);
                            }
                        }
                    }
                }
                row++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ArrangeCellsInTwoColumns(System.Windows.Controls.Grid grid, List<ClipControl> list, Size size) {
            // Fills rows two cells at a time: column moves from 0 to 2, then back to 0 with the
            // next row. Three cells land at (row 0, column 0), (row 0, column 2) and (row 1,
            // column 0). The grid should define columns 0 through 3.
            int row = 0;
            int column = 0;
            foreach (ClipControl cell in list) {                
                Grid.SetColumnSpan(cell, 2);
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, row);
                grid.Children.Add(cell);
                TextBlock label = CreateLabel(cell.Address.Text);
                Grid.SetColumn(label, column);
                Grid.SetRow(label, row);
                grid.Children.Add(label);
                foreach (UIElement element in cell.Elements) {
                    // Video and Message elements sit one column right of their cell's label, in
                    // column 1 or 3.
                    if ((cell.Address.Host == ItemKind.ClipKind.Video))
                    {
                        Grid.SetColumn(element, (column + 1));
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                        if ((element.GetType() == typeof(Border)))
                        {
                            Canvas.SetZIndex(element, 1);
                        }
                        if ((element.GetType() == typeof(System.Windows.Controls.Canvas)))
                        {
                            Canvas.SetZIndex(element, 2);
                        }
                    }
                    // Image cells have no branch here, so their elements are not added, though the
                    // control and label still are.
                    if ((cell.Address.Host == ItemKind.ClipKind.Message))
                    {
                        Grid.SetColumn(element, (column + 1));
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                    // Ticker elements always go to column 1, even for a cell placed in the
                    // right-hand pair.
                    if ((cell.Address.Host == ItemKind.ClipKind.Ticker))
                    {
                        Grid.SetColumn(element, 1);
                        Grid.SetRow(element, row);
                        grid.Children.Add(element);
                    }
                }
                // Row advances only after the right-hand cell, so an odd count leaves the last row
                // with just a left-hand cell.
                if ((column == 0))
                {
                    column = 2;
                }
                else
                {
                    column = 0;
                    row++;
                }
            }
        }
    }
}
