using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App.Tree;

namespace FilterDialogs
{
    /// <summary>
    /// The filter dialog opened from the editor's menu. As a formula of the value strips it
    /// gives its switches (GetFlag) and numbers (GetValue) by direction.
    /// </summary>
    internal class ChildFilter : Window
    {
        private readonly Dictionary<ItemKind.ClipDirection, bool> flags = new Dictionary<ItemKind.ClipDirection, bool>();
        private readonly Dictionary<ItemKind.ClipDirection, double> values = new Dictionary<ItemKind.ClipDirection, double>();

        public ChildFilter()
        {
            Width = 320d;
            Height = 240d;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Background = new SolidColorBrush(ItemKind.PrimaryColor);
            Content = new StackPanel();
        }

        public bool GetFlag(ItemKind.ClipDirection direction)
        {
            bool flag;
            return flags.TryGetValue(direction, out flag) && flag;
        }

        public double GetValue(ItemKind.ClipDirection direction)
        {
            double value;
            return values.TryGetValue(direction, out value) ? value : 0d;
        }
    }
}
