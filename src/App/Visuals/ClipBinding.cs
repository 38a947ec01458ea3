using System.Collections.Generic;
using System.Windows;
using App.Tree;
using Size = System.Windows.Size;

namespace App.Visuals
{
    /// <summary>
    /// One item on a notice display. Only the fields its constructor sets are filled. The rest keep
    /// their language defaults: references are null, numbers are 0, IsEnabled is false and Binding
    /// holds the enum's default value.
    /// </summary>
    partial class ClipBinding
    {
        #region Fields
        /// <summary>
        /// Set by every constructor. Property, Binding, Text and Content are each filled only by
        /// the constructors that take them.
        /// </summary>
        public ItemKind.ClipKind Host;
        public DependencyProperty Property;
        public List<DependencyProperty> Properties;
        public ItemKind.ClipDirection Binding;
        public ItemKind.ClipDirection SecondaryBinding;
        public string Name;
        public string Text;
        public double OffsetX;
        public double OffsetY;
        public double Opacity;
        public Size Size;
        public bool IsSelected;
        public double Softness;
        public System.Windows.Media.Color FillColor;
        public System.Windows.Media.Color StrokeColor;
        public string[] TextLines;
        public List<UIElement> Children;
        public UIElement Content;
        public int Row;
        public int RowSpan;
        public int ColumnSpan;
        public bool IsEnabled;
        public ScalableBlocks.ScalableItem Layout;
        #endregion

        #region Constructors
        /// <summary>
        /// Define items which use a DependencyProperty
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, DependencyProperty property, Size size)
        {
            // WPF grid spans must be at least 1. A span of 1 places the item in a single cell of
            // row 0.
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Property = property;
            Size = size;
        }
        /// <summary>
        /// Define items which use a bound direction
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, ItemKind.ClipDirection binding, Size size)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Binding = binding;
            Size = size;
        }
        /// <summary>
        /// Define items which use a custom UIElement
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, Size size, UIElement content)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Size = size;
            Content = content;
        }
        /// <summary>
        /// Define items which use a raw text
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, string text, Size size)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Text = text;
            Size = size;
        }
        /// <summary>
        /// Define items which use a raw text with a bound direction
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, ItemKind.ClipDirection binding, string text, Size size)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Binding = binding;
            Text = text;
            Size = size;
        }
        /// <summary>
        /// Define items which use a raw text with a DependencyProperty
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, DependencyProperty property, string text, Size size)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Property = property;
            Text = text;
            Size = size;
        }
        /// <summary>
        /// Define items which use a text with a DependencyProperty and offsets
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, DependencyProperty property, string text, double offsetX, double offsetY, Size size)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Property = property;
            Text = text;
            OffsetX = offsetX;
            OffsetY = offsetY;
            Size = size;
        }
        /// <summary>
        /// Define items which use a text with a bound direction and offsets
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, ItemKind.ClipDirection binding, string text, double offsetX, double offsetY, Size size)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Binding = binding;
            Text = text;
            OffsetX = offsetX;
            OffsetY = offsetY;
            Size = size;
        }
        /// <summary>
        /// Define items which use a text with a DependencyProperty, offsets and a selection state
        /// </summary>
        public ClipBinding(ItemKind.ClipKind kind, DependencyProperty property, string text, double offsetX, double offsetY, Size size, bool isSelected)
        {
            Row = 0;
            RowSpan = 1;
            ColumnSpan = 1;
            SetDefaults();
            Host = kind;
            Property = property;
            Text = text;
            OffsetX = offsetX;
            OffsetY = offsetY;
            Size = size;
            // This must come after SetDefaults, which resets IsSelected to false. Moving it
            // earlier would lose the caller's value.
            IsSelected = isSelected;
        }
        /// <summary>
        /// Sets some default values
        /// </summary>
        private void SetDefaults()
        {
            // Called by every constructor before the caller's arguments are stored, so the
            // arguments win over these defaults. Row and the spans are not touched here.
            Opacity = 1.0;
            Softness = 0.3;
            FillColor = ItemKind.PrimaryColor;
            StrokeColor = ItemKind.IconColor;
            // Every constructor except the one taking isSelected leaves items unselected.
            IsSelected = false;
        }
        #endregion

        /// <summary>
        /// Set the offsets, opacity and selection state
        /// </summary>
        public void SetBounds(double offsetX, double offsetY, double opacity, bool isSelected)
        {
            // Opacity and selection are replaced together with the offsets. To move an item while
            // keeping its opacity and selection, pass their current values back in. WPF treats
            // opacity on a 0 to 1 scale.
            OffsetX = offsetX;
            OffsetY = offsetY;
            Opacity = opacity;
            IsSelected = isSelected;
        }
        /// <summary>
        /// Change the stroke and fill colors
        /// </summary>
        public void SetColors(System.Windows.Media.Color strokeColor, System.Windows.Media.Color fillColor)
        {
            // The stroke colour comes first in the arguments, the reverse of the field order.
            // Swapping them at a call site inverts the outline and fill.
            StrokeColor = strokeColor;
            FillColor = fillColor;
        }
        /// <summary>
        /// Change the text
        /// </summary>
        public void SetText(string text)
        {
            Text = text;
        }
        /// <summary>
        /// Set the row, row span and column span.
        /// </summary>
        public void SetRowAndSpan(int row, int rowSpan, int columnSpan)
        {
            // Values are stored as given with no range check. Spans below 1 or a row outside the
            // grid reach the layout unchanged.
            Row = row;
            RowSpan = rowSpan;
            ColumnSpan = columnSpan;
        }
    }
}
