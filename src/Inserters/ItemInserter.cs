using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BoardLayout;
using Formulas;
using Charts;
using Rendering.Models;

namespace Inserters
{
    /// <summary>
    /// The timeline of the lower canvas: it shows one column (a ColumnItem) at a time, with the
    /// clip rows of the column's items on the column's own track (Binding).
    /// </summary>
    internal class ItemInserter : ChartControl
    {
        public ItemInserter(Canvas canvas, Size size, Color background, Color rowColor, Color hoverColor)
            : base(canvas, size, background, rowColor, hoverColor)
        {
        }

        /// <summary>
        /// Shows the column: its track, with the clips already on it known by their items.
        /// </summary>
        public void Load(ColumnItem column)
        {
            Clear();
            Tag = column;
            if (column.Binding == null) return;
            if (column.Binding.Parent == null) rows.Children.Add(column.Binding);
            foreach (UIElement child in column.Binding.ClipPanel.Children)
            {
                if (child.GetType() != typeof(ClipControl)) continue;
                ClipControl clip = (ClipControl)child;
                if (clip.Tag == null) continue;
                clips[clip.Tag] = clip;
                if (!entries.ContainsKey(clip.Tag)) entries[clip.Tag] = new ColumnFormula(clip.Tag);
            }
        }

        /// <summary>
        /// Puts a clip for each item on the column's track.
        /// </summary>
        public void AddItems(ColumnItem column, List<object> items)
        {
            double width = rows.Width / 2d;
            foreach (object item in items)
            {
                ClipControl clip = CreateClip(item, width);
                column.Binding.AddClip(clip, new Size(width, 20d));
            }
        }
    }
}
