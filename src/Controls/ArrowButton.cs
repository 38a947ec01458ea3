using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Controls
{
    /// <summary>
    /// A small tool button: a box of the button size in the background brush (the hover brush
    /// while the mouse is over it), with an optional border brush, holding the icon area in the
    /// icon brush. The icon art is not part of this
    /// code, so the icon area is a blank placeholder of the icon size.
    /// </summary>
    internal class ArrowButton : Border
    {
        public enum ToolIcon
        {
            Add,
            Approve,
            ArrowDown,
            ArrowLeft,
            ArrowRight,
            ArrowUp,
            Bottom,
            Cancel,
            Close,
            Delete,
            Down,
            Ellipse,
            FastForward,
            First,
            Fit,
            Gear,
            Grid,
            Help,
            Image,
            Landscape,
            Last,
            Layers,
            Layout1,
            Layout2,
            Layout3,
            Layout4,
            Line,
            Locked,
            Maximize,
            Minimize,
            Minus,
            Next,
            Pin,
            Play,
            Plus,
            Pointer,
            Portrait,
            Previous,
            Rectangle,
            Refresh,
            Remove,
            Repeat,
            Replay,
            Rewind,
            Settings,
            Step,
            StepAlt,
            Text,
            Top,
            Unlocked,
            Up,
            ZoomIn,
            ZoomReset,
            alarmlevel,
            ambienlevel,
            clockevel,
            currlevel,
            fullevel,
            maxTimElev,
            slenthlevel,
            txScurrlev,
        }

        private Brush normalBrush;
        private Brush hoverBrush;

        public ArrowButton(ToolIcon icon, Size size, Brush background)
            : this(icon, size, size, background, null, null, null)
        {
        }

        public ArrowButton(ToolIcon icon, Size size, Size iconSize, Brush background, Brush foreground)
            : this(icon, size, iconSize, background, foreground, null, null)
        {
        }

        public ArrowButton(ToolIcon icon, Size size, Size iconSize, Brush background, Brush foreground, Brush hover)
            : this(icon, size, iconSize, background, foreground, hover, null)
        {
        }

        /// <summary>
        /// The hover brush, when given, replaces the background while the mouse is over the
        /// button; the border brush, when given, draws a one-pixel frame.
        /// </summary>
        public ArrowButton(ToolIcon icon, Size size, Size iconSize, Brush background, Brush foreground, Brush hover, Brush border)
        {
            Width = size.Width;
            Height = size.Height;
            Background = background;
            normalBrush = background;
            hoverBrush = hover;
            if (hover != null)
            {
                MouseEnter += OnMouseEnter;
                MouseLeave += OnMouseLeave;
            }
            if (border != null)
            {
                BorderBrush = border;
                BorderThickness = new Thickness(1d);
            }
            Child = new Canvas
            {
                Width = iconSize.Width,
                Height = iconSize.Height,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Tag = foreground,
            };
        }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Background = hoverBrush;
        }

        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Background = normalBrush;
        }
    }
}
