/*
 * Builds three alternative vertical layouts of editor rows, each into its own StackPanel and its
 * own list of ClipControl items. Each layout stacks a 22-pixel header holding a droppable 22x22
 * icon, an optional title row, a content row, a row hosting a GroupPanel, and a final row handed
 * to AddModeGrid. All sizes and colours come from LastSize.Width, AccentBrush and fillBrush, so
 * these must be set before any method runs. Each call replaces its stack and list, dropping rows
 * built before. Only the main layout ends by passing its list to BuildItems.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using GroupPanels;
using ScalableBlocks;
using AnimationTimelines;
using App.Visuals;
using BoardLayout;
using EditorPages;
using App.Tree;
using SettingsLookup;
using App.Strings;

namespace App.Dashboard
{
    partial class GaugePanel : EditorPageBase
    {

        // 0, 게시판 디자인
        // 0.1 게시판(가로)
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildMainPanel()
        {
            // The list is handed to each Add helper below and finally to BuildItems, so every row
            // must be created before the last call.
            this.MainItems = new List<ClipControl>();
            this.MainStack = new StackPanel();
            this.MainStack.Orientation = Orientation.Vertical;

            // 0.1.1 목차
            ClipBinding mtLB = new ClipBinding(ItemKind.ClipKind.Contents, Selector.SelectedItemProperty,
                PropertyPaths.LookupKeyField(AttributeNames.Ellipsis), new Size(this.LastSize.Width, 22));
            // The main header is a ClipControl bound to the selector's selected item,
            // LastSize.Width wide and 22 high. Its ZkZ3yES2XN event is wired to dcv36WifV2. Unlike
            // the other two layouts, this header also goes into the item list.
            ClipControl icc9 = new ClipControl(mtLB);
            icc9.Margin = new Thickness(0, 1, 3, 1);
            icc9.ZkZ3yES2XN += new ClipControl.ClipChangedHandler(dcv36WifV2);
            MainItems.Add(icc9);
            MainStack.Children.Add(icc9);
            // Z-index 2 keeps the header drawn above the content row (1) and the other rows
            // (default 0) wherever their bounds overlap.
            Panel.SetZIndex(icc9, 2);
            // 0.1.2 경로 이미지
            Image img = ItemKind.XGI3eyJ69r(AttributeNames.ck0NNcAvp);
            img.Stretch = Stretch.Uniform;
            // AllowDrop must be true for the Drop event to fire. Boh3Ji6jEg is the shared drop
            // handler for the icons of all three layouts.
            img.AllowDrop = true;
            img.Drop += new DragEventHandler(Boh3Ji6jEg);
            MainIcon = img;
            MainIconSource = img.Source;
            Border bd8 = new Border();
            bd8.Width = 22;
            bd8.Height = 22;
            bd8.Child = img;
            // The 22x22 border matches the header height of 22 and sits 2 pixels from the header's
            // left edge.
            LayoutHelper.PlaceAt(icc9, bd8, new Point(2, 0));
            // 0.1.3 제목 표시
            if (ItemKind.IsLooping)
            {
                ScalableItem tb1 = new ScalableItem( ItemKind.BlockKind.Title,
                    PropertyPaths.LookupKeyField(AttributeNames.yx),
                    LastSize.Width, AccentBrush.Color, fillBrush.Color);
                tb1.Name = AttributeNames.yx;
                tb1.Margin = new Thickness(0, 0, 0, 3);
                MainStack.Children.Add(tb1);
                AddStripRow(tb1, this.MainItems);
                this.FourthPanelEntry = tb1;
            }

            // This WideBoard row, and its AddVideoStrip call, appear only in the main layout.
            ScalableItem tb0 = new ScalableItem( ItemKind.BlockKind.WideBoard,
                PropertyPaths.LookupKeyField(AttributeNames.sNC3WySmYA), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            tb0.Name = AttributeNames.sNC3WySmYA;
            tb0.Margin = new Thickness(0, 0, 0, 3);
            MainStack.Children.Add(tb0);
            AddVideoStrip(tb0, this.MainItems);

            // 0.1.4 내용 표시
            ScalableItem tb2 = new ScalableItem( ItemKind.BlockKind.Content,
                PropertyPaths.LookupKeyField(AttributeNames.SkasnwxxV), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            tb2.Name = AttributeNames.SkasnwxxV;
            tb2.Margin = new Thickness(0, 0, 0, 3);
            MainStack.Children.Add(tb2);
            AddTimeScale(tb2, this.MainItems);
            // Gives the content row z-index 1, placing it under the header but over the later
            // rows.
            Panel.SetZIndex(tb2, 1);
            // 0.1.5 날짜
            ScalableItem tb3 = new ScalableItem( ItemKind.BlockKind.WideBoard,
                PropertyPaths.LookupKeyField(AttributeNames.fNdl86adix), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            tb3.Name = AttributeNames.fNdl86adix;
            tb3.Margin = new Thickness(0, 0, 0, 3);
            MainStack.Children.Add(tb3);
            // The same size is passed to the GroupPanel, to RenderIconRow and to AddChild, so all
            // three must change together. For example, a ContentWidth of 300 gives 300x180 in
            // each.
            this.firstColumn = new GroupPanel(new Size(tb3.ContentWidth, 180));
            RenderIconRow(this.firstColumn, new Size(tb3.ContentWidth, 180));
            tb3.AddChild(this.firstColumn, new Size(tb3.ContentWidth, 180));
            // 0.1.9 조회수
            ScalableItem tb7 = new ScalableItem( ItemKind.BlockKind.ViewCount,
                PropertyPaths.LookupKeyField(AttributeNames.yr), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            tb7.Name = AttributeNames.yr;
            tb7.Margin = new Thickness(0, 0, 0, 3);
            MainStack.Children.Add(tb7);
            // AddModeGrid receives the layout's board kind: WideBoard here, SortedBoard for the
            // sorted layout and Notice for the notice layout.
            AddModeGrid(tb7, this.MainItems, ItemKind.BlockKind.WideBoard);
            // BuildItems runs last, with a height of 100, so it sees every row already added to
            // MainItems.
            Size sz = new Size(tb7.ContentWidth, 100);
            BuildItems(this.MainItems, sz);
        }

        // 0.2 게시판(정렬형)
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildSecondPanel()
        {
            this.SecondItems = new List<ClipControl>();
            this.SecondStack = new StackPanel();
            this.SecondStack.Orientation = Orientation.Vertical;
            // 0.2.1 캔버스
            Canvas cv = new Canvas();
            cv.Height = 22;
            cv.Margin = new Thickness(0, 1, 0, 1);
            this.SecondStack.Children.Add(cv);
            // 0.2.2 경로 이미지
            Image img = ItemKind.XGI3eyJ69r(AttributeNames.XYd1Bdgn4Q);
            img.Stretch = Stretch.Uniform;
            img.AllowDrop = true;
            img.Drop += new DragEventHandler(Boh3Ji6jEg);
            this.SecondIcon = img;
            this.SecondIconSource = img.Source;
            Border bd8 = new Border();
            bd8.Width = 22;
            bd8.Height = 22;
            bd8.Child = img;
            LayoutHelper.PlaceAt(cv, bd8, new Point(2, 0));

            // 0.2.3 제목
            if (ItemKind.IsLooping)
            {
                ScalableItem tb1 = new ScalableItem(ItemKind.BlockKind.Title, PropertyPaths.LookupKeyField(AttributeNames.yx), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
                tb1.Name = AttributeNames.yx;
                tb1.Margin = new Thickness(0, 0, 0, 3);
                this.SecondStack.Children.Add(tb1);
                AddStripRow(tb1, this.SecondItems);
                this.SecondValueRow = tb1;
            }
            // 0.2.4 내용 표시
            ScalableItem tb2 = new ScalableItem(ItemKind.BlockKind.Content, PropertyPaths.LookupKeyField(AttributeNames.SkasnwxxV), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
            tb2.Name = AttributeNames.SkasnwxxV;

            tb2.Margin = new Thickness(0, 0, 0, 3);
            this.SecondStack.Children.Add(tb2);
            AddTimeScale(tb2, this.SecondItems);
            Panel.SetZIndex(tb2, 1);
            // 0.2.5 날짜
            ScalableItem tb3 = new ScalableItem( ItemKind.BlockKind.SortedBoard, PropertyPaths.LookupKeyField(AttributeNames.fNdl86adix), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
            tb3.Name = AttributeNames.fNdl86adix;
            tb3.Margin = new Thickness(0, 0, 0, 3);
            this.SecondStack.Children.Add(tb3);
            // The 120-high GroupPanel keeps a reference to its host row in Tag. BuildTopLayout
            // fills it at the same size that AddChild uses.
            this.MeasureSeven = new GroupPanel(new Size(tb3.ContentWidth, 120));
            this.MeasureSeven.Tag = tb3;
            BuildTopLayout(this.MeasureSeven, new Size(tb3.ContentWidth, 120));
            tb3.AddChild(this.MeasureSeven, new Size(tb3.ContentWidth, 120));
            // 0.2.9 조회수
            ScalableItem tb7 = new ScalableItem( ItemKind.BlockKind.ViewCount, PropertyPaths.LookupKeyField(AttributeNames.yr), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
            tb7.Name = AttributeNames.yr;
            tb7.Margin = new Thickness(0, 0, 0, 3);
            this.SecondStack.Children.Add(tb7);
            // This layout ends without a BuildItems call, unlike the main layout.
            AddModeGrid(tb7, this.SecondItems, ItemKind.BlockKind.SortedBoard);
        }

        // 0.3 공지게시판
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildThirdPanel()
        {
            // Same shape as the other two layouts, but it stores into BottomStrips and
            // SectionPanel10. Its header canvas has a right margin of 2, against 0 and 3 in the
            // other two.
            this.BottomStrips = new List<ClipControl>();
            this.SectionPanel10 = new StackPanel();
            this.SectionPanel10.Orientation = Orientation.Vertical;
            // 0.3.1 캔버스
            Canvas cv = new Canvas();
            cv.Height = 22;
            cv.Margin = new Thickness(0, 1, 2, 1);
            this.SectionPanel10.Children.Add(cv);
            // 0.3.2 경로 이미지
            Image img = ItemKind.XGI3eyJ69r(AttributeNames.JtGReepmo);
            img.Stretch = Stretch.Uniform;
            img.AllowDrop = true;
            img.Drop += new DragEventHandler(Boh3Ji6jEg);
            this.ThirdIcon = img;
            this.ThirdIconSource = img.Source;
            Border bd8 = new Border();
            bd8.Width = 22;
            bd8.Height = 22;
            bd8.Child = img;
            LayoutHelper.PlaceAt(cv, bd8, new Point(2, 0));

            // 0.3.3 제목
            if (ItemKind.IsLooping)
            {
                ScalableItem tb1 = new ScalableItem(ItemKind.BlockKind.Title, PropertyPaths.LookupKeyField(AttributeNames.yx), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
                tb1.Name = AttributeNames.yx;
                tb1.Margin = new Thickness(0, 0, 0, 3);
                this.SectionPanel10.Children.Add(tb1);
                AddStripRow(tb1, this.BottomStrips);
                // FifthPanelEntry, like SecondValueRow and FourthPanelEntry, holds this layout's
                // title row only when IsLooping is true.
                this.FifthPanelEntry = tb1;
            }
            // 0.3.4 내용 표시
            ScalableItem tb2 = new ScalableItem(ItemKind.BlockKind.Notice, PropertyPaths.LookupKeyField(AttributeNames.SkasnwxxV), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
            tb2.Name = AttributeNames.SkasnwxxV;
            tb2.Margin = new Thickness(0, 0, 0, 3);
            this.SectionPanel10.Children.Add(tb2);
            AddTimeScale(tb2, this.BottomStrips);
            Panel.SetZIndex(tb2, 1);
            ScalableItem tb3 = new ScalableItem( ItemKind.BlockKind.Notice, PropertyPaths.LookupKeyField(AttributeNames.fNdl86adix), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
            tb3.Name = AttributeNames.fNdl86adix;
            tb3.Margin = new Thickness(0, 0, 0, 3);
            this.SectionPanel10.Children.Add(tb3);
            // BuildBottomLayout fills this panel, and Tag points back to tb3, just as MeasureSeven
            // does in the sorted layout.
            this.MeasureSix = new GroupPanel(new Size(tb3.ContentWidth, 120));
            this.MeasureSix.Tag = tb3;
            BuildBottomLayout(this.MeasureSix, new Size(tb3.ContentWidth, 120));
            tb3.AddChild(this.MeasureSix, new Size(tb3.ContentWidth, 120));
            // 0.3.9 조회수
            ScalableItem tb7 = new ScalableItem( ItemKind.BlockKind.ViewCount, PropertyPaths.LookupKeyField(AttributeNames.yr), this.LastSize.Width, this.AccentBrush.Color, this.fillBrush.Color);
            tb7.Name = AttributeNames.yr;
            tb7.Margin = new Thickness(0, 0, 0, 3);
            this.SectionPanel10.Children.Add(tb7);
            // The layout ends here with no BuildItems call, so BottomStrips holds only what the
            // helpers added.
            AddModeGrid(tb7, this.BottomStrips, ItemKind.BlockKind.Notice);
        }
    }
}
