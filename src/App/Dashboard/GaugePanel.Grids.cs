/*
 * Builds two fixed layouts of slider, text, marker and button controls for editor pages and
 * attaches each finished grid to the page passed in through its LayoutGrid property. Each method
 * shrinks the incoming size, declares the grid's columns and rows, and creates every control from
 * a ClipBinding through CreateControl. BuildBarRow stacks four bar sliders, leaves the first
 * column empty and hands the controls to the caller's list. BuildDetailGrid lays out a status
 * slider, marker and value rows, and a panel of four buttons. It can also expose its control list
 * through SectionRows14 or SectionRows15, depending on the page name.
 */
#region Imports

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnimationTimelines;
using EditorPages;
using App.Strings;
using App.Tree;
using App.Visuals;
using BoardLayout;
using Controls;
using SettingsLookup;

#endregion

namespace App.Dashboard
{
    internal partial class GaugePanel : EditorPageBase
    {
        /// <summary>
        /// NoInlining keeps this method as its own frame in call stacks rather than being merged
        /// into its caller.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BuildBarRow(EditorPageBase page, List<ClipControl> tileStrips, Size size)
        {
            // Every slider gets the same size: the width loses 30 and the height is fixed at 20,
            // so a 400-wide panel gives 370 by 20.
            size = new Size(size.Width - (10 * 3), 20);

            // The height is 60 * 1.5 = 90, shared across four equal star rows, one per slider.
            var grid5 = new Grid { Height = 60 * 1.5, Margin = new Thickness(0, 0, 0, 2) };
            var col01 = new ColumnDefinition { Width = new GridLength(20) };
            grid5.ColumnDefinitions.Add(col01);
            var col02 = new ColumnDefinition { Width = new GridLength(70) };
            grid5.ColumnDefinitions.Add(col02);
            grid5.ColumnDefinitions.Add(new ColumnDefinition());
            grid5.RowDefinitions.Add(new RowDefinition());
            grid5.RowDefinitions.Add(new RowDefinition());
            grid5.RowDefinitions.Add(new RowDefinition());
            grid5.RowDefinitions.Add(new RowDefinition());

            var list3 = new List<ClipControl>();
            var binding = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.BarFirst, PropertyPaths.LookupKeyField(AttributeNames.FirstBarKey), size);
            // The first two bars share bounds 0 and 5000, while the third and fourth below span
            // -5000 to 10000.
            binding.SetBounds(0, 5000, 1, false);
            list3.Add(CreateControl(binding));
            binding = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.BarSecond, PropertyPaths.LookupKeyField(AttributeNames.SecondBarKey), size);
            binding.SetBounds(0, 5000, 1, false);
            list3.Add(CreateControl(binding));
            binding = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.BarThird, PropertyPaths.LookupKeyField(AttributeNames.ThirdBarKey), size);
            binding.SetBounds(-5000, 10000, 1, false);
            list3.Add(CreateControl(binding));
            binding = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.BarFourth, PropertyPaths.LookupKeyField(AttributeNames.FourthBarKey), size);
            binding.SetBounds(-5000, 10000, 1, false);
            list3.Add(CreateControl(binding));
            // ArrangeCellRowsFlat decides where each control sits in grid5; the loop below only
            // adjusts the columns it chose.
            ClipControl.ArrangeCellRowsFlat(grid5, list3, size);

            // Every child of grid5 moves one column right, leaving the 20-pixel column 0 empty.
            // Only the attached Column value changes, so the Children collection is not modified
            // while it is enumerated.
            foreach (UIElement element in grid5.Children)
            {
                int column = Grid.GetColumn(element);
                Grid.SetColumn(element, column + 1);
            }

            // The caller gets the four slider controls through tileStrips, in the order first,
            // second, third, fourth.
            tileStrips.AddRange(list3);

            // The grid replaces any layout the page already had.
            page.LayoutGrid = grid5;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BuildDetailGrid(EditorPageBase page, Size size)
        {
            // Only the width is trimmed here, by 10. The height is not used, because each control
            // below sets its own height of 20.
            size = new Size(size.Width - 10, size.Height);
            
            // Five equal star rows share 120 pixels. The columns are a 20-pixel marker column, a
            // 50-pixel label column and a star column for values.
            var grid4 = new Grid { Height = 120, Margin = new Thickness(0, 0, 0, 2) };
            var col01 = new ColumnDefinition {Width = new GridLength(20) };
            grid4.ColumnDefinitions.Add(col01);
            var col02 = new ColumnDefinition { Width = new GridLength(50) };
            grid4.ColumnDefinitions.Add(col02);
            grid4.ColumnDefinitions.Add(new ColumnDefinition());
            grid4.RowDefinitions.Add(new RowDefinition());
            grid4.RowDefinitions.Add(new RowDefinition());
            grid4.RowDefinitions.Add(new RowDefinition());
            grid4.RowDefinitions.Add(new RowDefinition());
            grid4.RowDefinitions.Add(new RowDefinition());

            var list3 = new List<ClipControl>();
            
            // The cast fails with InvalidCastException if GetPageName returns a non-string. When
            // the name matches, the field holds this same list object, so every control added
            // below shows up through it. If neither name matches, the list is reachable only while
            // this method runs.
            if ((string) page.GetPageName() == PropertyPaths.LookupKeyField(AttributeNames.MeetingRoomsKey))
                SectionRows14 = list3;
            if ((string) page.GetPageName() == PropertyPaths.LookupKeyField(AttributeNames.CoworkingKey))
                SectionRows15 = list3;
            
            // Row 0 holds only a label and the status slider; it has no marker control.
            TextBlock text = ClipControl.CreateLabel(PropertyPaths.LookupKeyField(AttributeNames.StatusKey));
            LayoutHelper.PlaceInCell(grid4, text, 1, 0);
            
            // Value controls are 70 narrower than the trimmed width, matching the 20 + 50 fixed
            // columns. A 400-wide page gives 390 after trimming, then 320 for the value.
            var binding = new ClipBinding(ItemKind.ClipKind.Slider, ItemKind.ClipDirection.StatusValue, PropertyPaths.LookupKeyField(AttributeNames.StatusKey), new Size(size.Width - 70, 20));
            // The status slider's bounds are 0.1 and 100, with 0.5 as the third argument.
            binding.SetBounds(0.1, 100, 0.5, false);
            var text5 = CreateControl(binding);
            list3.Add(text5);
            LayoutHelper.PlaceInCell(grid4, text5.GetElement(), 2, 0);

            // The 12-by-20 marker fits inside the 20-pixel first column.
            binding = new ClipBinding(ItemKind.ClipKind.Marker, ItemKind.ClipDirection.DateTimeMarker, PropertyPaths.LookupKeyField(AttributeNames.DateTimeMarkerKey), new Size(12, 20));
            var text6 = CreateControl(binding);
            list3.Add(text6);
            LayoutHelper.PlaceInCell(grid4, text6.GetElement(), 0, 1);
            
            text = ClipControl.CreateLabel(PropertyPaths.LookupKeyField(AttributeNames.DateTimeKey));
            LayoutHelper.PlaceInCell(grid4, text, 1, 1);
            
            // The date-time, unit, booked-by and actions rows below each follow the same pattern:
            // a marker in column 0, a label in column 1, a text value in column 2, with label and
            // value built from the same lookup key.
            binding = new ClipBinding(ItemKind.ClipKind.TextValue, ItemKind.ClipDirection.DateTimeValue, PropertyPaths.LookupKeyField(AttributeNames.DateTimeKey), new Size(size.Width - 70, 20));
            var text7 = CreateControl(binding);
            list3.Add(text7);
            LayoutHelper.PlaceInCell(grid4, text7.GetElement(), 2, 1);

            binding = new ClipBinding(ItemKind.ClipKind.Marker, ItemKind.ClipDirection.UnitMarker, PropertyPaths.LookupKeyField(AttributeNames.UnitKey), new Size(12, 20));
            var text8 = CreateControl(binding);
            list3.Add(text8);
            LayoutHelper.PlaceInCell(grid4, text8.GetElement(), 0, 2);

            text = ClipControl.CreateLabel(PropertyPaths.LookupKeyField(AttributeNames.UnitKey));
            LayoutHelper.PlaceInCell(grid4, text, 1, 2);

            binding = new ClipBinding(ItemKind.ClipKind.TextValue, ItemKind.ClipDirection.UnitValue, PropertyPaths.LookupKeyField(AttributeNames.UnitKey), new Size(size.Width - 70, 20));
            var text9 = CreateControl(binding);
            list3.Add(text9);
            LayoutHelper.PlaceInCell(grid4, text9.GetElement(), 2, 2);

            binding = new ClipBinding(ItemKind.ClipKind.Marker, ItemKind.ClipDirection.BookedByMarker, PropertyPaths.LookupKeyField(AttributeNames.BookedByKey), new Size(12, 20));
            var text10 = CreateControl(binding);
            list3.Add(text10);
            LayoutHelper.PlaceInCell(grid4, text10.GetElement(), 0, 3);

            text = ClipControl.CreateLabel(PropertyPaths.LookupKeyField(AttributeNames.BookedByKey));
            LayoutHelper.PlaceInCell(grid4, text, 1, 3);

            binding = new ClipBinding(ItemKind.ClipKind.TextValue, ItemKind.ClipDirection.BookedByValue, PropertyPaths.LookupKeyField(AttributeNames.BookedByKey), new Size(size.Width - 70, 20));
            var text11 = CreateControl(binding);
            list3.Add(text11);
            LayoutHelper.PlaceInCell(grid4, text11.GetElement(), 2, 3);

            binding = new ClipBinding(ItemKind.ClipKind.Marker, ItemKind.ClipDirection.ActionsMarker, PropertyPaths.LookupKeyField(AttributeNames.ActionsKey), new Size(12, 20));
            var text12 = CreateControl(binding);
            list3.Add(text12);
            LayoutHelper.PlaceInCell(grid4, text12.GetElement(), 0, 4);

            text = ClipControl.CreateLabel(PropertyPaths.LookupKeyField(AttributeNames.ActionsKey));
            LayoutHelper.PlaceInCell(grid4, text, 1, 4);

            binding = new ClipBinding(ItemKind.ClipKind.TextValue, ItemKind.ClipDirection.ActionsValue, PropertyPaths.LookupKeyField(AttributeNames.ActionsKey), new Size(size.Width - 70, 20));
            var text13 = CreateControl(binding);
            list3.Add(text13);
            LayoutHelper.PlaceInCell(grid4, text13.GetElement(), 2, 4);
            
            // The button panel is given 20 by 20 as its size. It carries its four buttons through
            // binding.Children, which must be created before buttons are added.
            binding = new ClipBinding(ItemKind.ClipKind.ButtonPanel, ItemKind.ClipDirection.ActionButtons, PropertyPaths.LookupKeyField(AttributeNames.ActionButtonsKey), new Size(20, 20));
            binding.Children = new List<UIElement>();
            // Each 18-by-18 button draws a 12-by-10 icon with the same three brushes, and its Tag
            // holds an AttributeNames tag.
            binding.Children.Add(new ArrowButton(ArrowButton.ToolIcon.Remove, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor))
                {Tag = AttributeNames.RemoveUserTag});
            binding.Children.Add(new ArrowButton(ArrowButton.ToolIcon.Add, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor))
                {Tag = AttributeNames.AddOwnerTag});
            binding.Children.Add(new ArrowButton(ArrowButton.ToolIcon.Approve, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor))
                {Tag = AttributeNames.ApproveOwnerTag});
            binding.Children.Add(new ArrowButton(ArrowButton.ToolIcon.Cancel, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor))
                {Tag = AttributeNames.CancelOwnerTag});
            // The panel is placed directly as a ClipControl rather than through GetElement as the
            // other controls are.
            var image2 = CreateControl(binding);
            list3.Add(image2);
            // Left alignment keeps the panel at the left edge of its cell, the same cell as the
            // actions label.
            image2.HorizontalAlignment = HorizontalAlignment.Left;
            LayoutHelper.PlaceInCell(grid4, image2, 1, 4);

            // As in BuildBarRow, the finished grid becomes the page's layout.
            page.LayoutGrid = grid4;
        }
    }
}
