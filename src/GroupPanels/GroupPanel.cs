using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App.Tree;
using Controls;
using EditorPages;
using ItemChanges;

namespace GroupPanels
{
    /// <summary>
    /// A group of pages: a strip of the pages' headers and, under it, the body of the selected
    /// page. A click on a header selects its page. The strip runs across (Direction Horizontal,
    /// or LEFT_RIGHT_EQUAL, where the headers share the width equally) or down (Vertical).
    /// </summary>
    internal class GroupPanel : Grid
    {
        public enum ChartOrientation
        {
            Vertical,
            LEFT_RIGHT_EQUAL,
        }

        public enum LayoutDirection
        {
            Horizontal,
        }

        /// <summary>
        /// Raised with the new size when the panel's size changes.
        /// </summary>
        public event Hosting.ResizeHandle Ur2M0S49L;

        /// <summary>
        /// Raised with the page shown when the selection changes: the bound page for a page given
        /// to H5mJp30sD, else the selected page.
        /// </summary>
        public event Hosting.ResizeHandle wpoDKtdQk;

        /// <summary>
        /// The width a header of a new column starts with.
        /// </summary>
        private const double ColumnHeaderWidth = 40;

        private readonly StackPanel strip;
        private readonly Border content;
        private readonly List<EditorPageBase> pages = new List<EditorPageBase>();
        private ChartOrientation orientation;
        private LayoutDirection direction;
        private Brush headerBrush;
        private Brush selectedBrush;
        private Brush textBrush;
        private EditorPageBase selected;

        public GroupPanel(Size size)
        {
            Width = size.Width;
            Height = size.Height;
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition());
            strip = new StackPanel();
            strip.Orientation = System.Windows.Controls.Orientation.Horizontal;
            Children.Add(strip);
            content = new Border();
            SetRow(content, 1);
            Children.Add(content);
            SizeChanged += OnPanelSizeChanged;
        }

        public ChartOrientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                strip.Orientation = value == ChartOrientation.Vertical ? System.Windows.Controls.Orientation.Vertical : System.Windows.Controls.Orientation.Horizontal;
                ArrangeHeaders();
            }
        }

        public ChartOrientation vQdFcVsWh
        {
            get { return Orientation; }
            set { Orientation = value; }
        }

        public LayoutDirection Direction
        {
            get { return direction; }
            set
            {
                direction = value;
                strip.Orientation = System.Windows.Controls.Orientation.Horizontal;
            }
        }

        /// <summary>
        /// The pages in the order they were added.
        /// </summary>
        public List<EditorPageBase> Columns
        {
            get { return pages; }
        }

        public IEnumerable<EditorPageBase> jyI7H4Vcf
        {
            get { return pages; }
        }

        /// <summary>
        /// The header colour, the selected header's colour and the header text colour.
        /// </summary>
        public void SetColors(Brush header, Brush selectedHeader, Brush text)
        {
            headerBrush = header;
            selectedBrush = selectedHeader;
            textBrush = text;
            foreach (EditorPageBase page in pages) Paint(page);
        }

        public void SetBrushes(Brush header, Brush selectedHeader, Brush text)
        {
            SetColors(header, selectedHeader, text);
        }

        /// <summary>
        /// Adds a page; the first page added is selected.
        /// </summary>
        public void AddSection(EditorPageBase page)
        {
            pages.Add(page);
            strip.Children.Add(page);
            page.MouseLeftButtonUp += OnHeaderClick;
            ArrangeHeaders();
            if (selected == null) Select(page);
            else Paint(page);
        }

        /// <summary>
        /// Adds a page of the kind with the title, a header 20 high across the panel and an empty
        /// grid for its body.
        /// </summary>
        public EditorPageBase AddSection(ItemKind.StripKind kind, string title, Size size)
        {
            return AddPage(kind, title, new Size(size.Width, 20));
        }

        /// <summary>
        /// Adds a column page: a narrow header with the title, and an empty grid for its body.
        /// </summary>
        public EditorPageBase AddColumn(ItemKind.StripKind kind, string title, Size size)
        {
            return AddPage(kind, title, new Size(ColumnHeaderWidth, 20));
        }

        /// <summary>
        /// Adds a column page whose header shows the icon in the given width.
        /// </summary>
        public EditorPageBase AddIconColumn(ItemKind.StripKind kind, ArrowButton icon, Size size, int headerWidth)
        {
            EditorPageBase page = AddPage(kind, null, new Size(headerWidth, 20));
            page.Children.Add(icon);
            return page;
        }

        private EditorPageBase AddPage(ItemKind.StripKind kind, string title, Size headerSize)
        {
            EditorPageBase page = new EditorPageBase(headerSize);
            page.Tag = kind;
            if (title != null) page.SetTitle(title);
            page.Body = new Grid();
            AddSection(page);
            return page;
        }

        /// <summary>
        /// Adds the page under a header of its own (the first page added is the one shown), or
        /// selects that header when the page is there already.
        /// </summary>
        public void H5mJp30sD(EditorPageBase page)
        {
            foreach (EditorPageBase header in pages)
            {
                if (header.Body == page)
                {
                    Select(header);
                    return;
                }
            }
            EditorPageBase tab = new EditorPageBase(new Size(ColumnHeaderWidth, 20));
            tab.SetTitle(page.GetPageName() as string);
            tab.Body = page;
            AddSection(tab);
        }

        /// <summary>
        /// Shows the page's body and marks its header.
        /// </summary>
        public void Select(EditorPageBase page)
        {
            selected = page;
            content.Child = page.Body;
            foreach (EditorPageBase other in pages) Paint(other);
            if (wpoDKtdQk != null)
            {
                EditorPageBase bound = page.Body as EditorPageBase;
                wpoDKtdQk(this, new ItemChangeArgs(bound != null ? (object)bound : page));
            }
        }

        /// <summary>
        /// Takes the width; headers sharing the width equally follow it.
        /// </summary>
        public void gncZwb7Gs(double width)
        {
            Width = width;
            ArrangeHeaders();
        }

        private void OnHeaderClick(object sender, MouseButtonEventArgs e)
        {
            Select((EditorPageBase)sender);
        }

        private void OnPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Ur2M0S49L != null) Ur2M0S49L(this, new ItemChangeArgs(e.NewSize));
        }

        private void ArrangeHeaders()
        {
            if (orientation != ChartOrientation.LEFT_RIGHT_EQUAL || pages.Count == 0) return;
            foreach (EditorPageBase page in pages) page.Width = Width / pages.Count;
        }

        private void Paint(EditorPageBase page)
        {
            page.Background = page == selected ? selectedBrush : headerBrush;
            TextBlock header = page.GetPageName() == null ? null : page.Header() as TextBlock;
            if (header != null && textBrush != null) header.Foreground = textBrush;
        }
    }
}
