using System.Windows;
using System.Windows.Controls;

namespace OCsepMNKNX45yaeAxp
{
    /// <summary>
    /// The base of the editor pages (the sequencer, the property panel and the album page): a
    /// canvas of the page's size.
    /// </summary>
    internal class EditorPageBase : Canvas
    {
        public EditorPageBase(Size size)
        {
            Width = size.Width;
            Height = size.Height;
        }
    }
}
