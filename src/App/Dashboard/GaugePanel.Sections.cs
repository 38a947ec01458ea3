/*
 * Builds the stacked editor sections of this page; each builder makes a fresh vertical StackPanel
 * and fills it with ScalableItem rows. Each row is created from a block kind, a lookup key,
 * LastSize.Width and two brush colours, then named, given a 3-unit bottom margin and added to the
 * stack before a helper fills its content. Most builders also start a new List<ClipControl>, and
 * the helpers add their ClipControls to it with Changed routed to OnClipChanged. Ruler, meter and
 * section controllers report through OnRulerChanged, OnMeterChanged and OnSectionChanged instead.
 * LastSize and the brushes must be set before any builder runs, and running a builder again
 * replaces its panel, list and fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using App.Strings;
using App.Tree;
using App.Visuals;
using BoardLayout;
using ScalableBlocks;
using SettingsLookup;
using Rulers;
using StripControls;
using GroupPanels;

namespace App.Dashboard
{
    internal partial class GaugePanel : EditorPages.EditorPageBase
    {
        /// <summary>
        /// Fills SectionPanel07 with Color-kind rows in this order: an optional header, slider,
        /// video, grid and ruler. Properties and group rows follow, but they are created with
        /// BlockKind.String rather than Color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildPrimarySection()
        {
            // FourthGroup is replaced rather than cleared, so controls from an earlier build drop
            // out of the list, though their event handlers stay attached.
            FourthGroup = new List<ClipControl>();
            SectionPanel07 = new StackPanel();
            SectionPanel07.Orientation = Orientation.Vertical;

            ScalableItem item;
            // The header row exists only when ItemKind.IsLooping is true. EighthPanelEntry is
            // assigned only in that branch, so otherwise it keeps whatever value it already had.
            if (ItemKind.IsLooping)
            {
                item = new ScalableItem(ItemKind.BlockKind.Color, PropertyPaths.LookupKeyField(AttributeNames.Header), LastSize.Width, AccentBrush.Color, fillBrush.Color);
                item.Name = AttributeNames.Header;
                item.Margin = new Thickness(0, 0, 0, 3);
                SectionPanel07.Children.Add(item);
                AddStripRow(item, FourthGroup);
                EighthPanelEntry = item;
            }

            //01
            item = new ScalableItem(ItemKind.BlockKind.Color, PropertyPaths.LookupKeyField(AttributeNames.Slider), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Slider;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel07.Children.Add(item);
            AddSliderStrip(item, FourthGroup);

            //02
            item = new ScalableItem(ItemKind.BlockKind.Color, PropertyPaths.LookupKeyField(AttributeNames.Video), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Video;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel07.Children.Add(item);
            AddVideoStrip(item, FourthGroup);

            //03
            item = new ScalableItem(ItemKind.BlockKind.Color, PropertyPaths.LookupKeyField(AttributeNames.Grid), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Grid;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel07.Children.Add(item);
            AddTitledGrid(item, FourthGroup);

            //04
            item = new ScalableItem(ItemKind.BlockKind.Color, PropertyPaths.LookupKeyField(AttributeNames.Ruler), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            // The ruler row is the only row in this builder that sets its indent explicitly.
            item.SetIndent(0);
            item.Name = AttributeNames.Ruler;
            item.Margin = new Thickness(0, 0, 0, 3);
            // The ruler helper is sized from the full LastSize.Width rather than the item's
            // ContentWidth, for example 400 by 150 when LastSize.Width is 400. The content height
            // is then read back from PrimaryBinding.Height instead of being fixed at 150.
            PrimaryBinding = new EqualityHelper(new System.Windows.Size(LastSize.Width, 150));
            item.SetContent(PrimaryBinding, new System.Windows.Size(LastSize.Width, PrimaryBinding.Height));
            SectionPanel07.Children.Add(item);
            // The ruler is not added to FourthGroup, so code that walks that list never reaches
            // it; its updates arrive only through OnRulerChanged.
            PrimaryBinding.RulerChanged += new EqualityHelper.RulerHandler(OnRulerChanged);

            //05
            item = new ScalableItem(ItemKind.BlockKind.String, PropertyPaths.LookupKeyField(AttributeNames.Properties), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Properties;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel07.Children.Add(item);
            AddPropertyGrid(item, FourthGroup);

            //06
            item = new ScalableItem(ItemKind.BlockKind.String, PropertyPaths.LookupKeyField(AttributeNames.Group), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Group;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel07.Children.Add(item);
            // The group panel is sized to the row's content width by 100, and BuildSection
            // receives it together with the row and FourthGroup.
            MeasureThree = new GroupPanel(new Size(item.ContentWidth, 100));
            BuildSection(MeasureThree, item, FourthGroup);
        }

        /// <summary>
        /// Mirrors BuildPrimarySection for SectionPanel08, FifthGroup, NinthPanelEntry and
        /// SecondaryBinding, using BlockKind.Size for every row. It also inserts an actions row
        /// between properties and group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildSecondarySection()
        {
            FifthGroup = new List<ClipControl>();
            SectionPanel08 = new StackPanel();
            SectionPanel08.Orientation = Orientation.Vertical;

            ScalableItem item;
            if (ItemKind.IsLooping)
            {
                item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Header), LastSize.Width, AccentBrush.Color, fillBrush.Color);
                item.Name = AttributeNames.Header;
                item.Margin = new Thickness(0, 0, 0, 3);
                SectionPanel08.Children.Add(item);
                AddStripRow(item, FifthGroup);
                NinthPanelEntry = item;
            }

            //01
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Slider), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Slider;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel08.Children.Add(item);
            AddSliderStrip(item, FifthGroup);

            //02
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Video), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Video;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel08.Children.Add(item);
            AddVideoStrip(item, FifthGroup);

            //03
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Grid), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Grid;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel08.Children.Add(item);
            AddTitledGrid(item, FifthGroup);

            //04
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Ruler), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.SetIndent(0);
            item.Name = AttributeNames.Ruler;
            item.Margin = new Thickness(0, 0, 0, 3);
            // Both ruler helpers send their changes to the same OnRulerChanged handler, so that
            // handler serves the primary and secondary sections alike.
            SecondaryBinding = new EqualityHelper(new System.Windows.Size(LastSize.Width, 150));
            item.SetContent(SecondaryBinding, new System.Windows.Size(LastSize.Width, SecondaryBinding.Height));
            SectionPanel08.Children.Add(item);
            SecondaryBinding.RulerChanged += new EqualityHelper.RulerHandler(OnRulerChanged);

            //05
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Properties), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Properties;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel08.Children.Add(item);
            AddPropertyGrid(item, FifthGroup);

            //06
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Actions), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Actions;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel08.Children.Add(item);
            // The meter item is built 100 high but placed in a 120-high content area. It gets the
            // fill and outline brushes themselves, not their colours, and like the ruler it stays
            // out of FifthGroup.
            ActionHost = new ValueItem(new Size(item.ContentWidth, 100), fillBrush, outlineBrush);
            item.SetContent(ActionHost, new Size(item.ContentWidth, 120));
            ActionHost.MeterChanged += new ValueItem.MeterHandler(OnMeterChanged);

            //07
            item = new ScalableItem(ItemKind.BlockKind.Size, PropertyPaths.LookupKeyField(AttributeNames.Group), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Group;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel08.Children.Add(item);
            // MeasureFour plays the same part here that MeasureThree plays in the primary section.
            MeasureFour = new GroupPanel(new Size(item.ContentWidth, 100));
            BuildSection(MeasureFour, item, FifthGroup);
        }

        /// <summary>
        /// Builds a Boolean-kind section with two rows, properties through AddClipStrip and timing
        /// through AddTimeScale, collected in SectionRows11 and SectionPanel12. It never creates a
        /// header row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildTertiarySection()
        {
            SectionRows11 = new List<ClipControl>();
            SectionPanel12 = new StackPanel();
            SectionPanel12.Orientation = Orientation.Vertical;

            ScalableItem item;

            //01
            item = new ScalableItem(ItemKind.BlockKind.Boolean, PropertyPaths.LookupKeyField(AttributeNames.Properties), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Properties;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel12.Children.Add(item);
            AddClipStrip(item, SectionRows11);

            //02
            item = new ScalableItem(ItemKind.BlockKind.Boolean, PropertyPaths.LookupKeyField(AttributeNames.Timing), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Timing;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel12.Children.Add(item);
            // SectionRows11 is not SixthGroup, so AddTimeScale places and lists both the
            // visibility control and the duration control here.
            AddTimeScale(item, SectionRows11);
        }

        /// <summary>
        /// Builds a Double-kind section with slider, preview and timing rows, collected in
        /// SixthGroup and SectionPanel13.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildQuaternarySection()
        {
            SixthGroup = new List<ClipControl>();
            SectionPanel13 = new StackPanel();
            SectionPanel13.Orientation = Orientation.Vertical;

            ScalableItem item;

            item = new ScalableItem(ItemKind.BlockKind.Double, PropertyPaths.LookupKeyField(AttributeNames.Slider), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Slider;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel13.Children.Add(item);
            AddSliderStrip(item, SixthGroup);

            //02
            item = new ScalableItem(ItemKind.BlockKind.Double, PropertyPaths.LookupKeyField(AttributeNames.Properties), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Properties;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel13.Children.Add(item);
            AddPreviewStrip(item, SixthGroup);

            item = new ScalableItem(ItemKind.BlockKind.Double, PropertyPaths.LookupKeyField(AttributeNames.Timing), LastSize.Width, AccentBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Timing;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel13.Children.Add(item);
            // Passing SixthGroup makes AddTimeScale skip placing the visibility control, so this
            // timing row shows only the duration control at y 30.
            AddTimeScale(item, SixthGroup);
        }

        /// <summary>
        /// Builds a List-kind section holding a single row. That row passes outlineBrush.Color
        /// where the other builders pass AccentBrush.Color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildQuinarySection()
        {
            SectionRows13 = new List<ClipControl>();
            SectionPanel14 = new StackPanel();
            SectionPanel14.Orientation = Orientation.Vertical;

            ScalableItem item;

            item = new ScalableItem(ItemKind.BlockKind.List, PropertyPaths.LookupKeyField(AttributeNames.Properties), LastSize.Width, outlineBrush.Color, fillBrush.Color);
            item.Name = AttributeNames.Properties;
            item.Margin = new Thickness(0, 0, 0, 3);
            SectionPanel14.Children.Add(item);


            // The clip is bound to PathFigure.SegmentsProperty with the Points_Path kind. The same
            // 700-unit height is given to the binding and to SetContent so that the editor and its
            // host area match.
            ClipBinding binding = new ClipBinding(ItemKind.ClipKind.Points_Path,
                PathFigure.SegmentsProperty, new Size(item.ContentWidth, 700));
            ClipControl clip = new ClipControl(binding);
            clip.Margin = new Thickness(0, 1, 0, 1);
            clip.Changed += new ClipControl.ClipChangedHandler(OnClipChanged);
            // This clip also routes Activated to OnClipActivated; no other clip built in this file
            // subscribes to Activated.
            clip.Activated += new ClipControl.ClipChangedHandler(OnClipActivated);
            item.SetContent(clip, new Size(item.ContentWidth, 700));
            SectionRows13.Add(clip);
        }

        /// <summary>
        /// Builds no rows of its own: it hands SectionPanel15 and LastSize to a CountFormula, which
        /// is kept in ViewContext and reports section changes to OnSectionChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildSectionController()
        {
            SectionPanel15 = new StackPanel();
            SectionPanel15.Orientation = Orientation.Vertical;

            ViewContext = new CountFormula(SectionPanel15, LastSize);
            ViewContext.SectionChanged += new CountFormula.SectionHandler(OnSectionChanged);
        }

        #region ExtFunc

        /// <summary>
        /// Lays out timing controls on a Canvas at fixed offsets. Each control is ContentWidth /
        /// 1.5 wide by 20 high, so a content width of 300 gives 200 by 20.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTimeScale(ScalableItem item, List<ClipControl> strips)
        {
            Size bnnSize = new Size(item.ContentWidth / 1.5, 20);
            System.Windows.Controls.Canvas cvsPnn = new System.Windows.Controls.Canvas();

            // Visibility is edited through an Online-kind clip with range 0 to 100 and a trailing
            // true flag; duration below is limited to 1 through 999999.
            ClipBinding binding = new ClipBinding(ItemKind.ClipKind.Online, UIElement.VisibilityProperty, PropertyPaths.LookupKeyField(AttributeNames.Visibility), 0,
                100, bnnSize, true);
            ClipControl clip = new ClipControl(binding);
            clip.Margin = new Thickness(0, 1, 0, 1);
            clip.Changed += new ClipControl.ClipChangedHandler(OnClipChanged);
            // This is a reference comparison with the SixthGroup field. For that list the
            // visibility clip is still created and has its Changed handler attached, but it is
            // neither placed on the canvas nor listed.
            if (strips != SixthGroup)
            {
                ItemKind.PlaceOnCanvas(cvsPnn, clip, new Point(0, 5));
                strips.Add(clip);
            }

            binding = new ClipBinding(ItemKind.ClipKind.Int, Timeline.DurationProperty, PropertyPaths.LookupKeyField(AttributeNames.Duration),
                1, 999999, bnnSize);
            clip = new ClipControl(binding);
            clip.Margin = new Thickness(0, 1, 0, 1);
            clip.Changed += new ClipControl.ClipChangedHandler(OnClipChanged);
            // The duration control sits at y 30, 25 units below the visibility control's y 5, so
            // the two do not overlap when both are shown.
            ItemKind.PlaceOnCanvas(cvsPnn, clip, new Point(0, 30));
            strips.Add(clip);

            // A Canvas does not take its size from its children, so the height is set explicitly
            // and matched by the 200-high content size passed to SetContent.
            cvsPnn.Height = 200;
            item.SetContent(cvsPnn, new Size(item.ContentWidth, 200));
        }

        /// <summary>
        /// Fills a header row with one Column_WOStorno clip that has no target element. The binding
        /// is sized 115 high but the content area is 100 high.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddStripRow(ScalableItem item, List<ClipControl> strips)
        {
            ClipBinding binding = new ClipBinding(ItemKind.ClipKind.Column_WOStorno,
                new Size(item.ContentWidth, 115), (UIElement)null);
            ClipControl clip = new ClipControl(binding);
            clip.Margin = new Thickness(0, 1, 0, 1);
            clip.Changed += new ClipControl.ClipChangedHandler(OnClipChanged);
            strips.Add(clip);
            item.SetContent(clip, new Size(item.ContentWidth, 100));
            // This is the only helper in this file that calls Refresh after SetContent.
            item.Refresh();
        }

        #endregion
    }
}
