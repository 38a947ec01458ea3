/*
 * Builds a WPF grid panel that shows a rectangle's coordinates as text and, when built from a
 * rectangle, a drop-down of six choices above that text. The parameterless constructor lays out
 * one cell holding a 20-point text block and creates no picker, so OptionPicker stays null.
 * SetRoundedRect stores a rounded copy of a rectangle in CurrentRect and rewrites the text; it
 * works after either constructor because both create TxtInfo.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using AnimationTimelines;
using App.Strings;
using App.Tree;
using SettingsLookup;

namespace RectangleSelector
{
    internal class RectangleEditorPanel : Grid
    {
        public ComboBox OptionPicker;
        private TextBlock TxtInfo;
        /// <summary>
        /// Rectangle last shown in TxtInfo; assigning this field directly does not refresh the
        /// text.
        /// </summary>
        public System.Windows.Rect CurrentRect;
        public RectangleEditorPanel()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            RowDefinitions.Add(new RowDefinition());

            this.TxtInfo = new TextBlock();
            this.TxtInfo.Foreground = new SolidColorBrush(ItemKind.IconColor);
            this.TxtInfo.FontSize = 20;
            LayoutHelper.AddToCell(this, this.TxtInfo, 0, 0);
        }
        public RectangleEditorPanel(System.Windows.Rect rect)
        {
            CurrentRect = rect;
            // One 180-wide column, with a 30-high row for the picker and a 22-high row for the
            // coordinate text.
            ColumnDefinitions.Add(LayoutHelper.CreateColumn(180));
            RowDefinitions.Add(LayoutHelper.CreateRow(30));
            RowDefinitions.Add(LayoutHelper.CreateRow(22));

            OptionPicker = new ComboBox();
            OptionPicker.Items.Add(CreateItemText(PropertyPaths.LookupKeyField(AttributeNames.SelectArea_Poor_Uygur)));
            OptionPicker.Items.Add(CreateItemText(PropertyPaths.LookupKeyField(AttributeNames.SelectArea_Normal_Uygur)));
            OptionPicker.Items.Add(CreateItemText(PropertyPaths.LookupKeyField(AttributeNames.SelectArea_Good_Uygur)));
            OptionPicker.Items.Add(CreateItemText(PropertyPaths.LookupKeyField(AttributeNames.SelectArea_LossLess_Uygur)));
            OptionPicker.Items.Add(CreateItemText(PropertyPaths.LookupKeyField(AttributeNames.SelectArea_LosslessColor_Uygur)));
            OptionPicker.Items.Add(CreateItemText(PropertyPaths.LookupKeyField(AttributeNames.SelectArea_BMP_Uygur)));
            // Selects the first of the six items so the picker never starts with no selection.
            OptionPicker.SelectedIndex = 0;
            LayoutHelper.AddToCell(this, OptionPicker, 0, 0);
            this.TxtInfo = new TextBlock();
            this.TxtInfo.Foreground = new SolidColorBrush(ItemKind.IconColor);
            this.TxtInfo.FontSize = 16;

            this.TxtInfo.Text = CurrentRect.ToString();
            LayoutHelper.AddToCell(this, this.TxtInfo, 0, 1);

        }
        public void SetRoundedRect(System.Windows.Rect rect)
        {
            // Math.Round sends halves to the nearest even number, so an X of 10.5 becomes 10 while
            // 11.5 becomes 12.
            double x = Math.Round(rect.X);
            double y = Math.Round(rect.Y);
            double w = Math.Round(rect.Width);
            double h = Math.Round(rect.Height);
            CurrentRect = new System.Windows.Rect(x, y, w, h);
            this.TxtInfo.Text = CurrentRect.ToString();

        }

        /// <summary>
        /// Wraps each option label in an 18-point text block, which becomes the combo box item
        /// itself.
        /// </summary>
        private TextBlock CreateItemText(string text)
        {
            TextBlock tb = new TextBlock()
            {
                FontSize = 18,
                Text = text,
            };
            return tb;
        }
    }
}
