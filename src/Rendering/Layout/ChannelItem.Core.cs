namespace Rendering.Layout
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    ///     The place holder's members under the names the album editor uses.
    /// </summary>
    internal partial class ChannelItem
    {
        public Grid TYRXWRgn2 { get { return this.RootGrid; } set { this.RootGrid = value; } }

        public Border e2KlAPcxy { get { return this.FrameBorder; } set { this.FrameBorder = value; } }

        public int arguxgAVQ { get { return this.Index; } set { this.Index = value; } }

        public UIElement W3fAJIg8A { get { return this.ContentElement; } set { this.ContentElement = value; } }

        public List<UIElement> Y0bySX3Up { get { return this.Elements; } set { this.Elements = value; } }

        public void ahz()
        {
            this.CreateElements();
        }

        /// <summary>
        ///     The grid the place holder's elements are laid out in.
        /// </summary>
        public Grid XbuHHLI1P()
        {
            return this.RootGrid;
        }
    }
}
