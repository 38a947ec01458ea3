using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App.Tree;
using TaskScheduling;

namespace HistoryDialogs
{
    /// <summary>
    /// Lists the segments of the open project (by key), with the number of items each holds.
    /// </summary>
    internal class HistoryDialog : Window
    {
        /// <summary>
        /// A null list shows an empty window. Each line shows the key and then the child count, so
        /// a key with 4 children reads as the key followed by "(4)".
        /// </summary>
        public HistoryDialog(List<ImageItem> segments)
        {
            Width = 360d;
            Height = 420d;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Background = new SolidColorBrush(ItemKind.PrimaryColor);
            StackPanel list = new StackPanel();
            if (segments != null)
            {
                foreach (ImageItem segment in segments)
                {
                    TextBlock line = new TextBlock();
                    line.Text = segment.Key + " (" + segment.Children.Count + ")";
                    line.Foreground = new SolidColorBrush(ItemKind.ForegroundColor);
                    line.Margin = new Thickness(6d, 3d, 6d, 3d);
                    list.Children.Add(line);
                }
            }
            // The window is a fixed 360 by 420, so the list goes in a scroller to keep long
            // projects reachable.
            ScrollViewer scroller = new ScrollViewer();
            scroller.Content = list;
            Content = scroller;
        }
    }
}
