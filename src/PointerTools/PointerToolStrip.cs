using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;
using Controls;
using PointerSource = PointerTools.PointerTool.PointerSource;

namespace PointerTools
{
    /// <summary>
    /// The editor's tool strip: one button per pointer tool, stacked in the 30-wide navigation
    /// column. A click marks the button and raises ToolChanged with the tool it stands for.
    /// </summary>
    internal class PointerToolStrip : StackPanel
    {
        public delegate void ToolChangedHandler(object sender, Events.ItemMouseEventArgs e);

        public event ToolChangedHandler ToolChanged;

        private ArrowButton activeButton;

        /// <summary>
        /// Buttons stack top to bottom in the order they are added here. None is marked until the
        /// first click.
        /// </summary>
        public PointerToolStrip()
        {
            Orientation = Orientation.Vertical;
            AddButton(PointerSource.MouseMove, ArrowButton.ToolIcon.Pointer);
            AddButton(PointerSource.MouseDown, ArrowButton.ToolIcon.Fit);
            AddButton(PointerSource.DoubleClick, ArrowButton.ToolIcon.Rectangle);
            AddButton(PointerSource.MouseUp, ArrowButton.ToolIcon.Layers);
            AddButton(PointerSource.UP_MOUSE_DOWN, ArrowButton.ToolIcon.Line);
            AddButton(PointerSource.Connecting, ArrowButton.ToolIcon.Next);
            AddButton(PointerSource.Viewing, ArrowButton.ToolIcon.ZoomIn);
        }

        private void AddButton(PointerSource source, ArrowButton.ToolIcon icon)
        {
            // A 26-wide button with a margin of 1 on each side fills 28 of the 30-wide column.
            ArrowButton button = new ArrowButton(icon, new Size(26d, 26d), new Size(16d, 16d), new SolidColorBrush(ItemKind.BackgroundColor), new SolidColorBrush(ItemKind.IconColor));
            button.Tag = source;
            // A top margin of 2 and a bottom margin of 0 give each button 28 of height, so the
            // seven buttons take 196.
            button.Margin = new Thickness(1d, 2d, 1d, 0d);
            button.MouseLeftButtonUp += OnButtonUp;
            Children.Add(button);
        }

        private void OnButtonUp(object sender, MouseButtonEventArgs e)
        {
            ArrowButton button = (ArrowButton)sender;
            // On the first click there is no earlier button to reset.
            if (activeButton != null)
                activeButton.Background = new SolidColorBrush(ItemKind.BackgroundColor);
            activeButton = button;
            button.Background = new SolidColorBrush(ItemKind.PressedColor);
            // The event is raised on every click, including when the button was already active.
            // The cast below relies on AddButton storing a PointerSource in every Tag.
            if (ToolChanged != null)
                ToolChanged(this, new Events.ItemMouseEventArgs((PointerSource)button.Tag, e));
        }
    }
}
