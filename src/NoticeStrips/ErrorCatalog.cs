using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;
using SettingsLookup;

namespace NoticeStrips
{
    /// <summary>
    /// The editor's notice strip under the menu (ItemKind.ProgressBar). ShowError shows the text
    /// of the kind of notice and makes the strip visible; a click on it hides it again.
    /// </summary>
    internal class ErrorCatalog : Border
    {
        public enum ErrorKind
        {
            on,
            VersionMismatch,
            ItemLocked,
        }

        private readonly TextBlock message;

        public ErrorCatalog()
        {
            Background = new SolidColorBrush(ItemKind.PrimaryColor);
            BorderBrush = new SolidColorBrush(ItemKind.AccentColor);
            BorderThickness = new Thickness(1d);
            Padding = new Thickness(6d, 2d, 6d, 2d);
            message = new TextBlock();
            message.Foreground = new SolidColorBrush(ItemKind.ForegroundColor);
            Child = message;
            MouseLeftButtonUp += OnClicked;
        }

        public void ShowError(ErrorKind kind)
        {
            message.Text = PropertyPaths.LookupKeyField(kind.ToString());
            Visibility = Visibility.Visible;
        }

        private void OnClicked(object sender, MouseButtonEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
