using System.Windows;
using System.Windows.Controls;

namespace EditorPages
{
    /// <summary>
    /// The base of the editor pages (the sequencer, the property panel and the album page): a
    /// canvas of the page's size. A page has a title shown in its header and a body (its content),
    /// which the panel holding the page shows; a GroupPanel column is such a page.
    /// </summary>
    internal class EditorPageBase : Canvas
    {
        private TextBlock header;
        private string pageName;

        /// <summary>
        /// The page's content, as last set through Body or LayoutGrid; null until then.
        /// </summary>
        public object dEkcd4lat;

        public EditorPageBase(Size size)
        {
            Width = size.Width;
            Height = size.Height;
        }

        /// <summary>
        /// Names the page and shows the name in its header.
        /// </summary>
        public void SetTitle(string title)
        {
            pageName = title;
            ((TextBlock)Header()).Text = title;
        }

        /// <summary>
        /// The header text at the page's top left, made on first use and as high as the page.
        /// </summary>
        public FrameworkElement Header()
        {
            if (header == null)
            {
                header = new TextBlock();
                header.Height = Height;
                header.Text = pageName;
                Children.Add(header);
            }
            return header;
        }

        public FrameworkElement GetHeader()
        {
            return Header();
        }

        /// <summary>
        /// The title given by SetTitle, or null.
        /// </summary>
        public object GetPageName()
        {
            return pageName;
        }

        public UIElement Body
        {
            get { return dEkcd4lat as UIElement; }
            set { dEkcd4lat = value; }
        }

        public Grid LayoutGrid
        {
            get { return dEkcd4lat as Grid; }
            set { dEkcd4lat = value; }
        }
    }
}
