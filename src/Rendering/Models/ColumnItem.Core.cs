namespace Rendering.Models
{
    internal partial class ColumnItem
    {
        /// <summary>
        /// The channel that shows this column's items in the album editor's grid.
        /// </summary>
        public Rendering.Layout.ChannelItem W3fAJIg8A;
    }
}
