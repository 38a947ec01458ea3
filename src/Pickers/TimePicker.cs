using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;
using Controls;
using TimePickers;

namespace Pickers
{
    /// <summary>
    /// A picker panel in the given brush: a date field and a time field, with one button that
    /// picks the date at that time and one that picks the time as a span. It tells its listeners
    /// when it is shown or hidden, and what was picked.
    /// </summary>
    internal class TimePicker : Canvas
    {
        public delegate void VisibilityChangedHandler(object sender, EventArgs e);

        public delegate void TimeSelectedHandler(object sender, TimeSelectedArgs e);

        public event VisibilityChangedHandler VisibilityChanged;

        public event TimeSelectedHandler TimeSelected;

        private DatePicker datePicker;
        private TextBox timeBox;

        public TimePicker()
            : this(new SolidColorBrush(ItemKind.BackgroundColor))
        {
        }

        public TimePicker(Brush background)
        {
            Background = background;
            IsVisibleChanged += (sender, e) => VisibilityChanged?.Invoke(this, EventArgs.Empty);
            Width = 150;
            Height = 54;
            datePicker = new DatePicker();
            datePicker.Width = 120;
            datePicker.SelectedDate = DateTime.Today;
            Children.Add(datePicker);
            timeBox = new TextBox();
            timeBox.Width = 80;
            timeBox.Text = TimeSpan.Zero.ToString();
            SetTop(timeBox, 30);
            Children.Add(timeBox);
            ArrowButton dateButton = new ArrowButton(ArrowButton.ToolIcon.Approve, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor));
            dateButton.MouseLeftButtonUp += OnDateTimeClick;
            SetLeft(dateButton, 86);
            SetTop(dateButton, 30);
            Children.Add(dateButton);
            ArrowButton spanButton = new ArrowButton(ArrowButton.ToolIcon.Add, new Size(18, 18), new Size(12, 10), new SolidColorBrush(ItemKind.PrimaryColor), new SolidColorBrush(ItemKind.ForegroundColor));
            spanButton.MouseLeftButtonUp += OnTimeSpanClick;
            SetLeft(spanButton, 108);
            SetTop(spanButton, 30);
            Children.Add(spanButton);
        }

        private void OnDateTimeClick(object sender, MouseButtonEventArgs e)
        {
            Pick(ItemKind.ScheduleEventKind.DateTimeSelected);
        }

        private void OnTimeSpanClick(object sender, MouseButtonEventArgs e)
        {
            Pick(ItemKind.ScheduleEventKind.TimeSpanSelected);
        }

        /// <summary>
        /// Reports the date field and the time field; a time that does not parse is not reported.
        /// </summary>
        private void Pick(ItemKind.ScheduleEventKind kind)
        {
            TimeSpan time;
            if (!TimeSpan.TryParse(timeBox.Text, out time))
            {
                return;
            }
            DateTime date = datePicker.SelectedDate ?? DateTime.Today;
            if (TimeSelected != null)
            {
                TimeSelected(this, new TimeSelectedArgs(kind, date, time));
            }
        }
    }
}
