using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Board
{
    /// <summary>
    /// Makes the selection panel of the board's work canvas.
    /// </summary>
    internal static class SelectionPanel
    {
        /// <summary>
        /// A 248-wide framed panel naming the selected element; null for no element.
        /// </summary>
        public static UIElement CreatePanel(object item)
        {
            if (item == null)
                return null;
            TextBlock text = new TextBlock();
            text.Text = item.ToString();
            text.Margin = new Thickness(4);
            text.TextTrimming = TextTrimming.CharacterEllipsis;
            Border panel = new Border();
            panel.Width = 248;
            panel.BorderThickness = new Thickness(1);
            panel.BorderBrush = Brushes.Gray;
            panel.Child = text;
            panel.Tag = item;
            return panel;
        }
    }
}
