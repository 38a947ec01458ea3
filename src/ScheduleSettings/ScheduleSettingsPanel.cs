/*
 * A WPF canvas panel that edits the scheduling settings of one selected item: its run mode, a
 * remaining time split into days, hours, minutes and seconds, two counters, and a list of
 * scheduled dates or time spans. LoadState copies the item's values into the private fields and
 * from there into the controls. Control events first write the edited value into the matching
 * field, then ApplyChangeData copies the fields back onto the item and raises StateChanged. Every
 * editing handler except the time-list ones does nothing until LoadState has set _data, so
 * LoadState must be called before edits reach any item.
 */
namespace ScheduleSettings
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    /// <summary>
    /// Builds its whole control tree in code, and keeps the values being edited in fields that
    /// mirror the item most recently passed to LoadState.
    /// </summary>
    internal class ScheduleSettingsPanel : Canvas
    {
        /// <summary>
        /// The args carry an ElementSnapshot of the item's Timeline.DurationProperty value together
        /// with the edited item itself.
        /// </summary>
        public delegate void StateChangedHandler(object sender, ItemChanges.ItemChangeArgs actionItem);

        /// <summary>
        /// Only the height of the given size is used; the width stays at the canvas default.
        /// </summary>
        public ScheduleSettingsPanel(Size size)
        {
            // With _data null, the Checked events raised while controls are set up cannot reach
            // ApplyChangeData.
            _data = null;
            InitializeComponent();
            Height = size.Height;
            // Starts the time list empty; LoadState replaces it with the list returned by the
            // loaded item.
            _messages = new List<ScheduleBookmarks.Bookmark>();
        }

        /// <summary>
        /// Invoked once by ApplyChangeData for each change that is written back to the item.
        /// </summary>
        public StateChangedHandler StateChanged;
        private Canvas _dateCanvas;
        private Canvas _editTimesCanvas;
        /// <summary>
        /// Strip showing the current time value; its triangle opens the list of times for deletion.
        /// </summary>
        private Canvas _removeTimeCanvas;
        private Border _border;
        private StackPanel _stackPanel;
        private TextBlock _remainText;
        /// <summary>
        /// Remaining time rebuilt from the four day, hour, minute and second boxes in
        /// TextBoxTimeKeyUp.
        /// </summary>
        private TimeSpan _remainSpan;
        private TextBox _daysBox;
        private TextBox _hoursBox;
        private TextBox _munitesBox;
        private TextBox _secondsBox;
        private TextBox _textBox;
        /// <summary>
        /// Holds _waitTime, which is written to WaitTime or RepeatCount depending on the item type.
        /// </summary>
        private TextBox _waitTimeBox;
        private int _waitTime;
        /// <summary>
        /// Written only to PhotoSlide.MaxTicks or EffectHostBase.LoopCount; _textBox is enabled
        /// only for those two types.
        /// </summary>
        private int _showTime;
        private CheckBox _runModeCheck;
        private CheckBox _loopCheck;
        private RadioButton _durationRatio;
        private RadioButton _huaRatio;
        private RadioButton _YiRatio;
        private RadioButton _changeRatio;
        private RadioButton _spaceRatio;
        private Pickers.TimePicker _DateTimePickerEx;
        /// <summary>
        /// The item being edited; null until LoadState runs, and the handlers test it before
        /// changing anything.
        /// </summary>
        private object _data;
        /// <summary>
        /// Copied from _loopCheck by UpdateChange and written to each item type's loop or active
        /// flag.
        /// </summary>
        private Boolean _isLoop;
        /// <summary>
        /// ItemKind3.None means run mode is off; any other value selects one of the five radio
        /// buttons.
        /// </summary>
        private App.Tree.ItemKind.ItemKind3 _changeRunMode;
        /// <summary>
        /// Each row in _stackPanel carries one of these bookmarks in its Tag, so deleting a row can
        /// remove the matching entry.
        /// </summary>
        List<ScheduleBookmarks.Bookmark> _messages;

        /// <summary>
        /// The three builders run first, so _editTimesCanvas (added last by InitRunMode) sits above
        /// _loopCheck at the same point when it is shown, because later Canvas children draw on
        /// top.
        /// </summary>
        void InitializeComponent()
        {
            InitContent();
            InitTime();
            InitRunMode();

            TextBlock wordText = new TextBlock();
            wordText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                  App.Strings.AttributeNames.ShowTimeLabel);
            AnimationTimelines.LayoutHelper.AddChild(this, wordText, new Point(30, 150));
            wordText.Foreground = new SolidColorBrush(App.Tree.ItemKind.IconColor);

            _textBox = new TextBox();
            _textBox.Foreground = new SolidColorBrush(App.Tree.ItemKind.IconColor);
            _textBox.Background = Brushes.Transparent;
            _textBox.Text = Strings2.TextCatalog.GetText(3248);
            AnimationTimelines.LayoutHelper.AddChild(this, _textBox, new Point(175, 145));
            _textBox.KeyUp += TextBoxKeyUp;
        }

        /// <summary>
        /// Lays out the run-mode section in _dateCanvas: the enable check box, the wait-time box, a
        /// framed area holding the day/hour/minute/second boxes, and five radio buttons that share
        /// one group.
        /// </summary>
        void InitContent()
        {
            _dateCanvas = new Canvas();
            AnimationTimelines.LayoutHelper.AddChild(this, _dateCanvas, new Point(30, 40));

            TextBlock contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                   App.Strings.AttributeNames.RunModeLabel);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, contentText, new Point(2, 3));

            // Both handlers call UpdateChange, so ticking or unticking recomputes the run mode and
            // writes it back.
            _runModeCheck = new CheckBox();
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, _runModeCheck, new Point(55, 4));
            _runModeCheck.Checked += RunModeCheckChecked;
            _runModeCheck.Unchecked += RunModeCheckUnChecked;

            _waitTimeBox = new TextBox();
            _waitTimeBox.Foreground = Brushes.LightGray;
            _waitTimeBox.Background = Brushes.Transparent;
            _waitTimeBox.Text = Strings2.TextCatalog.GetText(3254);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, _waitTimeBox, new Point(100, 0));
            _waitTimeBox.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.WaitTime);
            _waitTimeBox.KeyUp += TextBoxNumberKeyUp;

            // This is the frame drawn around the duration boxes and radio buttons below it.
            Rectangle bg = new Rectangle();
            bg.Width = 140;
            bg.Height = 75;
            bg.Stroke = Brushes.Goldenrod;
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, bg, new Point(0, 24));

            // Each value box is followed by its unit label, so the row reads days, hours, minutes,
            // seconds from left to right.
            StackPanel stackLine3 = new StackPanel();
            stackLine3.Orientation = Orientation.Horizontal;

            _daysBox = new TextBox();
            _daysBox.Foreground = Brushes.LightGray;
            _daysBox.Background = Brushes.Transparent;
            _daysBox.Text = Strings2.TextCatalog.GetText(3260);
            // All four duration boxes share TextBoxTimeKeyUp, which tells the boxes apart by
            // reference.
            _daysBox.KeyUp += TextBoxTimeKeyUp;
            stackLine3.Children.Add(_daysBox);
            _daysBox.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Days);
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = Strings2.TextCatalog.GetText(3266);
            stackLine3.Children.Add(contentText);

            _hoursBox = new TextBox();
            _hoursBox.Foreground = Brushes.LightGray;
            _hoursBox.Background = Brushes.Transparent;
            _hoursBox.Text = Strings2.TextCatalog.GetText(3272);
            _hoursBox.KeyUp += TextBoxTimeKeyUp;
            stackLine3.Children.Add(_hoursBox);
            _hoursBox.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Hours);
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = Strings2.TextCatalog.GetText(3278);
            stackLine3.Children.Add(contentText);

            _munitesBox = new TextBox();
            _munitesBox.Background = Brushes.Transparent;
            _munitesBox.Foreground = Brushes.LightGray;
            _munitesBox.Text = Strings2.TextCatalog.GetText(3284);
            _munitesBox.KeyUp += TextBoxTimeKeyUp;
            stackLine3.Children.Add(_munitesBox);
            _munitesBox.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Minutes);
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = Strings2.TextCatalog.GetText(3290);
            stackLine3.Children.Add(contentText);

            _secondsBox = new TextBox();
            _secondsBox.Background = Brushes.Transparent;
            _secondsBox.Foreground = Brushes.LightGray;
            _secondsBox.Text = Strings2.TextCatalog.GetText(3296);
            _secondsBox.KeyUp += TextBoxTimeKeyUp;
            stackLine3.Children.Add(_secondsBox);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, stackLine3, new Point(25, 31));
            _secondsBox.ToolTip = ToolTips.ToolTipStrings.GetMessage(ToolTips.ToolTipStrings.ToolTipKey.Seconds);

            // This first radio button has no text label; it is ticked by default, and UpdateChange
            // maps it to ItemKind3.Interval.
            RadioButton spaceButton = new RadioButton();
            // IsChecked is set before the Checked handler is attached, so this default raises no
            // event.
            spaceButton.IsChecked = true;
            // A shared GroupName makes the five buttons exclusive: checking one unchecks the
            // others, and only the newly checked one raises Checked.
            spaceButton.GroupName = App.Strings.AttributeNames.RunModeGroup;
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, spaceButton, new Point(4, 33));
            spaceButton.Checked += ChangeRatioChecked;
            _spaceRatio = spaceButton;

            RadioButton durationButton = new RadioButton();
            durationButton.GroupName = App.Strings.AttributeNames.RunModeGroup;
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, durationButton, new Point(4, 57));
            durationButton.Checked += ChangeRatioChecked;
            _durationRatio = durationButton;
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                  App.Strings.AttributeNames.DurationLabel);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, contentText, new Point(20, 57));

            // The spaceButton variable is reused for each further button; the field assignment
            // after it keeps each reference.
            spaceButton = new RadioButton();
            spaceButton.GroupName = App.Strings.AttributeNames.RunModeGroup;
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, spaceButton, new Point(64, 57));
            spaceButton.Checked += ChangeRatioChecked;
            _huaRatio = spaceButton;
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                   App.Strings.AttributeNames.SlideLabel);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, contentText, new Point(80, 57));

            spaceButton = new RadioButton();
            spaceButton.GroupName = App.Strings.AttributeNames.RunModeGroup;
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, spaceButton, new Point(4, 80));
            spaceButton.Checked += ChangeRatioChecked;
            _YiRatio = spaceButton;
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                   App.Strings.AttributeNames.MoveLabel);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, contentText, new Point(20, 80));

            spaceButton = new RadioButton();
            spaceButton.GroupName = App.Strings.AttributeNames.RunModeGroup;
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, spaceButton, new Point(64, 80));
            spaceButton.Checked += ChangeRatioChecked;
            _changeRatio = spaceButton;
            contentText = new TextBlock();
            contentText.Foreground = Brushes.LightGray;
            contentText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                 App.Strings.AttributeNames.ChangeLabel);
            AnimationTimelines.LayoutHelper.AddChild(_dateCanvas, contentText, new Point(80, 80));
        }

        /// <summary>
        /// Builds the top row: the loop check box, the add button, the strip showing the current
        /// time value with its triangle, and the hidden time picker.
        /// </summary>
        void InitTime()
        {
            _loopCheck = new CheckBox();
            AnimationTimelines.LayoutHelper.AddChild(this, _loopCheck, new Point(32, 0));
            // The loop box shares the run-mode handlers, so toggling it also goes through
            // UpdateChange and rewrites the whole state.
            _loopCheck.Checked += RunModeCheckChecked;
            _loopCheck.Unchecked += RunModeCheckUnChecked;

            TextBlock loopText = new TextBlock();
            loopText.Foreground = Brushes.LightGray;
            loopText.Text = SettingsLookup.PropertyPaths.LookupKeyField(
                   App.Strings.AttributeNames.LoopLabel);
            AnimationTimelines.LayoutHelper.AddChild(this, loopText, new Point(48, 0));

            Controls.ArrowButton addTimeButton = new Controls.ArrowButton(
            Controls.ArrowButton.ToolIcon.Add, new Size(20, 20), new Size(16, 16),
                new SolidColorBrush(App.Tree.ItemKind.BackgroundColor),
                   new SolidColorBrush(App.Tree.ItemKind.ForegroundColor));
            // Clicking the add button only shows the picker; a time is added when the picker
            // raises TimeSelected.
            addTimeButton.MouseLeftButtonUp += AddNewTime;
            AnimationTimelines.LayoutHelper.AddChild(this, addTimeButton, new Point(120, 0));

            _removeTimeCanvas = new Canvas();
            _removeTimeCanvas.Width = 140;
            _removeTimeCanvas.Height = 16;
            _removeTimeCanvas.Background = new SolidColorBrush(App.Tree.ItemKind.PressedColor);
            AnimationTimelines.LayoutHelper.AddChild(this, _removeTimeCanvas, new Point(30, 20));

            // A small downward triangle at the right end of the strip; clicking it opens the edit
            // list through RemoveTime.
            Polygon right = new Polygon();
            PointCollection points = new PointCollection();
            points.Add(new Point(0, 0));
            points.Add(new Point(10, 0));
            points.Add(new Point(5, 8));
            right.Points = points;
            right.Fill = new SolidColorBrush(App.Tree.ItemKind.BackgroundColor);
            right.MouseLeftButtonUp += RemoveTime;
            AnimationTimelines.LayoutHelper.AddChild(_removeTimeCanvas, right, new Point(128, 4));

            _remainText = new TextBlock();
            _remainText.Foreground = new SolidColorBrush(App.Tree.ItemKind.IconColor);
            AnimationTimelines.LayoutHelper.AddChild(_removeTimeCanvas, _remainText, new Point(2, 2));

            _DateTimePickerEx = new Pickers.TimePicker();
            // A Z index of 1 draws the picker above the other children of this canvas.
            Panel.SetZIndex(_DateTimePickerEx, 1);
            AnimationTimelines.LayoutHelper.AddChild(this, _DateTimePickerEx, new Point(30, 33));
            _DateTimePickerEx.Visibility = Visibility.Collapsed;
            _DateTimePickerEx.TimeSelected += DateChanged;
        }

        /// <summary>
        /// Builds the hidden edit popup: a rounded header holding the close and delete buttons, and
        /// a bordered StackPanel that holds one TextBlock for each scheduled time.
        /// </summary>
        void InitRunMode()
        {
            _editTimesCanvas = new Canvas();
            Rectangle lsb = new Rectangle();
            lsb.Width = 45;
            lsb.Height = 18;
            lsb.RadiusX = 3;
            lsb.RadiusY = 3;
            lsb.Fill = Brushes.LightGray;
            AnimationTimelines.LayoutHelper.AddChild(_editTimesCanvas, lsb, new System.Windows.Point(0, 0));

            Controls.ArrowButton greenBtn = new Controls.ArrowButton(
            Controls.ArrowButton.ToolIcon.Close, new Size(14, 14), new Size(10, 10), Brushes.OrangeRed, Brushes.AliceBlue);
            // ItemSelected tells the two buttons apart by Name, so these names must stay distinct.
            greenBtn.Name = App.Strings.AttributeNames.CloseButtonName;
            greenBtn.MouseLeftButtonUp += ItemSelected;
            AnimationTimelines.LayoutHelper.AddChild(_editTimesCanvas, greenBtn, new System.Windows.Point(5, 2));

            // Remove time button
            Controls.ArrowButton redBtn = new Controls.ArrowButton(
            Controls.ArrowButton.ToolIcon.Delete, new Size(14, 14), new Size(10, 10), new SolidColorBrush(App.Tree.ItemKind.PrimaryColor), new SolidColorBrush(App.Tree.ItemKind.ForegroundColor), new SolidColorBrush(App.Tree.ItemKind.BorderColor));
            redBtn.Name = App.Strings.AttributeNames.DeleteButtonName;
            redBtn.MouseLeftButtonUp += ItemSelected;
            AnimationTimelines.LayoutHelper.AddChild(_editTimesCanvas, redBtn, new System.Windows.Point(20, 2));

            _border = new Border();
            _border.Background = Brushes.LightGray;
            _border.BorderThickness = new Thickness(1, 1, 1, 1);
            _border.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Goldenrod);
            _stackPanel = new StackPanel();
            _border.Child = _stackPanel;
            AnimationTimelines.LayoutHelper.AddChild(_editTimesCanvas, _border, new System.Windows.Point(0, 18));
            // Placed at the same point as the loop check box, so the popup covers the top row
            // while it is visible.
            AnimationTimelines.LayoutHelper.AddChild(this, _editTimesCanvas, new System.Windows.Point(32, 0));
            _editTimesCanvas.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reads settings from the item by exact runtime type; subclasses and other types match no
        /// branch, and the fields then keep the values from the previously loaded item.
        /// </summary>
        public void LoadState(object item)
        {
            // _data is set first, so any check box or radio button whose IsChecked changes further
            // down raises its handler, which pushes the panel state back to this item and raises
            // StateChanged.
            _data = item;
            // Disabled here and enabled only for the two types that carry a show-time value.
            _textBox.IsEnabled = false;

            if (item.GetType() == typeof(MediaViewer.BoxItem))
            {
                MediaViewer.BoxItem scrollMessage = (MediaViewer.BoxItem)item;
                _changeRunMode = scrollMessage.RunMode;
                _remainSpan = scrollMessage.RemainTime;
                _messages = scrollMessage.Bookmarks;
                _waitTime = scrollMessage.WaitTime;
            }

            // Here the run mode, remaining time, bookmarks and counters come from fields with
            // different names, but they fill the same panel fields.
            if (item.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                PhotoSlideshow.PhotoSlide swfMsg = (PhotoSlideshow.PhotoSlide)item;
                _changeRunMode = swfMsg.pageSource;
                _remainSpan = swfMsg.elapsedTime;
                _messages = swfMsg.pageBookmarks;
                _waitTime = swfMsg.RepeatCount;
                _showTime = swfMsg.MaxTicks;
                _textBox.IsEnabled = true;
            }

            if (item.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                AnimatedLayout.EffectHostBase girGifMsg = (AnimatedLayout.EffectHostBase)item;
                _changeRunMode = girGifMsg.RunMode;
                _remainSpan = girGifMsg.RemainTime;
                _messages = girGifMsg.Bookmarks;
                _waitTime = girGifMsg.RepeatCount;
                _showTime = girGifMsg.LoopCount;
                _textBox.IsEnabled = true;
            }

            if (item.GetType() == typeof(FrameItems.FrameItem))
            {
                FrameItems.FrameItem textMsg = (FrameItems.FrameItem)item;
                _changeRunMode = textMsg.RunMode;
                _remainSpan = textMsg.RemainTime;
                _messages = textMsg.Bookmarks;
                _waitTime = textMsg.WaitTime;
            }

            if (item.GetType() == typeof(LabelItems.LabelItem))
            {
                LabelItems.LabelItem imageMsg = (LabelItems.LabelItem)item;
                _changeRunMode = imageMsg.RunMode;
                _remainSpan = imageMsg.RemainTime;
                _messages = imageMsg.Bookmarks;
                _waitTime = imageMsg.WaitTime;
            }

            if (item.GetType() == typeof(LayoutItems.LayoutItem))
            {
                LayoutItems.LayoutItem videoMsg = (LayoutItems.LayoutItem)item;
                _changeRunMode = videoMsg.RunMode;
                _remainSpan = videoMsg.RemainTime;
                _messages = videoMsg.Bookmarks;
                _waitTime = videoMsg.WaitTime;
            }

            if (item.GetType() == typeof(AudioItems.AudioItem))
            {
                AudioItems.AudioItem flashMsg = (AudioItems.AudioItem)item;
                _changeRunMode = flashMsg.RunMode;
                _remainSpan = flashMsg.RemainTime;
                _messages = flashMsg.Bookmarks;
                _waitTime = flashMsg.WaitTime;
            }

            // Clearing first keeps rows from the previously loaded item out of the list.
            _stackPanel.Children.Clear();
            _waitTimeBox.Text = _waitTime.ToString();
            _textBox.Text = _showTime.ToString();
            // TimeSpan.Days, Hours, Minutes and Seconds are components, not totals: a span of
            // 1.02:03:04 shows 1, 2, 3 and 4.
            _daysBox.Text = _remainSpan.Days.ToString();
            _hoursBox.Text = _remainSpan.Hours.ToString();
            _munitesBox.Text = _remainSpan.Minutes.ToString();
            _secondsBox.Text = _remainSpan.Seconds.ToString();

            // None unticks the run-mode box; every other value ticks it and selects a radio
            // button, and an unlisted mode falls back to the unlabeled first button.
            if (_changeRunMode == App.Tree.ItemKind.ItemKind3.None)
            {
                _runModeCheck.IsChecked = false;
                _spaceRatio.IsChecked = true;
            }
            else
            {
                _runModeCheck.IsChecked = true;
                if (_changeRunMode == App.Tree.ItemKind.ItemKind3.Change)
                {
                    _changeRatio.IsChecked = true;
                }
                else if (_changeRunMode == App.Tree.ItemKind.ItemKind3.Move)
                {
                    _YiRatio.IsChecked = true;
                }
                else if (_changeRunMode == App.Tree.ItemKind.ItemKind3.Slide)
                {
                    _huaRatio.IsChecked = true;
                }
                else if (_changeRunMode == App.Tree.ItemKind.ItemKind3.Duration)
                {
                    _durationRatio.IsChecked = true;
                }
                else
                {
                    _spaceRatio.IsChecked = true;
                }
            }

            // A null or empty bookmark list leaves the time list empty and the loop box unticked.
            if (_messages != null && _messages.Count > 0)
            {
                // Each row displays either its date or its span, and its Tag points back to the
                // bookmark so a deletion can remove it from _messages.
                foreach (ScheduleBookmarks.Bookmark time in _messages)
                {
                    TextBlock addTimeText = new TextBlock();
                    if (time.IsDateTime)
                    {
                        addTimeText.Text = time.DateTimeValue.ToString();
                    }
                    else
                    {
                        addTimeText.Text = time.TimeSpanValue.ToString();
                    }
                    addTimeText.MouseLeftButtonUp += TimeTextSelected;
                    addTimeText.Tag = time;
                    _stackPanel.Children.Add(addTimeText);
                }
                // A non-empty time list ticks the loop box, so loop state is derived from the list
                // rather than read from the item.
                _loopCheck.IsChecked = true;

                // The strip shows the first bookmark; with an empty list the strip keeps its
                // earlier text.
                ScheduleBookmarks.Bookmark msgItem = _messages[0];
                if (msgItem.IsDateTime)
                {
                    _remainText.Text = msgItem.DateTimeValue.ToString();
                }
                else
                {
                    _remainText.Text = msgItem.TimeSpanValue.ToString();
                }
            }
            else
            {
                _loopCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Both check boxes raise this handler, and it does nothing before LoadState.
        /// </summary>
        void RunModeCheckUnChecked(object sender, RoutedEventArgs e)
        {
            if (_data == null)
                return;

            UpdateChange();
        }

        void RunModeCheckChecked(object sender, RoutedEventArgs e)
        {
            if (_data == null)
                return;

            UpdateChange();
        }

        /// <summary>
        /// Raised only by the radio button that becomes checked, so one selection change produces
        /// one UpdateChange.
        /// </summary>
        void ChangeRatioChecked(object sender, RoutedEventArgs e)
        {
            if (_data == null)
                return;

            UpdateChange();
        }

        /// <summary>
        /// Turns the check box and radio button states into _isLoop and _changeRunMode, then writes
        /// everything back through ApplyChangeData.
        /// </summary>
        void UpdateChange()
        {
            if (_loopCheck.IsChecked == true)
            {
                _isLoop = true;
            }
            else
            {
                _isLoop = false;
            }

            // An unticked run-mode box gives None whichever radio button is selected; when ticked,
            // the first match in the order Change, Move, Slide, Duration wins, and the unlabeled
            // button gives Interval.
            if (_runModeCheck.IsChecked == true)
            {
                if (_changeRatio.IsChecked == true)
                {
                    _changeRunMode = App.Tree.ItemKind.ItemKind3.Change;
                }
                else if (_YiRatio.IsChecked == true)
                {
                    _changeRunMode = App.Tree.ItemKind.ItemKind3.Move;
                }
                else if (_huaRatio.IsChecked == true)
                {
                    _changeRunMode = App.Tree.ItemKind.ItemKind3.Slide;
                }
                else if (_durationRatio.IsChecked == true)
                {
                    _changeRunMode = App.Tree.ItemKind.ItemKind3.Duration;
                }
                else
                {
                    _changeRunMode = App.Tree.ItemKind.ItemKind3.Interval;
                }
            }
            else
            {
                _changeRunMode = App.Tree.ItemKind.ItemKind3.None;
            }

            ApplyChangeData();
        }

        /// <summary>
        /// Does nothing before LoadState; otherwise the picker opens and stays visible.
        /// </summary>
        void AddNewTime(object sender, MouseButtonEventArgs e)
        {
            if (_data == null)
                return;

            _DateTimePickerEx.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The popup opens only when the list has at least one row, so there is always something to
        /// select and delete.
        /// </summary>
        void RemoveTime(object sender, MouseButtonEventArgs e)
        {
            if (_stackPanel.Children.Count < 1)
                return;

            _editTimesCanvas.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The sender is cast directly to ArrowButton, so this handler must only be attached to the
        /// close and delete buttons.
        /// </summary>
        void ItemSelected(object sender, MouseButtonEventArgs e)
        {
            Controls.ArrowButton ele = (Controls.ArrowButton)sender;
            if (ele.Name == App.Strings.AttributeNames.CloseButtonName)
            {
                _editTimesCanvas.Visibility = Visibility.Collapsed;
                return;
            }

            if (ele.Name == App.Strings.AttributeNames.DeleteButtonName)
            {
                // Removes only the first row with the highlight brush that TimeTextSelected sets;
                // with no row highlighted, nothing is removed.
                for (int i = 0; i < _stackPanel.Children.Count; i++)
                {
                    TextBlock tb = (TextBlock)_stackPanel.Children[i];
                    // Reference comparison works because TimeTextSelected assigns the same shared
                    // Brushes.SlateGray instance.
                    if (tb.Background == Brushes.SlateGray)
                    {
                        _stackPanel.Children.Remove(tb);
                        ScheduleBookmarks.Bookmark item = (ScheduleBookmarks.Bookmark)tb.Tag;
                        // The bookmark is removed from _messages as well as from the display; this
                        // handler does not call ApplyChangeData.
                        _messages.Remove(item);
                        break;
                    }
                }
                // The popup closes when its last row is gone, matching the check in RemoveTime.
                if (_stackPanel.Children.Count < 1)
                {
                    _editTimesCanvas.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Adds the time picked in the picker as a new row and bookmark; the strip then shows the
        /// newest entry, whereas LoadState shows the first.
        /// </summary>
        void DateChanged(object sender, TimePickers.TimeSelectedArgs changeItem)
        {
            if (_data == null)
                return;

            if (changeItem.Kind == App.Tree.ItemKind.ScheduleEventKind.DateTimeSelected)
            {
                // Date supplies the year, month and day and Time supplies the hours, minutes and
                // seconds; Time.Days and any fractions of a second are ignored.
                DateTime time = new DateTime(changeItem.Date.Year, changeItem.Date.Month, changeItem.Date.Day, 
                    changeItem.Time.Hours, changeItem.Time.Minutes, changeItem.Time.Seconds);
                // A date and time that is not later than DateTime.Now is dropped without adding a
                // row.
                if (time > DateTime.Now)
                {
                    TextBlock addTimeText = new TextBlock();
                    addTimeText.Text = time.ToString();
                    _stackPanel.Children.Add(addTimeText);
                    addTimeText.MouseLeftButtonUp += TimeTextSelected;
                    ScheduleBookmarks.Bookmark item = new ScheduleBookmarks.Bookmark(time);
                    _messages.Add(item);
                    addTimeText.Tag = item;
                    _remainText.Text = item.DateTimeValue.ToString();
                }
            }

            // A span is always added, even one of zero, since no range check is made.
            if (changeItem.Kind == App.Tree.ItemKind.ScheduleEventKind.TimeSpanSelected)
            {
                TextBlock addTimeText = new TextBlock();
                // This Tag is replaced a few lines below by the bookmark, which is what
                // ItemSelected reads.
                addTimeText.Tag = changeItem.Time;
                addTimeText.Text = changeItem.Time.ToString();
                _stackPanel.Children.Add(addTimeText);
                addTimeText.MouseLeftButtonUp += TimeTextSelected;
                ScheduleBookmarks.Bookmark item = new ScheduleBookmarks.Bookmark(changeItem.Time);
                _messages.Add(item);
                addTimeText.Tag = item;
                _remainText.Text = item.TimeSpanValue.ToString();
            }
        }

        /// <summary>
        /// Single selection: every row's background is cleared and then only the clicked row is
        /// highlighted, so at most one row can be deleted at a time.
        /// </summary>
        void TimeTextSelected(object sender, MouseButtonEventArgs e)
        {
            TextBlock selected = (TextBlock)sender;
            foreach (TextBlock tb in _stackPanel.Children)
            {
                tb.Background = null;
            }
            selected.Background = Brushes.SlateGray;
        }

        /// <summary>
        /// Handles the wait-time box and updates _waitTime on each key release.
        /// </summary>
        void TextBoxNumberKeyUp(object sender, KeyEventArgs e)
        {
            // Keys other than Up and Down are marked handled, so the KeyUp event does not bubble
            // past this box.
            if (e.Key != Key.Up && e.Key != Key.Down)
            {
                e.Handled = true;
            }

            if (_data == null)
                return;

            TextBox textBox = (TextBox)sender;
            int outValue = 0;
            try
            {
                // Convert.ToInt32 throws on text that is not a whole number or that exceeds the
                // int range, and the catch then leaves the field unchanged.
                outValue = Convert.ToInt32(textBox.Text);
            }
            catch
            {
                return;
            }

            // Negative values are ignored and nothing is written; zero is accepted.
            if (outValue < 0)
            {
                return;
            }
            _waitTime = outValue;

            ApplyChangeData();
        }

        /// <summary>
        /// Same parsing as TextBoxNumberKeyUp, but the result goes to _showTime.
        /// </summary>
        void TextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Up && e.Key != Key.Down)
            {
                e.Handled = true;
            }

            if (_data == null)
                return;

            TextBox textBox = (TextBox)sender;
            int outValue = 0;
            try
            {
                outValue = Convert.ToInt32(textBox.Text);
            }
            catch
            {
                return;
            }
            if (outValue < 0)
            {
                return;
            }
            _showTime = outValue;

            ApplyChangeData();
        }

        /// <summary>
        /// Rebuilds _remainSpan in total seconds, with the edited component replacing its old value
        /// and the other three components kept.
        /// </summary>
        void TextBoxTimeKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Up && e.Key != Key.Down)
            {
                e.Handled = true;
            }

            if (_data == null)
                return;

            TextBox textBox = (TextBox)sender;
            int outValue = 0;
            try
            {
                outValue = Convert.ToInt32(textBox.Text);
            }
            catch
            {
                return;
            }

            // Days are capped at 5 and the box is rewritten: typing 7 when the span is 0.02:03:04
            // shows 5 and gives 5*86400 + 2*3600 + 3*60 + 4 = 439384 seconds, or 5.02:03:04.
            if (textBox == _daysBox)
            {
                if (outValue > 5)
                {
                    outValue = 5;
                    textBox.Text = outValue.ToString();
                }
                _remainSpan = TimeSpan.FromSeconds(outValue * 24 * 3600 + _remainSpan.Hours * 3600 + _remainSpan.Minutes * 60 + _remainSpan.Seconds);
            }
            // Hours outside 0 to 23, and minutes or seconds outside 0 to 59, leave the span
            // unchanged. For example, 10 typed into the hours box with 1.02:03:04 gives 86400 +
            // 36000 + 180 + 4 = 122584 seconds, or 1.10:03:04.
            if (textBox == _hoursBox && outValue >= 0 && outValue < 24)
            {
                _remainSpan = TimeSpan.FromSeconds(_remainSpan.Days * 24 * 3600 + outValue * 3600 + _remainSpan.Minutes * 60 + _remainSpan.Seconds);
            }
            if (textBox == _munitesBox && outValue >= 0 && outValue < 60)
            {
                _remainSpan = TimeSpan.FromSeconds(_remainSpan.Days * 24 * 3600 + _remainSpan.Hours * 3600 + outValue * 60 + _remainSpan.Seconds);
            }
            if (textBox == _secondsBox && outValue >= 0 && outValue < 60)
            {
                _remainSpan = TimeSpan.FromSeconds(_remainSpan.Days * 24 * 3600 + _remainSpan.Hours * 3600 + _remainSpan.Minutes * 60 + outValue);
            }

            // Reached for out-of-range values too, so the unchanged span is still written back and
            // StateChanged still fires.
            ApplyChangeData();
        }

        /// <summary>
        /// Needs _data to be set; every caller reaches this only after its null check. Exact type
        /// checks mean at most one branch runs for a given item.
        /// </summary>
        void ApplyChangeData()
        {
            if (_data.GetType() == typeof(MediaViewer.BoxItem))
            {
                MediaViewer.BoxItem scrollMessage = (MediaViewer.BoxItem)_data;
                scrollMessage.RunMode = _changeRunMode;
                scrollMessage.RemainTime = _remainSpan;
                scrollMessage.WaitTime = _waitTime;
                scrollMessage.IsLoop = _isLoop;
                // The snapshot records the item's current Timeline.DurationProperty value read
                // after the new settings are assigned, and it goes to listeners together with the
                // item.
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, scrollMessage.ReadProperty(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }

            // For this type the values go to fields with other names: run mode to pageSource,
            // remaining time to elapsedTime, wait time to RepeatCount, show time to MaxTicks, and
            // the loop flag to isReady.
            if (_data.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                PhotoSlideshow.PhotoSlide swfMsg = (PhotoSlideshow.PhotoSlide)_data;
                swfMsg.pageSource = _changeRunMode;
                swfMsg.elapsedTime = _remainSpan;
                swfMsg.RepeatCount = _waitTime;
                swfMsg.MaxTicks = _showTime;
                swfMsg.isReady = _isLoop;
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, swfMsg.ReadProperty(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }

            if (_data.GetType() == typeof(LabelItems.LabelItem))
            {
                LabelItems.LabelItem imageMsg = (LabelItems.LabelItem)_data;
                imageMsg.RunMode = _changeRunMode;
                imageMsg.RemainTime = _remainSpan;
                imageMsg.WaitTime = _waitTime;
                imageMsg.IsLoop = _isLoop;
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, imageMsg.ReadProperty(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }


            // This type receives the run mode, remaining time and wait time, but no loop flag and
            // no show time.
            if (_data.GetType() == typeof(FrameItems.FrameItem))
            {
                FrameItems.FrameItem textMsg = (FrameItems.FrameItem)_data;
                textMsg.RunMode = _changeRunMode;
                textMsg.RemainTime = _remainSpan;
                textMsg.WaitTime = _waitTime;
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, textMsg.ReadProperty(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }

            // The wait time goes to RepeatCount and the show time to LoopCount, and the loop flag
            // sets IsActive.
            if (_data.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                AnimatedLayout.EffectHostBase girGifMsg = (AnimatedLayout.EffectHostBase)_data;
                girGifMsg.RunMode = _changeRunMode;
                girGifMsg.RemainTime = _remainSpan;
                girGifMsg.RepeatCount = _waitTime;
                girGifMsg.LoopCount = _showTime;
                girGifMsg.IsActive = _isLoop;
                // Here the duration value passed to the snapshot comes from ResolveVisibility, not
                // from ReadProperty as in the other branches.
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, girGifMsg.ResolveVisibility(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }

            if (_data.GetType() == typeof(LayoutItems.LayoutItem))
            {
                LayoutItems.LayoutItem videoMsg = (LayoutItems.LayoutItem)_data;
                videoMsg.RunMode = _changeRunMode;
                videoMsg.RemainTime = _remainSpan;
                videoMsg.WaitTime = _waitTime;
                videoMsg.IsLoop = _isLoop;
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, videoMsg.ReadProperty(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }

            // Like LayoutItem and LabelItem, this type gets the run mode, remaining time, wait
            // time and loop flag.
            if (_data.GetType() == typeof(AudioItems.AudioItem))
            {
                AudioItems.AudioItem flashMsg = (AudioItems.AudioItem)_data;
                flashMsg.RunMode = _changeRunMode;
                flashMsg.RemainTime = _remainSpan;
                flashMsg.WaitTime = _waitTime;
                flashMsg.IsLoop = _isLoop;
                ElementSnapshots.ElementSnapshot animation = new ElementSnapshots.ElementSnapshot(Timeline.DurationProperty, flashMsg.ReadProperty(Timeline.DurationProperty), 0);
                ItemChanges.ItemChangeArgs item = new ItemChanges.ItemChangeArgs(animation, _data);
                StateChanged.Invoke(this, item);
            }
        }
    }
}
