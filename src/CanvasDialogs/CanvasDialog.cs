using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Controls;
using ThemeModels;

namespace CanvasDialogs
{
    /// <summary>
    /// The canvas size dialog: one row per output area (a queue entry: its two numbers and its
    /// rectangle as x, y, width, height). Confirming sets Accepted, ResultCanvas (the edited
    /// entries) and CanvasSize (the size that holds all their rectangles).
    /// </summary>
    internal class CanvasDialog : ToolDialog
    {
        public bool Accepted;
        public List<QueueEntry> ResultCanvas;
        public Size CanvasSize;

        private readonly StackPanel rowPanel;
        private readonly List<TextBox[]> rows = new List<TextBox[]>();

        public CanvasDialog()
        {
            rowPanel = new StackPanel();
            BuildLayout(420d, 300d, rowPanel, OnAddRow, OnConfirm, OnCancel);
        }

        /// <summary>
        /// Shows the entries, one row each.
        /// </summary>
        public void LoadCanvas(List<QueueEntry> entries)
        {
            rowPanel.Children.Clear();
            rows.Clear();
            foreach (QueueEntry entry in entries)
                AddRow(entry);
        }

        private void AddRow(QueueEntry entry)
        {
            StackPanel line = new StackPanel();
            line.Orientation = Orientation.Horizontal;
            TextBox[] fields = new TextBox[6];
            double[] values = { entry.unU3xKsT4, entry.VgDJpN1NL, entry.R28d98nsP.X, entry.R28d98nsP.Y, entry.R28d98nsP.Width, entry.R28d98nsP.Height };
            for (int index = 0; index < fields.Length; index++)
            {
                fields[index] = new TextBox();
                fields[index].Width = 60d;
                fields[index].Margin = new Thickness(2d);
                fields[index].Text = values[index].ToString(CultureInfo.InvariantCulture);
                line.Children.Add(fields[index]);
            }
            rows.Add(fields);
            rowPanel.Children.Add(line);
        }

        private void OnAddRow(object sender, MouseButtonEventArgs e)
        {
            QueueEntry entry = new QueueEntry();
            entry.unU3xKsT4 = 1;
            entry.VgDJpN1NL = 1;
            entry.R28d98nsP = new Rect(0d, 0d, SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
            AddRow(entry);
        }

        /// <summary>
        /// Reads the rows back; a row with a field that is not a number keeps the dialog open.
        /// </summary>
        private void OnConfirm(object sender, MouseButtonEventArgs e)
        {
            List<QueueEntry> result = new List<QueueEntry>();
            Rect total = Rect.Empty;
            foreach (TextBox[] fields in rows)
            {
                double[] values = new double[fields.Length];
                for (int index = 0; index < fields.Length; index++)
                {
                    if (!double.TryParse(fields[index].Text, NumberStyles.Float, CultureInfo.InvariantCulture, out values[index])) return;
                }
                QueueEntry entry = new QueueEntry();
                entry.unU3xKsT4 = (int)values[0];
                entry.VgDJpN1NL = (int)values[1];
                entry.R28d98nsP = new Rect(values[2], values[3], values[4], values[5]);
                total.Union(entry.R28d98nsP);
                result.Add(entry);
            }
            if (result.Count == 0) return;
            ResultCanvas = result;
            CanvasSize = new Size(total.Right, total.Bottom);
            Accepted = true;
            Close();
        }

        private void OnCancel(object sender, MouseButtonEventArgs e)
        {
            Accepted = false;
            Close();
        }
    }
}
