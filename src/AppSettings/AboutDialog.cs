using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AppSettings
{
    /// <summary>
    /// The program's about window. Its texts are the settings file's about section, kept in the
    /// statics below, under the program's own title and description.
    /// </summary>
    internal class AboutDialog : Window
    {
        /// <summary>
        /// These statics are read only when a dialog is constructed, so they must be filled before
        /// the dialog is created.
        /// </summary>
        public static string arv;
        public static string Zb5LWl4PG;
        public static List<string> SZHHwOIZ2 = new List<string>();
        public static List<string> sNCZXtCuy = new List<string>();
        public static List<string> uidh2x3Sf = new List<string>();

        public AboutDialog()
        {
            Title = Strings2.TextCatalog.GetText(6448);
            Width = 400;
            // The width stays fixed at 400 so long texts wrap, and only the height follows the
            // content.
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(16);
            AddLine(panel, App.Strings.AttributeNames.AppName, 16, FontWeights.Bold);
            AddLine(panel, arv, 12, FontWeights.Normal);
            AddLine(panel, Zb5LWl4PG, 12, FontWeights.Normal);
            // The three lists follow the two single texts in this order, each keeping its own item
            // order.
            foreach (string line in SZHHwOIZ2)
                AddLine(panel, line, 12, FontWeights.Normal);
            foreach (string line in sNCZXtCuy)
                AddLine(panel, line, 12, FontWeights.Normal);
            foreach (string line in uidh2x3Sf)
                AddLine(panel, line, 12, FontWeights.Normal);

            Content = panel;
        }

        private static void AddLine(StackPanel panel, string text, double size, FontWeight weight)
        {
            // Null or empty texts add no row, so unset statics leave no gap.
            if (string.IsNullOrEmpty(text)) return;
            TextBlock block = new TextBlock();
            block.Text = text;
            block.FontSize = size;
            block.FontWeight = weight;
            block.TextWrapping = TextWrapping.Wrap;
            panel.Children.Add(block);
        }
    }
}
