/*
 * Builds part of a WPF panel in code: buttons, images, a label and a drop target are created on
 * the canvas DRg8hYg4c3, and each gets its tooltip and mouse or drag handlers. cUA2oHwWi places
 * the always-present controls and then calls wYVSUl5fK. wYVSUl5fK fills the sub-canvas s5rGLSJa22,
 * which starts hidden, and a 2×2 grid of two value items. Several controls are created in
 * overlapping pairs or stacks at the same point, with only one left visible. Both methods store
 * many controls in fields and read the fields DRg8hYg4c3, V4s8ZMbEjd, aht, r2yGB32VxC, ahu,
 * PBn8Kr8S3W and ahn, so those must be set before cUA2oHwWi runs.
 */
namespace rTvxtu3tnRujr3rxvuu
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using jc7nv5gFF4o6PZyUMU3;
    using TbwoSoc18K8cI5fyFS2;
    using RIZUSU8 = RIZUSU8NA2RBuybkgc3.rxC6fu8656G79jMSjoq;

    internal partial class loagFG3rleclFYJ03y7 : sJXEYEuAnRmAJsnyLV.mbZtkn1X6hpdK9pMHk
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cUA2oHwWi()
        {
            Image image1;
            bxmWMFg2IqVNXA1SI1l rlel;
            bxmWMFg2IqVNXA1SI1l rlel2;
            // image1 and rlel are reused for several controls in turn; each control stays
            // reachable through its parent canvas, its handler wiring or a field it is stored in.
            image1 = RIZUSU8.si(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.pnKrCfy1G);
            image1.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.fTp4UicZKD);
            image1.MouseLeftButtonUp += new MouseButtonEventHandler(this.uaYk5YjkUM);
            RIZUSU8.sj(this.DRg8hYg4c3, image1, new Point(5.0, 2.0));
            // The second image, at x = 25, is created and wired only when btEkbYfS8A is true;
            // otherwise that spot is left empty.
            bool flag2 = RIZUSU8.btEkbYfS8A;
            if (flag2)
            {
                image1 = RIZUSU8.si(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.dtysBVRre);
                image1.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.qYFkfFIe48);
                image1.MouseLeftButtonUp += new MouseButtonEventHandler(this.AWxkuV1KvI);
                RIZUSU8.sj(this.DRg8hYg4c3, image1, new Point(25.0, 2.0));
            }
            TextBlock block3 = new TextBlock();
            block3.Text = k15bcPcCsGE0laQQjU6.bmq(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.xk);
            block3.FontSize = 12.0;
            block3.Foreground = new SolidColorBrush(RIZUSU8.HFTkZb2uS0);
            RIZUSU8.sj(this.DRg8hYg4c3, block3, new Point(90.0, 2.0));
            // The label is kept in he78gX1Ci4 so it can still be reached once this method returns.
            this.he78gX1Ci4 = block3;
            // The bxmWMFg2IqVNXA1SI1l controls all share the same three brushes. They differ in
            // their pNu8VogUCNm218SOFfF kind and in their outer and inner sizes (here 18×18 and
            // 12×10).
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.xSF8gumk6F, new Size(18.0, 18.0), new Size(12.0, 10.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            sbgWPZ3YWg0Xh94N7r.MEytfSOyEMnWHaFXEJ.KZigjNAyx(this.DRg8hYg4c3, rlel, new Point(50.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.yCsEmVfup);
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.PmZAbmIRtg, new Size(18.0, 18.0), new Size(12.0, 10.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            sbgWPZ3YWg0Xh94N7r.MEytfSOyEMnWHaFXEJ.KZigjNAyx(this.DRg8hYg4c3, rlel, new Point(70.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.aie);
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.uFG8ePvkV3, new Size(18.0, 20.0), new Size(12.0, 14.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            // The x position depends on V4s8ZMbEjd.Width, so it keeps this control 30 units in
            // from that width. For example, a width of 200 puts it at x = 170.
            sbgWPZ3YWg0Xh94N7r.MEytfSOyEMnWHaFXEJ.KZigjNAyx(this.DRg8hYg4c3, rlel, new Point(this.V4s8ZMbEjd.Width - 30.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.Iik61qfDI);
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.mOK9cgxFnK);
            image1 = RIZUSU8NA2RBuybkgc3.rxC6fu8656G79jMSjoq.si(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.c8LvuNY1HM);
            // This x position is measured from DRg8hYg4c3.Width instead (minus 55). The height is
            // set to 30 after the image has been placed.
            RIZUSU8.sj(this.DRg8hYg4c3, image1, new Point(this.DRg8hYg4c3.Width - 55.0, 20.0));
            image1.Height = 30.0;
            this.i108IjpV4A = image1;
            // AllowDrop must be true for WPF to raise the four drag events wired below on this
            // image.
            this.i108IjpV4A.AllowDrop = true;
            this.i108IjpV4A.DragEnter += new DragEventHandler(this.C1saMLaVW);
            this.i108IjpV4A.DragLeave += new DragEventHandler(this.cXx0AXdwi);
            this.i108IjpV4A.DragOver += new DragEventHandler(this.b3QQQJpZ5);
            this.i108IjpV4A.Drop += new DragEventHandler(this.cCNLuUuK1);
            rlel2 = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.Rld8MCm3Gi, new Size(18.0, 18.0), new Size(14.0, 14.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.DRg8hYg4c3, rlel2, new Point(4.0, 29.0));
            rlel2.MouseLeftButtonUp += new MouseButtonEventHandler(this.i9FT4yLbq);
            rlel2.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.PCXkbKm2A3);
            // IvtGZ9UqjC and ahv are placed at the same point (25, 28) and share the press handler
            // qkynd5Js3. ahv starts hidden, so IvtGZ9UqjC is the one shown at first, and whichever
            // is visible takes the click.
            this.IvtGZ9UqjC = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.P01plU8RSE, new Size(18.0, 18.0), new Size(12.0, 11.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.DRg8hYg4c3, this.IvtGZ9UqjC, new Point(25.0, 28.0));
            this.IvtGZ9UqjC.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.YXDkWD54K7);
            // Unlike the other buttons, this pair reacts on MouseLeftButtonDown rather than on
            // button-up.
            this.IvtGZ9UqjC.MouseLeftButtonDown += new MouseButtonEventHandler(this.qkynd5Js3);
            this.ahv = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.ni8MoRD1EI, new Size(20.0, 20.0), new Size(16.0, 16.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            sbgWPZ3YWg0Xh94N7r.MEytfSOyEMnWHaFXEJ.KZigjNAyx(this.DRg8hYg4c3, this.ahv, new Point(25.0, 28.0));
            this.ahv.Visibility = Visibility.Hidden;
            this.ahv.MouseLeftButtonDown += new MouseButtonEventHandler(this.qkynd5Js3);
            this.ahv.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.YXDkWD54K7);
            // Runs last because it reads DRg8hYg4c3 and V4s8ZMbEjd and adds its sub-canvas on top
            // of the controls placed above.
            this.wYVSUl5fK();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void wYVSUl5fK()
        {
            this.s5rGLSJa22 = new Canvas();
            sbgWPZ3YWg0Xh94N7r.MEytfSOyEMnWHaFXEJ.KZigjNAyx(this.DRg8hYg4c3, this.s5rGLSJa22, new Point(50.0, 28.0));
            this.s5rGLSJa22.Visibility = Visibility.Hidden;
            // Four controls of different kinds are stacked at (0, 0) inside the sub-canvas, and
            // only the first (Zr7GMH2IMt) is left visible. All four use the handler PRojUeafR and
            // the same tooltip, so whichever one is shown behaves the same on click. These
            // constructor calls pass four brushes rather than three.
            bxmWMFg2IqVNXA1SI1l rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.j4P8Ujoc4r, new Size(18.0, 18.0), new Size(16.0, 16.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.havk5adAK8), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(0.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.PRojUeafR);
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.e4bsvj7LwW);
            this.Zr7GMH2IMt = rlel;
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.pHRqFHbnrv, new Size(18.0, 18.0), new Size(16.0, 16.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.havk5adAK8), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(0.0, 0.0));
            rlel.Visibility = Visibility.Hidden;
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.PRojUeafR);
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.e4bsvj7LwW);
            this.VsuGYeOLOy = rlel;
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.azn8NcYDQ0, new Size(18.0, 18.0), new Size(16.0, 16.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.havk5adAK8), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(0.0, 0.0));
            rlel.Visibility = Visibility.Hidden;
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.PRojUeafR);
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.e4bsvj7LwW);
            this.p1FGixCuMF = rlel;
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.h8XkHbKRPN, new Size(18.0, 18.0), new Size(16.0, 16.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.havk5adAK8), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(0.0, 0.0));
            rlel.Visibility = Visibility.Hidden;
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.PRojUeafR);
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.e4bsvj7LwW);
            this.d4HGCTajmu = rlel;
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.E6gkzXEpuC, new Size(18.0, 18.0), new Size(14.0, 12.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(20.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.RnhKYawEy);
            this.w9JG5WDGXL = rlel;
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.tVOkUFf6Ri);
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.T9HkCQCRmK, new Size(18.0, 18.0), new Size(14.0, 12.0), new SolidColorBrush(RIZUSU8.rX2kaBcAJS), new SolidColorBrush(RIZUSU8.FoskE3RUTK), new SolidColorBrush(RIZUSU8.Pyfk7c4kGQ));
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(20.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.RnhKYawEy);
            this.MZ5Guh0TUF = rlel;
            // wYdG0QnMRg starts false in the same state in which MZ5Guh0TUF, not w9JG5WDGXL, is
            // the visible one of the pair.
            this.wYdG0QnMRg = false;
            rlel.ToolTip = F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.aed(F0NAfTOXNZ96Ex34dur.OCPV20OsXU31vvHwIp7.gXYsleOwXWYCCWAYLUb.tVOkUFf6Ri);
            this.w9JG5WDGXL.Visibility = Visibility.Hidden;
            // The polygon takes its shape from PBn8Kr8S3W and carries ahn in its Tag, so the aij
            // handler can read that value from the clicked element.
            Polygon element = new Polygon();
            element.Fill = new SolidColorBrush(RIZUSU8.FoskE3RUTK);
            element.Points = this.PBn8Kr8S3W;
            RIZUSU8.sj(this.s5rGLSJa22, element, new Point(40.0, 10.0));
            element.MouseLeftButtonUp += new MouseButtonEventHandler(this.aij);
            element.Tag = this.ahn;
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.xSF8gumk6F, new Size(16.0, 16.0), new Size(12.0, 12.0), this.aht, this.r2yGB32VxC, this.ahu);
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(50.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.X0LcuHT6N);
            this.CDvGd7So9f = rlel;
            rlel = new bxmWMFg2IqVNXA1SI1l(bxmWMFg2IqVNXA1SI1l.pNu8VogUCNm218SOFfF.PmZAbmIRtg, new Size(16.0, 16.0), new Size(12.0, 12.0), this.aht, this.r2yGB32VxC, this.ahu);
            RIZUSU8.sj(this.s5rGLSJa22, rlel, new Point(70.0, 0.0));
            rlel.MouseLeftButtonUp += new MouseButtonEventHandler(this.aif);
            this.o1HGbmXb10 = rlel;
            // Each grid row is 20 high, and each item gets half of V4s8ZMbEjd.Width − 2. For a
            // width of 200 that gives gridSize 198×20 and an item size of 99×20.
            Size gridSize = new Size(this.V4s8ZMbEjd.Width - 2.0, 20.0);
            Size size = new Size(gridSize.Width / 2.0, gridSize.Height);
            Grid grid1 = new Grid();
            // The grid height covers two rows plus one unit: 20 × 2 + 1 = 41.
            grid1.Height = (gridSize.Height * 2.0) + 1.0;
            grid1.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
            grid1.ColumnDefinitions.Add(new ColumnDefinition());
            grid1.ColumnDefinitions.Add(new ColumnDefinition());
            grid1.RowDefinitions.Add(new RowDefinition());
            grid1.RowDefinitions.Add(new RowDefinition());
            // A negative x offset of −40 places the grid left of the sub-canvas origin, which sits
            // at (50, 28) on DRg8hYg4c3.
            sbgWPZ3YWg0Xh94N7r.MEytfSOyEMnWHaFXEJ.KZigjNAyx(this.s5rGLSJa22, grid1, new Point(-40.0, 22.0));
            // The first item's text joins two strings from bmq. Both items are given the same bn
            // value and the same m0c8U2Vnv arguments (1, 1000, 1, false), but different
            // fhOg1Y8bWypwXRxFv7n items (Item6 and Item87).
            af.GRwumFrbmGBNLtC4MtQ b = new af.GRwumFrbmGBNLtC4MtQ(RIZUSU8.bn.ukohOEUxXB, RIZUSU8.fhOg1Y8bWypwXRxFv7n.Item6, k15bcPcCsGE0laQQjU6.bmq(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.teFrG4pKl0) + k15bcPcCsGE0laQQjU6.bmq(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.zc), size);
            b.m0c8U2Vnv(1d, 1000d, 1d, false);
            l6KvVjrjg3jSfB1ZukH.cl item = new l6KvVjrjg3jSfB1ZukH.cl(b);
            List<l6KvVjrjg3jSfB1ZukH.cl> list1 = new List<l6KvVjrjg3jSfB1ZukH.cl>();
            list1.Add(item);
            b = new af.GRwumFrbmGBNLtC4MtQ(RIZUSU8.bn.ukohOEUxXB, RIZUSU8.fhOg1Y8bWypwXRxFv7n.Item87, k15bcPcCsGE0laQQjU6.bmq(cMfuyxOdQn3CQVp4nQs.hpsgJYOl8gKAZXdS3nE.LTHGxKfZ35), size);
            b.m0c8U2Vnv(1d, 1000d, 1d, false);
            item = new l6KvVjrjg3jSfB1ZukH.cl(b);
            list1.Add(item);
            // IVjkliN7fP receives the grid, both wrapped items in list order and the full
            // gridSize; the grid's two columns and two rows are defined above.
            l6KvVjrjg3jSfB1ZukH.cl.IVjkliN7fP(grid1, list1, gridSize);
            // The item list and the grid are kept in fields, and the grid starts hidden
            // independently of its parent canvas.
            this.bScGD72LAo = list1;
            this.i9hGQRjied = grid1;
            this.i9hGQRjied.Visibility = Visibility.Hidden;
        }
    }
}
