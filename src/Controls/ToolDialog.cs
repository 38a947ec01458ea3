using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;

namespace Controls
{
    /// <summary>
    /// A tool dialog in the app's colours: its body above a row of add, approve and cancel
    /// buttons at the bottom right.
    /// </summary>
    internal class ToolDialog : Window
    {
        /// <summary>
        /// Sets the window's size, colour and content. Calling it replaces any earlier Content.
        /// </summary>
        protected void BuildLayout(double width, double height, UIElement body, MouseButtonEventHandler onAdd, MouseButtonEventHandler onConfirm, MouseButtonEventHandler onCancel)
        {
            Width = width;
            Height = height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Background = new SolidColorBrush(ItemKind.PrimaryColor);
            DockPanel root = new DockPanel();
            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            DockPanel.SetDock(buttons, Dock.Bottom);
            buttons.Children.Add(NewButton(ArrowButton.ToolIcon.Add, onAdd));
            buttons.Children.Add(NewButton(ArrowButton.ToolIcon.Approve, onConfirm));
            buttons.Children.Add(NewButton(ArrowButton.ToolIcon.Cancel, onCancel));
            // The buttons go in first and the body last. DockPanel fills the remaining space with
            // its last child, so this order keeps the body above the button row and lets it take
            // the rest of the window.
            root.Children.Add(buttons);
            root.Children.Add(body);
            Content = root;
        }

        private static ArrowButton NewButton(ArrowButton.ToolIcon icon, MouseButtonEventHandler handler)
        {
            ArrowButton button = new ArrowButton(icon, new Size(28d, 28d), new SolidColorBrush(ItemKind.BackgroundColor));
            button.Margin = new Thickness(4d);
            button.MouseLeftButtonUp += handler;
            return button;
        }
    }
}
