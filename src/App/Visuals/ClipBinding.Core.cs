using System.Collections.Generic;
using App.Tree;

namespace App.Visuals
{
    partial class ClipBinding
    {
        /// <summary>
        /// The entries a drop-down strip offers, in order; null when the strip has none.
        /// </summary>
        public List<string> Choices;

        /// <summary>
        /// The object a parameter strip reads its value for; handed to the factory before the
        /// value is read.
        /// </summary>
        public object Source;

        /// <summary>
        /// The bound direction under the name the strip filters use.
        /// </summary>
        public ItemKind.ClipDirection Direction
        {
            get { return Binding; }
            set { Binding = value; }
        }

        /// <summary>
        /// The bound direction under the name the parameter filters use.
        /// </summary>
        public ItemKind.ClipDirection Kind
        {
            get { return Binding; }
            set { Binding = value; }
        }

        /// <summary>
        /// The preview a strip shows, under the name the board uses for Content.
        /// </summary>
        public System.Windows.UIElement Preview
        {
            get { return Content; }
            set { Content = value; }
        }

        /// <summary>
        /// The step of a numeric strip; SetBounds stores it in Opacity.
        /// </summary>
        public double Step
        {
            get { return Opacity; }
            set { Opacity = value; }
        }

        /// <summary>
        /// Sets the lower bound, upper bound, step and percent display of a numeric strip; the
        /// same as SetBounds.
        /// </summary>
        public void SetRange(double minimum, double maximum, double step, bool isSelected)
        {
            SetBounds(minimum, maximum, step, isSelected);
        }

        /// <summary>
        /// Property under its obfuscated name.
        /// </summary>
        public System.Windows.DependencyProperty bdf
        {
            get { return Property; }
        }

        /// <summary>
        /// Host under its obfuscated name.
        /// </summary>
        public ItemKind.ClipKind FT8wE6DTm
        {
            get { return Host; }
        }
    }
}
