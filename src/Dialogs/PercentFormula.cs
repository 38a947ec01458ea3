using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App.Strings;
using SettingsLookup;

namespace Dialogs
{
    /// <summary>
    /// The editor's modal dialog, in two forms. With (Rect, string, start, duration) it asks for the area (left,
    /// top, width, height) and the start and duration in seconds of a new sequencer item, starting
    /// from the given values; Accepted tells whether it was confirmed. With (Rect, string, icon,
    /// buttons) it shows the message in a window of the rect's size and tells which button closed
    /// it through IsConfirmed and IsCancelled.
    /// </summary>
    internal class PercentFormula : Window
    {
        public enum DialogIcon
        {
            Warning,
            Information,
        }

        public enum DialogButtons
        {
            YesNoCancel,
            SaveDiscardCancel,
            OkDefault,
            OkAlternate,
        }

        public bool Accepted;
        public Rect Area;
        public double StartSeconds;
        public double DurationSeconds;
        /// <summary>
        /// Yes, Save or OK closed the message.
        /// </summary>
        public bool IsConfirmed;
        /// <summary>
        /// Cancel, or closing the window, ended the message.
        /// </summary>
        public bool IsCancelled;

        private TextBox[] fields;

        /// <summary>
        /// As a value source for a property strip, the dialog gives the number its property holds.
        /// </summary>
        public new double GetValue(DependencyProperty property)
        {
            return System.Convert.ToDouble(base.GetValue(property));
        }

        public PercentFormula(Rect area, string title, double start, double duration)
        {
            Area = area;
            Title = PropertyPaths.LookupKeyField(title);
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Grid grid = new Grid();
            grid.Margin = new Thickness(8);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) });
            string[] labels = { AttributeNames.Left, AttributeNames.Top, AttributeNames.Width, AttributeNames.Height, AttributeNames.Start, AttributeNames.Duration };
            double[] values = { area.X, area.Y, area.Width, area.Height, start, duration };
            fields = new TextBox[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                TextBlock label = new TextBlock();
                label.Text = PropertyPaths.LookupKeyField(labels[i]);
                label.Margin = new Thickness(0, 2, 8, 2);
                Grid.SetRow(label, i);
                grid.Children.Add(label);
                fields[i] = new TextBox();
                fields[i].Text = values[i].ToString(CultureInfo.InvariantCulture);
                fields[i].Margin = new Thickness(0, 2, 0, 2);
                Grid.SetRow(fields[i], i);
                Grid.SetColumn(fields[i], 1);
                grid.Children.Add(fields[i]);
            }
            grid.RowDefinitions.Add(new RowDefinition());
            StackPanel buttons = CreateButtonRow(OnAcceptClick, null, OnCancelClick);
            Grid.SetRow(buttons, labels.Length);
            Grid.SetColumnSpan(buttons, 2);
            grid.Children.Add(buttons);
            Content = grid;
        }

        public PercentFormula(Rect area, string message, DialogIcon icon, DialogButtons buttons)
        {
            Area = area;
            Width = area.Width;
            Height = area.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Closing the window any other way counts as cancel; each button sets the flags it
            // stands for before closing.
            IsCancelled = true;
            DockPanel panel = new DockPanel();
            panel.Margin = new Thickness(8);
            StackPanel row;
            if (buttons == DialogButtons.YesNoCancel || buttons == DialogButtons.SaveDiscardCancel)
                row = CreateButtonRow(OnConfirmClick, OnDeclineClick, OnCancelClick);
            else
                row = CreateButtonRow(OnConfirmClick, null, null);
            DockPanel.SetDock(row, Dock.Bottom);
            panel.Children.Add(row);
            TextBlock sign = new TextBlock();
            sign.FontSize = 24;
            sign.Margin = new Thickness(0, 0, 12, 0);
            sign.Text = icon == DialogIcon.Warning ? "\u26A0" : "\u2139";
            sign.Foreground = icon == DialogIcon.Warning ? Brushes.DarkOrange : Brushes.SteelBlue;
            DockPanel.SetDock(sign, Dock.Left);
            panel.Children.Add(sign);
            TextBlock text = new TextBlock();
            text.Text = PropertyPaths.LookupKeyField(message);
            text.TextWrapping = TextWrapping.Wrap;
            panel.Children.Add(text);
            Content = panel;
        }

        /// <summary>
        /// A right-aligned row with a confirm button (the default), an optional decline button and
        /// an optional cancel button (Esc).
        /// </summary>
        private StackPanel CreateButtonRow(RoutedEventHandler confirm, RoutedEventHandler decline, RoutedEventHandler cancel)
        {
            StackPanel row = new StackPanel();
            row.Orientation = Orientation.Horizontal;
            row.HorizontalAlignment = HorizontalAlignment.Right;
            row.Margin = new Thickness(0, 8, 0, 0);
            Button button = new Button { Content = "\u2714", Width = 60, Margin = new Thickness(4, 0, 0, 0), IsDefault = true };
            button.Click += confirm;
            row.Children.Add(button);
            if (decline != null)
            {
                button = new Button { Content = "\u2716", Width = 60, Margin = new Thickness(4, 0, 0, 0) };
                button.Click += decline;
                row.Children.Add(button);
            }
            if (cancel != null)
            {
                button = new Button { Content = "\u21A9", Width = 60, Margin = new Thickness(4, 0, 0, 0), IsCancel = true };
                button.Click += cancel;
                row.Children.Add(button);
            }
            return row;
        }

        /// <summary>
        /// Takes the six fields; a field that is not a number keeps the dialog open.
        /// </summary>
        private void OnAcceptClick(object sender, RoutedEventArgs e)
        {
            double[] values = new double[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                if (!double.TryParse(fields[i].Text, NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    fields[i].Focus();
                    fields[i].SelectAll();
                    return;
                }
            }
            Area = new Rect(values[0], values[1], Math.Max(0, values[2]), Math.Max(0, values[3]));
            StartSeconds = values[4];
            DurationSeconds = values[5];
            Accepted = true;
            Close();
        }

        private void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            IsConfirmed = true;
            IsCancelled = false;
            Close();
        }

        private void OnDeclineClick(object sender, RoutedEventArgs e)
        {
            IsConfirmed = false;
            IsCancelled = false;
            Close();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            Accepted = false;
            IsCancelled = true;
            Close();
        }
    }
}
