using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using App.Tree;
using App.Visuals;
using ElementModels;
using Scripting;
using ItemChanges;

namespace BoardLayout
{
    /// <summary>
    /// A property strip. The binding (Address) decides the editing part the strip holds: a check
    /// box for toggles and for the visibility strip (which shows or hides the item's element), a
    /// drop-down for choices, a text block for labels and for a path's points, a text box for text
    /// and colours (#AARRGGBB), a live picture of the item's element for video and preview strips,
    /// and a text box in a border beside up/down arrows for numbers. A custom element given by the
    /// binding is kept in Elements, which the grid layouts place in the cell beside the strip.
    /// Attach binds the object the value is read from (Formula) and shows the value; an edit
    /// writes the value back to objects that take it and raises Changed.
    /// </summary>
    internal partial class ClipControl
    {
        /// <summary>
        /// Raised with the new value after the user edits it.
        /// </summary>
        public event ClipChangedHandler Changed;

        /// <summary>
        /// Raised with the bound object when the strip is clicked.
        /// </summary>
        public event ClipChangedHandler Activated;

        /// <summary>
        /// Raised with the selected entry when the drop-down selection changes.
        /// </summary>
        public event ClipChangedHandler ZkZ3yES2XN;

        /// <summary>
        /// Changed under the name the board uses.
        /// </summary>
        public event ClipChangedHandler ValueChanged
        {
            add { Changed += value; }
            remove { Changed -= value; }
        }

        /// <summary>
        /// Changed under the name the dashboard's strips use.
        /// </summary>
        public event ClipChangedHandler ClipChanged
        {
            add { Changed += value; }
            remove { Changed -= value; }
        }

        public ClipBinding Address;

        /// <summary>
        /// The object the value is read from and written to; null until Attach.
        /// </summary>
        public object Formula;

        /// <summary>
        /// The parts the layouts place in the grid beside the strip.
        /// </summary>
        public List<UIElement> Elements;

        /// <summary>
        /// A second strip shown in the third column of the same row.
        /// </summary>
        public ClipControl NestedCell;

        /// <summary>
        /// The marker of a timeline clip, collected into the annotation rows.
        /// </summary>
        public ElementAnnotations.Annotation Marker;

        /// <summary>
        /// Marker under the name the album tracks use.
        /// </summary>
        public ElementAnnotations.Annotation Track
        {
            get { return Marker; }
        }

        /// <summary>
        /// The clip's element on the host overlay, shown, moved and taken off by the tree.
        /// </summary>
        public UIElement rUF3IBJQJ7;

        /// <summary>
        /// The sized sub-controls of the strip kinds the dashboard resizes, one per kind; null
        /// for other strips.
        /// </summary>
        public ClipPart WAG3nUGwHy;
        public ClipPart saG3RasTyp;
        public ClipPart HLH3oNY0UQ;
        public ClipPart iRL3bHaryL;
        public ClipPart FFU3Ec0HaU;

        private CheckBox checkBox;
        private ScriptBuilder dropDown;
        private TextBox textBox;
        private TextBlock textBlock;
        private Rectangle picture;
        private bool isNumeric;
        private bool isColor;
        // Set while a value is being shown, so the controls' own change events do not count as
        // edits.
        private bool isShowing;

        public ClipControl(ClipBinding address)
        {
            Address = address;
            Elements = new List<UIElement>();
            Width = address.Size.Width;
            Height = address.Size.Height;
            Background = Brushes.Transparent;
            MouseLeftButtonDown += OnStripMouseDown;

            ItemKind.ClipKind kind = address.Host;
            if (kind == ItemKind.ClipKind.Toggle || kind == ItemKind.ClipKind.Online)
            {
                checkBox = new CheckBox();
                checkBox.VerticalAlignment = VerticalAlignment.Center;
                checkBox.Click += OnCheckClick;
                Children.Add(checkBox);
            }
            else if (kind == ItemKind.ClipKind.Choice || kind == ItemKind.ClipKind.Selector || kind == ItemKind.ClipKind.Contents)
            {
                dropDown = new ScriptBuilder();
                dropDown.Width = address.Size.Width;
                dropDown.Height = address.Size.Height;
                dropDown.SelectionChanged += OnSelectionChanged;
                Children.Add(dropDown);
            }
            else if (kind == ItemKind.ClipKind.Label || kind == ItemKind.ClipKind.Marker || kind == ItemKind.ClipKind.Detail || kind == ItemKind.ClipKind.Points_Path)
            {
                textBlock = new TextBlock();
                textBlock.Width = address.Size.Width;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                Children.Add(textBlock);
            }
            else if (kind == ItemKind.ClipKind.Text || kind == ItemKind.ClipKind.TextValue || kind == ItemKind.ClipKind.Color)
            {
                isColor = kind == ItemKind.ClipKind.Color;
                textBox = new TextBox();
                textBox.Width = address.Size.Width;
                textBox.TextWrapping = TextWrapping.Wrap;
                textBox.LostFocus += OnTextLostFocus;
                textBox.KeyDown += OnTextKeyDown;
                Children.Add(textBox);
            }
            else if (kind == ItemKind.ClipKind.Number || kind == ItemKind.ClipKind.Numeric || kind == ItemKind.ClipKind.Spinner
                || kind == ItemKind.ClipKind.Int || kind == ItemKind.ClipKind.Transform || kind == ItemKind.ClipKind.Slider
                || kind == ItemKind.ClipKind.Range)
            {
                isNumeric = true;
                // The arrows take 12 of the width; the text box in its border takes the rest.
                textBox = new TextBox();
                textBox.BorderThickness = new Thickness(0);
                textBox.VerticalContentAlignment = VerticalAlignment.Center;
                textBox.LostFocus += OnTextLostFocus;
                textBox.KeyDown += OnTextKeyDown;
                Border border = new Border();
                border.Width = Math.Max(address.Size.Width - 12, 0);
                border.Height = address.Size.Height;
                border.BorderBrush = Brushes.Gray;
                border.BorderThickness = new Thickness(1);
                border.Child = textBox;
                Children.Add(border);
                Canvas arrows = CreateArrows(address.Size.Height);
                SetLeft(arrows, border.Width);
                Children.Add(arrows);
            }
            else if (kind == ItemKind.ClipKind.Video || kind == ItemKind.ClipKind.Preview)
            {
                // The item's element, drawn live in the strip.
                picture = new Rectangle();
                picture.Width = address.Size.Width;
                picture.Height = address.Size.Height;
                picture.Stroke = Brushes.Gray;
                Children.Add(picture);
            }
            if (address.Content != null)
            {
                Elements.Add(address.Content);
            }
        }

        /// <summary>
        /// Binds the object the value is read from and shows its value.
        /// </summary>
        public void Attach(object formula)
        {
            Formula = formula;
            Refresh();
        }

        /// <summary>
        /// Attach under the name the board uses.
        /// </summary>
        public void AttachTo(object formula)
        {
            Attach(formula);
        }

        /// <summary>
        /// Attach under the name the board uses when a new item is selected.
        /// </summary>
        public void Update(object item)
        {
            Attach(item);
        }

        /// <summary>
        /// The binding under the name the board's selection update uses.
        /// </summary>
        public ClipBinding Settings
        {
            get { return Address; }
        }

        /// <summary>
        /// The binding under the name the layouts of the dashboard use.
        /// </summary>
        public ClipBinding eJt3UIxuZE
        {
            get { return Address; }
        }

        /// <summary>
        /// Shows the bound object's current value in the editing part.
        /// </summary>
        public void Refresh()
        {
            if (Formula == null)
            {
                return;
            }
            isShowing = true;
            if (checkBox != null && Address.Host == ItemKind.ClipKind.Online)
            {
                UIElement shown = ReadElement();
                checkBox.IsChecked = shown != null && shown.Visibility == Visibility.Visible;
            }
            else if (checkBox != null)
            {
                UpdateCheckState(checkBox);
            }
            if (dropDown != null)
            {
                WriteFilterValues(dropDown);
            }
            if (textBox != null && isColor)
            {
                ShowColorValue(textBox);
            }
            else if (textBox != null)
            {
                ShowFormulaValue(textBox);
            }
            if (textBlock != null && Formula.GetType() == typeof(PathEditor.PathNode))
            {
                Point[] points = ((PathEditor.PathNode)Formula).GetPoints();
                textBlock.Text = points == null ? string.Empty : string.Join(Environment.NewLine, points);
            }
            else if (textBlock != null)
            {
                ShowLabelText(textBlock);
            }
            if (picture != null)
            {
                UIElement element = ReadElement();
                picture.Fill = element == null ? null : new VisualBrush(element);
            }
            isShowing = false;
        }

        /// <summary>
        /// Returns the strip's first part of the given type (with no type, its first part),
        /// looking inside a bordered part too. A part the strip holds directly is taken off the
        /// strip, so the caller can place it elsewhere.
        /// </summary>
        public UIElement GetElement(Type type = null)
        {
            foreach (UIElement element in Children)
            {
                if (type == null || element.GetType() == type)
                {
                    Children.Remove(element);
                    return element;
                }
                if (element.GetType() == typeof(Border) && ((Border)element).Child != null && ((Border)element).Child.GetType() == type)
                {
                    return ((Border)element).Child;
                }
            }
            return null;
        }

        /// <summary>
        /// The strip with its editing part, for placing on a canvas.
        /// </summary>
        public UIElement GetView()
        {
            return this;
        }

        /// <summary>
        /// Sets the tool tip of the strip and of each of its parts.
        /// </summary>
        public void SetToolTip(string text)
        {
            ToolTip = text;
            foreach (UIElement element in Elements)
            {
                ((FrameworkElement)element).ToolTip = text;
            }
        }

        /// <summary>
        /// The label shown in front of a strip.
        /// </summary>
        public static TextBlock CreateLabel(string text)
        {
            TextBlock label = new TextBlock();
            label.Text = text;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Margin = new Thickness(2, 0, 2, 0);
            return label;
        }

        /// <summary>
        /// Puts the strip and its parts in one column range of their grid and gives the strip the
        /// width.
        /// </summary>
        public static void Place(ClipControl control, int column, int columnSpan, double width)
        {
            control.Width = width;
            Grid.SetColumn(control, column);
            Grid.SetColumnSpan(control, columnSpan);
            foreach (UIElement element in control.Elements)
            {
                Grid.SetColumn(element, column);
                Grid.SetColumnSpan(element, columnSpan);
            }
        }

        /// <summary>
        /// Lays the strips out one per row: the strip and its label in column 0, its parts in
        /// column 1.
        /// </summary>
        public static void Arrange(Grid grid, List<ClipControl> list, Size size)
        {
            ArrangeCellRowsFlat(grid, list, size);
        }

        private Canvas CreateArrows(double height)
        {
            Canvas arrows = new Canvas();
            arrows.Width = 12;
            arrows.Height = height;
            arrows.Background = Brushes.Transparent;
            // The up arrow fills the upper half and the down arrow the lower half.
            Polygon up = new Polygon();
            up.Points = new PointCollection { new Point(2, height / 2 - 2), new Point(6, 2), new Point(10, height / 2 - 2) };
            up.Fill = Brushes.Gray;
            up.MouseLeftButtonUp += OnUpArrowClick;
            arrows.Children.Add(up);
            Polygon down = new Polygon();
            down.Points = new PointCollection { new Point(2, height / 2 + 2), new Point(6, height - 2), new Point(10, height / 2 + 2) };
            down.Fill = Brushes.Gray;
            down.MouseLeftButtonUp += OnDownArrowClick;
            arrows.Children.Add(down);
            return arrows;
        }

        private void OnUpArrowClick(object sender, MouseButtonEventArgs e)
        {
            StepValue(Address.Step);
        }

        private void OnDownArrowClick(object sender, MouseButtonEventArgs e)
        {
            StepValue(-Address.Step);
        }

        /// <summary>
        /// Moves the shown number by one step and commits it.
        /// </summary>
        private void StepValue(double step)
        {
            double value;
            if (!double.TryParse(textBox.Text, out value))
            {
                value = 0;
            }
            if (Address.IsSelected)
            {
                value = value / 100;
            }
            CommitNumber(value + step);
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !textBox.AcceptsReturn)
            {
                CommitText();
            }
        }

        private void OnTextLostFocus(object sender, RoutedEventArgs e)
        {
            CommitText();
        }

        /// <summary>
        /// Takes the typed text: a number for numeric strips (a percentage when the strip shows
        /// shares), the text itself otherwise. Text that is not a number puts the bound value back.
        /// </summary>
        private void CommitText()
        {
            if (isShowing)
            {
                return;
            }
            if (isColor)
            {
                try
                {
                    ApplyValue((Color)ColorConverter.ConvertFromString(textBox.Text));
                }
                catch (FormatException)
                {
                    Refresh();
                }
                return;
            }
            if (!isNumeric)
            {
                ApplyValue(textBox.Text);
                return;
            }
            double value;
            if (!double.TryParse(textBox.Text, out value))
            {
                Refresh();
                return;
            }
            if (Address.IsSelected)
            {
                value = value / 100;
            }
            CommitNumber(value);
        }

        /// <summary>
        /// Keeps the number within the strip's range (lower bound in OffsetX, upper in OffsetY,
        /// once a range is set), shows it and applies it.
        /// </summary>
        private void CommitNumber(double value)
        {
            if (Address.OffsetX < Address.OffsetY)
            {
                value = Math.Max(Address.OffsetX, Math.Min(Address.OffsetY, value));
            }
            textBox.Text = Address.IsSelected ? (value * 100).ToString() : value.ToString();
            ApplyValue(value);
        }

        /// <summary>
        /// The element the bound item shows, as the item gives it to the timeline (ReadProperty);
        /// null for other objects.
        /// </summary>
        private UIElement ReadElement()
        {
            object element = null;
            if (Formula.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                element = ((PhotoSlideshow.PhotoSlide)Formula).ReadProperty(Address.Property);
            }
            else if (Formula.GetType() == typeof(MediaViewer.BoxItem))
            {
                element = ((MediaViewer.BoxItem)Formula).ReadProperty(Address.Property);
            }
            else if (Formula is SceneItem)
            {
                element = ((SceneItem)Formula).ReadProperty(Address.Property);
            }
            else if (Formula is Playback.ScheduledItem)
            {
                element = ((Playback.ScheduledItem)Formula).ReadProperty(Address.Property);
            }
            return element as UIElement;
        }

        /// <summary>
        /// Shows the bound colour as text (#AARRGGBB), read through the objects' colour readers.
        /// </summary>
        private void ShowColorValue(TextBox box)
        {
            if (Formula.GetType() == typeof(App.Localization.EasingPanel))
            {
                box.Text = ((App.Localization.EasingPanel)Formula).ReadColor(Address.Binding).ToString();
            }
            else if (Formula.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                box.Text = ((PhotoSlideshow.PhotoSlide)Formula).GetColor(Address.Binding).ToString();
            }
        }

        private void OnCheckClick(object sender, RoutedEventArgs e)
        {
            ApplyValue(checkBox.IsChecked == true);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isShowing || dropDown.SelectedItem == null)
            {
                return;
            }
            object selected = dropDown.SelectedItem;
            ApplyValue(selected);
            if (ZkZ3yES2XN != null)
            {
                ZkZ3yES2XN(this, new ItemChangeArgs(selected));
            }
        }

        private void OnStripMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Activated != null)
            {
                Activated(this, new ItemChangeArgs(Formula));
            }
        }

        /// <summary>
        /// Writes the edited value to the bound object, through the member that matches the one
        /// its value is read from (by direction or by dependency property), then raises Changed
        /// with the value.
        /// </summary>
        private void ApplyValue(object value)
        {
            if (Formula != null)
            {
                if (Address.Host == ItemKind.ClipKind.Online)
                {
                    // The visibility strip shows or hides the item's element.
                    UIElement element = ReadElement();
                    if (element != null)
                    {
                        element.Visibility = (bool)value ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                else if (Formula.GetType() == typeof(App.Board.BoardWindow))
                {
                    ((App.Board.BoardWindow)Formula).SetProperty(Address.Binding, value);
                }
                else if (Formula.GetType() == typeof(MediaViewer.BoxItem))
                {
                    ((MediaViewer.BoxItem)Formula).SetValue(Address.Binding, value);
                }
                else if (Formula.GetType() == typeof(AnimatedLayout.EffectHostBase))
                {
                    ((AnimatedLayout.EffectHostBase)Formula).ApplySetting(Address.Binding, value);
                }
                else if (Formula.GetType() == typeof(PathEditor.PathNode))
                {
                    ((PathEditor.PathNode)Formula).SetValue(Address.Binding, value);
                }
                else if (Formula.GetType() == typeof(App.Localization.EasingPanel))
                {
                    ((App.Localization.EasingPanel)Formula).WriteValue(Address.Binding, value);
                }
                else if (Formula.GetType() == typeof(ParameterCatalog.ParameterFactory))
                {
                    ((ParameterCatalog.ParameterFactory)Formula).ApplyEditValue(Address.Binding, value);
                }
                else if (AnimationBase.IsAnimation(Formula) && value.GetType() == typeof(double))
                {
                    ((AnimationBase)Formula).SetValue(Address.Binding, (double)value);
                }
                else if (AnimationBase.IsAnimation(Formula) && value.GetType() == typeof(bool))
                {
                    ((AnimationBase)Formula).SetFlag(Address.Binding, (bool)value);
                }
                else if (Formula.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                {
                    PhotoSlideshow.PhotoSlide photoSlide = (PhotoSlideshow.PhotoSlide)Formula;
                    if (value.GetType() == typeof(bool))
                    {
                        photoSlide.SetFlag(Address.Binding, (bool)value);
                    }
                    else if (value.GetType() == typeof(string))
                    {
                        photoSlide.SetText(Address.Binding, (string)value);
                    }
                    else if (value.GetType() == typeof(double) && Address.Property != null)
                    {
                        photoSlide.SetPropertyMetric(Address.Property, (double)value);
                    }
                    else if (value.GetType() == typeof(double))
                    {
                        photoSlide.SetMetric(Address.Binding, (double)value);
                    }
                }
                else if (Formula.GetType() == typeof(Albums.PhotoAlbum) || Formula.GetType() == typeof(Bitmaps.BitmapItem)
                    || Formula.GetType() == typeof(ShapeEntries.FourthGroupEntry) || Formula.GetType() == typeof(TextEntries.FifthGroupEntry))
                {
                    // Albums, bitmaps and overlay/element entries read flags from their
                    // animations and numbers from their visual (an album's unbound numbers from
                    // its first animation).
                    SceneItem sceneItem = (SceneItem)Formula;
                    if (value.GetType() == typeof(bool))
                    {
                        sceneItem.SetFlag(Address.Binding, (bool)value);
                    }
                    else if (value.GetType() == typeof(double) && Address.Property != null)
                    {
                        sceneItem.SetPropertyValue(Address.Property, (double)value);
                    }
                    else if (value.GetType() == typeof(double) && Formula.GetType() == typeof(Albums.PhotoAlbum))
                    {
                        ((Albums.PhotoAlbum)Formula).SetBindingValue(Address.Binding, (double)value);
                    }
                }
                else if (Formula.GetType() == typeof(FrameItems.FrameItem) && value.GetType() == typeof(bool))
                {
                    ((FrameItems.FrameItem)Formula).SetFlag(Address.Binding, (bool)value);
                }
                else if (Formula.GetType() == typeof(LabelItems.LabelItem) && value.GetType() == typeof(bool))
                {
                    ((LabelItems.LabelItem)Formula).SetFlag(Address.Binding, (bool)value);
                }
                else if ((Formula.GetType() == typeof(FrameItems.FrameItem) || Formula.GetType() == typeof(LabelItems.LabelItem)
                    || Formula.GetType() == typeof(LayoutItems.LayoutItem) || Formula.GetType() == typeof(AudioItems.AudioItem))
                    && Address.Property != null)
                {
                    // Frames, labels, layouts and audio items read their numbers and texts from
                    // their element's property.
                    ((Playback.ScheduledItem)Formula).WriteProperty(Address.Property, value);
                }
            }
            if (Changed != null)
            {
                Changed(this, new ItemChangeArgs(value));
            }
        }
    }
}
