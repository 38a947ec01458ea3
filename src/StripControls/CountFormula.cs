using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;
using Controls;
using ItemChanges;

namespace StripControls
{
    /// <summary>
    /// A stepper for a section number, put on the given panel: a minus button, the number and a
    /// plus button. A step changes the number (never below 0) and raises SectionChanged with it.
    /// </summary>
    internal class CountFormula
    {
        public delegate void SectionHandler(object sender, ItemChangeArgs e);

        public event SectionHandler SectionChanged;

        /// <summary>
        /// Count is a public field, so writing it directly neither refreshes the shown number nor
        /// raises SectionChanged.
        /// </summary>
        public int Count;

        private readonly TextBlock number;

        public CountFormula(StackPanel panel, Size size)
        {
            StackPanel row = new StackPanel();
            row.Orientation = Orientation.Horizontal;
            row.Width = size.Width;
            // The row is 20 high, which leaves room for the 18 by 18 buttons.
            row.Height = 20;
            ArrowButton minus = new ArrowButton(ArrowButton.ToolIcon.Minus, new Size(18, 18), new Size(10, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            minus.MouseLeftButtonUp += OnMinusClick;
            row.Children.Add(minus);
            number = new TextBlock();
            number.Width = 30;
            number.TextAlignment = TextAlignment.Center;
            number.Foreground = new SolidColorBrush(ItemKind.IconColor);
            row.Children.Add(number);
            ArrowButton plus = new ArrowButton(ArrowButton.ToolIcon.Plus, new Size(18, 18), new Size(10, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor), new SolidColorBrush(ItemKind.BorderColor));
            plus.MouseLeftButtonUp += OnPlusClick;
            row.Children.Add(plus);
            panel.Children.Add(row);
            // Shows the starting value, which is 0 unless Count was set before this point.
            ShowCount();
        }

        /// <summary>
        /// The section number, whatever the clip asks for.
        /// </summary>
        public double GetCount(ItemKind.ClipDirection binding)
        {
            return Count;
        }

        private void OnMinusClick(object sender, MouseButtonEventArgs e)
        {
            // Count never goes below 0. A minus click at 0 changes nothing and raises no event.
            if (Count == 0) return;
            Count--;
            Changed();
        }

        private void OnPlusClick(object sender, MouseButtonEventArgs e)
        {
            Count++;
            Changed();
        }

        private void Changed()
        {
            ShowCount();
            // The display is updated before listeners hear of the change, and they get the new
            // count.
            if (SectionChanged != null) SectionChanged(this, new ItemChangeArgs(Count));
        }

        private void ShowCount()
        {
            number.Text = Count.ToString();
        }
    }
}
