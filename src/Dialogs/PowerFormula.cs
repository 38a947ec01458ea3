using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;
using Controls;
using TaskScheduling;

namespace Dialogs
{
    /// <summary>
    /// The import dialog: the user picks a project file, ticks the segments to take from it and
    /// confirms; ImportedItems then holds the ticked segments (null when the dialog was left
    /// without confirming). As a formula of the value strips it gives its numbers by direction
    /// (GetResult).
    /// </summary>
    internal class PowerFormula : ToolDialog
    {
        public List<ImageItem> ImportedItems;

        private readonly Dictionary<ItemKind.ClipDirection, double> results = new Dictionary<ItemKind.ClipDirection, double>();
        private readonly StackPanel segmentList;
        private readonly List<CheckBox> boxes = new List<CheckBox>();

        public PowerFormula()
        {
            segmentList = new StackPanel();
            ScrollViewer scroller = new ScrollViewer();
            scroller.Content = segmentList;
            BuildLayout(360d, 420d, scroller, OnPickFile, OnConfirm, OnCancel);
        }

        /// <summary>
        /// A direction with no entry reads as 0.
        /// </summary>
        public double GetResult(ItemKind.ClipDirection direction)
        {
            double value;
            return results.TryGetValue(direction, out value) ? value : 0d;
        }

        private void OnPickFile(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = Strings2.TextCatalog.GetText(5058);
            dialog.FilterIndex = 1;
            dialog.Multiselect = false;
            // Cancelling the file dialog keeps the segments already listed.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            PackageReader.PackageLoader loader = new PackageReader.PackageLoader(dialog.FileName, true);
            // The old list is cleared before the load is checked. A file that fails to load
            // therefore leaves an empty list, and confirming then gives an empty ImportedItems
            // rather than null.
            segmentList.Children.Clear();
            boxes.Clear();
            if (!loader.IsLoaded || loader.Records == null) return;
            foreach (ImageItem segment in loader.Records)
            {
                CheckBox box = new CheckBox();
                box.Content = segment.Key;
                // Each tick box carries its segment, so OnConfirm can read the choice back from
                // the boxes alone.
                box.Tag = segment;
                box.IsChecked = true;
                box.Foreground = new SolidColorBrush(ItemKind.ForegroundColor);
                box.Margin = new Thickness(6d, 3d, 6d, 3d);
                boxes.Add(box);
                segmentList.Children.Add(box);
            }
        }

        private void OnConfirm(object sender, MouseButtonEventArgs e)
        {
            // Each confirm makes a fresh list. With nothing ticked the list is empty, which
            // differs from the null left by cancelling.
            ImportedItems = new List<ImageItem>();
            foreach (CheckBox box in boxes)
            {
                if (box.IsChecked == true) ImportedItems.Add((ImageItem)box.Tag);
            }
            Close();
        }

        private void OnCancel(object sender, MouseButtonEventArgs e)
        {
            ImportedItems = null;
            Close();
        }
    }
}
