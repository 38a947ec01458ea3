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





        /// <summary>
        ///     The grid the place holder's elements are laid out in.
        /// </summary>
        public Grid XbuHHLI1P()
        {
            return this.RootGrid;
        }
    }
}
