/*
 * Builds the editing cells and rows of a gauge panel. It creates transform cells and a
 * progress-bar grid filled with clip controls, and it adds columns to summary, detail and icon
 * rows. Each builder wraps a property in an Items.ClipBinding, turns it into a control with
 * CreateControl, and lays the controls out in a Grid with BoardLayout.ClipControl.Arrange. The
 * finished controls go into a list the panel keeps: the caller's strips, SecondGroup or
 * detailAnimations. The row renderers first set a horizontal direction and shared colors. The
 * detail and icon renderers add columns only when the panel passed in is the lastColumn or
 * firstColumn field.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.TextFormatting;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using System.Timers;
using AnimationTimelines;
using App.Strings;
using EditorPages;
using SettingsLookup;
using GroupPanels;
using Items = App.Visuals;

namespace App.Dashboard
{
    internal partial class GaugePanel : EditorPageBase
    {
        /// <summary>
        /// Returns a 30x18 gray cell titled b, whose body holds the controls for the transform
        /// named by b. The same controls are also appended to strips so the caller can reach them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        EditorPageBase BuildTransformCell(Size a, List<BoardLayout.ClipControl> strips, string b)
        {
            EditorPageBase c = new EditorPageBase(new Size(30, 18));
            c.Background = Brushes.Gray;
            c.Margin = new Thickness(1, 0, 1, 0);
            c.SetTitle(b);

            // Controls are collected locally first so they can be arranged into this cell's grid
            // before being handed to the caller's list.
            List<BoardLayout.ClipControl> animstrips = new List<BoardLayout.ClipControl>();

            // Each control gets half the given width and a fixed height of 20, so a width of 200
            // gives 100x20 controls, two to a row across the two columns.
            Size sz = new Size(a.Width / 2, 20);
            Grid g = new Grid();
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.Margin = new Thickness(0, 0, 0, 2);
            g.Height = 45;

            // Each branch runs only when b equals the looked-up key for one transform kind, and it
            // adds one grid row per control. A title that matches no key leaves the grid with no
            // rows and adds nothing to strips.
            if( b == PropertyPaths.LookupKeyField(AttributeNames.Translate) )
            {
                g.RowDefinitions.Add(new RowDefinition());
                g.RowDefinitions.Add(new RowDefinition());
                // The X and Y offsets both run from -10000 to 10000, and their labels come from
                // the text catalog rather than the key lookup.
                Items.ClipBinding i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, TranslateTransform.XProperty, TextCatalog.GetString(42802), -10000, 10000, sz);
                animstrips.Add(CreateControl(i));
                i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, TranslateTransform.YProperty, TextCatalog.GetString(42808), -10000, 10000, sz);
                animstrips.Add(CreateControl(i));
            }

            if (b == PropertyPaths.LookupKeyField(AttributeNames.Rotate))
            {
                g.RowDefinitions.Add(new RowDefinition());
                // Rotation needs only one row, with the angle allowed from -36000 to 36000.
                Items.ClipBinding i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, RotateTransform.AngleProperty, PropertyPaths.LookupKeyField(AttributeNames.RotateAngle), -36000, 36000, sz);
                animstrips.Add(CreateControl(i));
            }
            if (b == PropertyPaths.LookupKeyField(AttributeNames.Scale))
            {
                g.RowDefinitions.Add(new RowDefinition());
                g.RowDefinitions.Add(new RowDefinition());
                Items.ClipBinding i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, ScaleTransform.ScaleXProperty, PropertyPaths.LookupKeyField(AttributeNames.ScaleX), -10, 10, sz);
                // Scale factors run from -10 to 10 in steps of 0.05, a finer step than the other
                // transforms use.
                i.Step = 0.05;
                animstrips.Add(CreateControl(i));
                i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, ScaleTransform.ScaleYProperty, PropertyPaths.LookupKeyField(AttributeNames.ScaleY), -10, 10, sz);
                i.Step = 0.05;
                animstrips.Add(CreateControl(i));
            }
            if (b == PropertyPaths.LookupKeyField(AttributeNames.Skew))
            {
                g.RowDefinitions.Add(new RowDefinition());
                g.RowDefinitions.Add(new RowDefinition());
                Items.ClipBinding i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, SkewTransform.AngleXProperty, PropertyPaths.LookupKeyField(AttributeNames.SkewX), -5000, 5000, sz);
                animstrips.Add(CreateControl(i));
                i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, SkewTransform.AngleYProperty, PropertyPaths.LookupKeyField(AttributeNames.SkewY), -5000, 5000, sz);
                animstrips.Add(CreateControl(i));
            }
            if (b == PropertyPaths.LookupKeyField(AttributeNames.RotateCenter))
            {
                g.RowDefinitions.Add(new RowDefinition());
                g.RowDefinitions.Add(new RowDefinition());
                // The rotation center runs from 0 to 1 in 0.05 steps, which gives 21 positions per
                // axis.
                Items.ClipBinding i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, RotateTransform.CenterXProperty, PropertyPaths.LookupKeyField(AttributeNames.CenterX), 0, 1, sz);
                i.Step = 0.05;
                animstrips.Add(CreateControl(i));
                i = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, RotateTransform.CenterYProperty, PropertyPaths.LookupKeyField(AttributeNames.CenterY), 0, 1, sz);
                i.Step = 0.05;
                animstrips.Add(CreateControl(i));
            }

            // The controls are arranged into the grid first, then shared with the caller, so both
            // hold the same instances.
            BoardLayout.ClipControl.Arrange(g, animstrips, a);
            strips.AddRange(animstrips);               
            c.Body = g;
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void BuildProgressBar(Canvas q, Size a)
        {
            // Takes 12 off the width before splitting it. A width of 212 becomes 200, and each of
            // the two controls gets 100 by the full height.
            a = new Size(a.Width - 12, a.Height);
            Size szblknsz = new Size(a.Width / 2, a.Height);
            Grid g = new Grid();
            // Two rows of height a.Height plus 2 units of spacing.
            g.Height = a.Height * 2 + 2;
            g.Margin = new Thickness(0, 0, 0, 2);
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.RowDefinitions.Add(new RowDefinition());
            g.RowDefinitions.Add(new RowDefinition());
            // The grid is placed on the canvas at offset (10,24).
            LayoutHelper.Place(q, g, new Point(10, 24));

            // The horizontal control binds to a key formed by joining the bar-path and bar-X keys,
            // and it ranges from 1 to 1000 in steps of 1.
            Items.ClipBinding radarmotion = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, App.Tree.ItemKind.ClipDirection.LeftToRight, PropertyPaths.LookupKeyField(AttributeNames.BarPath) + PropertyPaths.LookupKeyField(AttributeNames.BarX), szblknsz);
            radarmotion.SetRange(1, 1000, 1, false);
            List<BoardLayout.ClipControl> strips = new List<BoardLayout.ClipControl>();
            strips.Add(CreateControl(radarmotion));
            // The vertical control uses the bar-Y key alone and ranges from 0 to 500.
            radarmotion = new Items.ClipBinding(App.Tree.ItemKind.ClipKind.Transform, App.Tree.ItemKind.ClipDirection.TopToBottom, PropertyPaths.LookupKeyField(AttributeNames.BarY), szblknsz);
            radarmotion.SetRange(0, 500, 1, false);
            strips.Add(CreateControl(radarmotion));

            BoardLayout.ClipControl.Arrange(g, strips, a);
            // The controls go into SecondGroup, the same list RenderSummaryRow passes to
            // AddSummaryClips.
            SecondGroup.AddRange(strips);
            // The grid is kept in rootGrid and starts hidden.
            rootGrid = g;
            rootGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Gives a group panel a single animated summary column and attaches the SecondGroup clips
        /// to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RenderSummaryRow(GroupPanel a, Size b)
        {
            a.Direction = GroupPanel.LayoutDirection.Horizontal;
            a.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);
            EditorPageBase colFirst = a.AddColumn(App.Tree.ItemKind.StripKind.Animated, PropertyPaths.LookupKeyField(AttributeNames.Summary), b);
            // The header width of 45 is fixed and does not depend on b.
            colFirst.Header().Width = 45;

            AddSummaryClips(
                colFirst,SecondGroup, b);
            // The summary column is selected right after it is built.
            a.Select(a.Columns[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RenderDetailRows(GroupPanel a, Size b)
        {
            a.Direction = GroupPanel.LayoutDirection.Horizontal;
            a.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);
            
            // Columns are added only for the panel held in lastColumn. Any other panel just gets
            // its direction and colors set.
            if (a == lastColumn)
            {
                // Columns appear in the order they are added: number, symbol, line, format and the
                // two special columns. Their header widths are fixed at 32, 38, 27, 36, 39 and 40.
                EditorPageBase colFirst = a.AddColumn(App.Tree.ItemKind.StripKind.Number, PropertyPaths.LookupKeyField(AttributeNames.Number), b);
                colFirst.Header().Width = 32;

                EditorPageBase colfmtSymbol = a.AddColumn(App.Tree.ItemKind.StripKind.Symbol, PropertyPaths.LookupKeyField(AttributeNames.Symbol), b);
                colfmtSymbol.Header().Width = 38;

                EditorPageBase colLine = a.AddColumn(App.Tree.ItemKind.StripKind.Animated, PropertyPaths.LookupKeyField(AttributeNames.Line), b);
                colLine.Header().Width = 27;

                // Detail animations are attached to the line column as soon as it exists, before
                // the format column is added.
                AddDetailClips(
                    colLine, detailAnimations, b);
                
                EditorPageBase colFmt = a.AddColumn(App.Tree.ItemKind.StripKind.Format, PropertyPaths.LookupKeyField(AttributeNames.Format), b);
                colFmt.Header().Width = 36;
                
                EditorPageBase colSpecial1 = a.AddColumn(App.Tree.ItemKind.StripKind.Special1, PropertyPaths.LookupKeyField(AttributeNames.Special1), b);
                colSpecial1.Header().Width = 39;

                EditorPageBase colSpecial2 = a.AddColumn(App.Tree.ItemKind.StripKind.Special2, PropertyPaths.LookupKeyField(AttributeNames.Special2), b);
                colSpecial2.Header().Width = 40;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RenderIconRow(GroupPanel a, Size b)
        {
            a.Direction = GroupPanel.LayoutDirection.Horizontal;
            a.SetColors(Brushes.LightSteelBlue, fillBrush, outlineBrush);

            // Columns are added only for the panel held in firstColumn.
            if(a == firstColumn)
            {
                EditorPageBase colFirst = a.AddColumn(App.Tree.ItemKind.StripKind.Number, PropertyPaths.LookupKeyField(AttributeNames.Number), b);
                // Each icon column takes a button built from a tool icon, two sizes and three
                // brushes. The last AddIconColumn argument, 22, is the same for every icon column.
                Controls.ArrowButton wx = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.fullevel, new Size(14, 14), new Size(14, 14), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                EditorPageBase z = a.AddIconColumn(App.Tree.ItemKind.StripKind.siglevel, wx, b, 22);
                // Assumes the icon column's body is a Grid. Any other body type makes the cast
                // throw InvalidCastException.
                Grid rssiCell = (Grid)z.Body;

                // A fixed 20-unit column is appended to this cell's grid.
                ColumnDefinition _overrideS = new ColumnDefinition();
                _overrideS.Width = new GridLength(20);
                rssiCell.ColumnDefinitions.Add(_overrideS);

                Controls.ArrowButton l1st01Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.slenthlevel, new Size(12, 16), new Size(12, 14), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.AccentColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                // z is reassigned for each icon column, and only the last three returned pages are
                // used further.
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.snrlevel, l1st01Bar, b, 22);
                Controls.ArrowButton l2nd01Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.currlevel, new Size(12, 16), new Size(12, 14), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.currlevel, l2nd01Bar, b, 22);

                Controls.ArrowButton l3rd01Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.ambienlevel, new Size(12, 16), new Size(10, 14), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.HighlightColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.aisnRlev, l3rd01Bar, b, 22);
                
                Controls.ArrowButton l4th01Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.clockevel, new Size(14, 14), new Size(14, 14), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.HighlightColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.sarlevel, l4th01Bar, b, 22);

                Controls.ArrowButton l5th01Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.alarmlevel, new Size(14, 14), new Size(14, 14), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.HighlightColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.cTScurrlev, l5th01Bar, b, 22);

                Controls.ArrowButton l6th04Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.maxTimElev, new Size(14, 16), new Size(14, 12), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.HighlightColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.cxScurrlev, l6th04Bar, b, 22);
                // This cell is split into a 4x4 grid whose columns are each a quarter of b.Width,
                // truncated to int. A width of 90 gives four columns of 22, totaling 88.
                Grid summCell = (Grid)z.Body;
                int cols4Grid = 4;
                int rows4Grid = 4;
                int[] colWidths = new int[] { (int)b.Width / 4, (int)b.Width / 4, (int)b.Width / 4, (int)b.Width / 4 };
                LayoutHelper.SplitGrid(summCell, cols4Grid, rows4Grid, colWidths);

                Controls.ArrowButton l7th04Bar = new Controls.ArrowButton(Controls.ArrowButton.ToolIcon.txScurrlev, new Size(14, 16), new Size(14, 12), new SolidColorBrush(App.Tree.ItemKind.BaseColor), new SolidColorBrush(App.Tree.ItemKind.HighlightColor), new SolidColorBrush(App.Tree.ItemKind.EdgeColor));
                // The next cell is split the same way into four equal quarter-width columns and
                // four rows.
                z = a.AddIconColumn(App.Tree.ItemKind.StripKind.rxScurrlev, l7th04Bar, b, 22);
                Grid retrvCell = (Grid)z.Body;
                int cols4Gridl = 4;
                int rows4Gridl = 4;
                int[] colWidthsl = new int[] { (int)b.Width / 4, (int)b.Width / 4, (int)b.Width / 4, (int)b.Width / 4 };
                LayoutHelper.SplitGrid(retrvCell, cols4Gridl, rows4Gridl, colWidthsl);
            }
        }
    }
}
