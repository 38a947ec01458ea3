/*
 * Fills the caller's list with one ClipControl per ClipBinding, appending them in a fixed order,
 * and then makes a placement pass over every entry in that list. Each binding is built from four
 * things: a ClipKind (Number, Choice, Toggle or Color), a ClipDirection, a property key from
 * PropertyPaths.LookupKeyField, and a size. That size is usually sz2, which is derived from the
 * incoming sz. Number bindings get their range either from the constructor overload that takes two
 * numbers or from a later SetBounds call. The final loop picks the arguments for ClipControl.Place
 * by each control's ClipDirection, so the ClipDirection also decides layout.
 */
using System.Collections.Generic;
using System.Windows;
using App.Strings;
using App.Visuals;
using BoardLayout;
using SettingsLookup;
using ToolTips;
using EditorPages;
using ClipKind = App.Tree.ItemKind.ClipKind;
using ClipDirection = App.Tree.ItemKind.ClipDirection;

namespace App.Dashboard
{
    internal partial class GaugePanel : EditorPageBase
    {

        /// <summary>
        /// Appends roughly seventy controls to list and then places every entry, including any the
        /// caller had already added, using sz.Width as the full placement width.
        /// </summary>
        private void BuildItems(List<ClipControl> list, Size sz)
        {
            // Only the Mode choice control is held in this variable, because it needs a tooltip
            // set before it is added; every other control goes straight into the list.
            ClipControl control = null;

            // Size is a struct, so this is a separate copy of the incoming size, and the placement
            // loop reads its Width.
            var Input = sz;
            // Half of the width left after taking off 30 units, with a fixed height of 20. For
            // example, a width of 400 gives (400 - 10 - 20) / 2 = 185. A width under 30 would give
            // a negative value, and the System.Windows.Size constructor throws ArgumentException
            // on negative dimensions.
            var sz2 = new Size((sz.Width - 10 - 20) / 2, 20);
            // The variable binding is reused for every item, so each new ClipBinding replaces the
            // last one once its control has been created.
            ClipBinding binding = new ClipBinding(ClipKind.Number, ClipDirection.Tolerance, PropertyPaths.LookupKeyField(AttributeNames.Tolerance), sz2);
            // The first two arguments give the range 0 to 10; 0.005 and false are passed as the
            // remaining settings. The same pattern repeats for the following numeric items.
            binding.SetBounds(0, 10, 0.005, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.Clearance, PropertyPaths.LookupKeyField(AttributeNames.Clearance), sz2);
            binding.SetBounds(0, 10, 0.005, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.Capacity, PropertyPaths.LookupKeyField(AttributeNames.Capacity), sz2);
            binding.SetBounds(1, 100000, 0.1, false);
            list.Add(CreateControl(binding));


            // This is the only binding here created with a null property key instead of a
            // LookupKeyField result.
            binding = new ClipBinding(ClipKind.Choice, ClipDirection.Mode, null, sz2);
            // Enabled and row/span are set here before CreateControl receives the binding. The
            // result-field bindings further down set them only after their control is created.
            binding.IsEnabled = true;
            binding.SetRowAndSpan(0, 2, 1);
            control = CreateControl(binding);
            // The tooltip comes from ToolTipStrings using the Mode key; no other control in this
            // method gets a tooltip.
            control.SetToolTip(ToolTipStrings.GetMessage(ToolTipStrings.ToolTipKey.Mode));
            list.Add(control);


            binding = new ClipBinding(ClipKind.Number, ClipDirection.Spacing, PropertyPaths.LookupKeyField(AttributeNames.Spacing), sz2);
            binding.SetBounds(0, 10, 0.05, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowEllipsis, PropertyPaths.LookupKeyField(AttributeNames.Ellipsis), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowGrid, PropertyPaths.LookupKeyField(AttributeNames.ShowGrid), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowLabels, PropertyPaths.LookupKeyField(AttributeNames.ShowLabels), sz2);
            list.Add(CreateControl(binding));

            // This constructor overload takes the range directly (here 1 to 1000) in place of a
            // separate SetBounds call. Depth, Rotation, MinimumSize and MaximumSize below use
            // different lower or upper ends.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Width, PropertyPaths.LookupKeyField(AttributeNames.Width), 1, 1e3, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Height, PropertyPaths.LookupKeyField(AttributeNames.Height), 1, 1e3, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Depth, PropertyPaths.LookupKeyField(AttributeNames.Depth), 0, 1e3, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Rotation, PropertyPaths.LookupKeyField(AttributeNames.Rotation), 0, 360, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.MinimumSize, PropertyPaths.LookupKeyField(AttributeNames.MinimumSize), 10, 1e3, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.MaximumSize, PropertyPaths.LookupKeyField(AttributeNames.MaximumSize), 10, 1e3, sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowMarkers, PropertyPaths.LookupKeyField(AttributeNames.ShowMarkers), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.LengthX, PropertyPaths.LookupKeyField(AttributeNames.LengthX), 1, 1e3, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.LengthY, PropertyPaths.LookupKeyField(AttributeNames.LengthY), 1, 1e3, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.LengthZ, PropertyPaths.LookupKeyField(AttributeNames.LengthZ), 1, 1e3, sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowAxes, PropertyPaths.LookupKeyField(AttributeNames.ShowAxes), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Choice, ClipDirection.AxisMode, PropertyPaths.LookupKeyField(AttributeNames.AxisMode), sz2);
            list.Add(CreateControl(binding));

            // All three angle fields accept -180 to 180, a symmetric range, while Rotation above
            // runs from 0 to 360.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.AngleX, PropertyPaths.LookupKeyField(AttributeNames.AngleX), -180, 180, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.AngleY, PropertyPaths.LookupKeyField(AttributeNames.AngleY), -180, 180, sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.AngleZ, PropertyPaths.LookupKeyField(AttributeNames.AngleZ), -180, 180, sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Choice, ClipDirection.Orientation, PropertyPaths.LookupKeyField(AttributeNames.Orientation), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowOrigin, PropertyPaths.LookupKeyField(AttributeNames.ShowOrigin), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.OffsetX, PropertyPaths.LookupKeyField(AttributeNames.OffsetX), sz2);
            binding.SetBounds(0, 10, 0.005, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.OffsetY, PropertyPaths.LookupKeyField(AttributeNames.OffsetY), sz2);
            // OffsetY differs from OffsetX and OffsetZ only in its lower bound of 0.1, in place of
            // 0.
            binding.SetBounds(0.1, 10, 0.005, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.OffsetZ, PropertyPaths.LookupKeyField(AttributeNames.OffsetZ), sz2);
            binding.SetBounds(0, 10, 0.005, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Choice, ClipDirection.FillMode, PropertyPaths.LookupKeyField(AttributeNames.FillMode), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Choice, ClipDirection.LineStyle, PropertyPaths.LookupKeyField(AttributeNames.LineStyle), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowFill, PropertyPaths.LookupKeyField(AttributeNames.ShowFill), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.Opacity, PropertyPaths.LookupKeyField(AttributeNames.Opacity), sz2);
            // Opacity, FillOpacity and the three color channels further down all use the range 0
            // to 1 with the same 0.005 value.
            binding.SetBounds(0, 1, 0.005, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.FillOpacity, PropertyPaths.LookupKeyField(AttributeNames.FillOpacity), sz2);
            binding.SetBounds(0, 1, 0.005, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.LineThickness, PropertyPaths.LookupKeyField(AttributeNames.LineThickness), sz2);
            binding.SetBounds(0.0001, 1, 0.005, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Choice, ClipDirection.Unit, PropertyPaths.LookupKeyField(AttributeNames.Unit), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.Precision, PropertyPaths.LookupKeyField(AttributeNames.Precision), sz2);
            binding.SetBounds(0.0001, 1, 0.005, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Choice, ClipDirection.Material, PropertyPaths.LookupKeyField(AttributeNames.Material), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.Density, PropertyPaths.LookupKeyField(AttributeNames.Density), sz2);
            binding.SetBounds(0.0001, 1, 0.005, false);
            list.Add(CreateControl(binding));

            // Decimals takes its range 0 to 8 through the constructor and gets no SetBounds call.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Decimals, PropertyPaths.LookupKeyField(AttributeNames.Decimals), 0, 8, sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.ColorRed, PropertyPaths.LookupKeyField(AttributeNames.ColorRed), sz2);
            binding.SetBounds(0, 1, 0.005, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.ColorGreen, PropertyPaths.LookupKeyField(AttributeNames.ColorGreen), sz2);
            binding.SetBounds(0, 1, 0.005, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.ColorBlue, PropertyPaths.LookupKeyField(AttributeNames.ColorBlue), sz2);
            binding.SetBounds(0, 1, 0.005, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.MinimumLevel, PropertyPaths.LookupKeyField(AttributeNames.MinimumLevel), sz2);
            binding.SetBounds(0.1, 1e3, 0.5, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.MaximumLevel, PropertyPaths.LookupKeyField(AttributeNames.MaximumLevel), sz2);
            binding.SetBounds(0.1, 1e3, 0.5, false);
            list.Add(CreateControl(binding));

            // The constructor is given 10 to 1000, and SetBounds on the next line is then called
            // with 0 to 1. The same pair appears for AlarmLevel.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.WarningLevel, PropertyPaths.LookupKeyField(AttributeNames.WarningLevel), 10, 1e3, sz2);
            binding.SetBounds(0, 1, 0.1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.AlarmLevel, PropertyPaths.LookupKeyField(AttributeNames.AlarmLevel), 10, 1e3, sz2);
            binding.SetBounds(0, 1, 0.1, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.Damping, PropertyPaths.LookupKeyField(AttributeNames.Damping), sz2);
            binding.SetBounds(0, 1, 0.05, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Gain, PropertyPaths.LookupKeyField(AttributeNames.Gain), sz2);
            binding.SetBounds(0, 10, 0.05, false);
            list.Add(CreateControl(binding));

            // The count-like fields from here to HistoryLength use 1 as both their lower bound and
            // their third SetBounds value. Smoothing is the exception, with 0 to 1 and 0.05.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.SampleCount, PropertyPaths.LookupKeyField(AttributeNames.SampleCount), sz2);
            binding.SetBounds(1, 1e3, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.BufferSize, PropertyPaths.LookupKeyField(AttributeNames.BufferSize), sz2);
            binding.SetBounds(1, 1e3, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.RefreshInterval, PropertyPaths.LookupKeyField(AttributeNames.RefreshInterval), sz2);
            binding.SetBounds(1, 1e3, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Percentage, PropertyPaths.LookupKeyField(AttributeNames.Percentage), sz2);
            binding.SetBounds(1, 100, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.TickCount, PropertyPaths.LookupKeyField(AttributeNames.TickCount), sz2);
            binding.SetBounds(1, 1e3, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.LabelCount, PropertyPaths.LookupKeyField(AttributeNames.LabelCount), sz2);
            binding.SetBounds(1, 1e3, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.Smoothing, PropertyPaths.LookupKeyField(AttributeNames.Smoothing), sz2);
            binding.SetBounds(0, 1, 0.05, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.HistoryLength, PropertyPaths.LookupKeyField(AttributeNames.HistoryLength), sz2);
            binding.SetBounds(1, 1e3, 1, false);
            list.Add(CreateControl(binding));

            // Color bindings get neither a range nor SetBounds and carry only their key and size.
            binding = new ClipBinding(ClipKind.Color, ClipDirection.ForegroundColor, PropertyPaths.LookupKeyField(AttributeNames.ForegroundColor), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Color, ClipDirection.BackgroundColor, PropertyPaths.LookupKeyField(AttributeNames.BackgroundColor), sz2);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.MinimumThickness, PropertyPaths.LookupKeyField(AttributeNames.MinimumThickness), sz2);
            binding.SetBounds(0.001, 1, 0.05, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.MaximumThickness, PropertyPaths.LookupKeyField(AttributeNames.MaximumThickness), sz2);
            binding.SetBounds(0.001, 1, 0.05, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.ShowLegend, PropertyPaths.LookupKeyField(AttributeNames.ShowLegend), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Choice, ClipDirection.LegendPosition, PropertyPaths.LookupKeyField(AttributeNames.LegendPosition), sz2);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Choice, ClipDirection.LoadCase, PropertyPaths.LookupKeyField(AttributeNames.LoadCase), sz2);
            list.Add(CreateControl(binding));


            // Half of sz2's width; with sz2.Width at 185 this is 92.5. The OverloadControlTM
            // binding further down uses the same LoadFactor key under a different ClipDirection,
            // so the placement loop can tell the two apart.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.OverloadControlLoadingGeometry, PropertyPaths.LookupKeyField(AttributeNames.LoadFactor), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(0.05, 100, 0.05, false);
            list.Add(CreateControl(binding));

            // Lower bound, result and upper bound for the first group share the keys LowerBound,
            // Result and UpperBound with the second group. They are told apart only by their
            // ClipDirection values, each with the range -10000 to 10000.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightLowerBound, PropertyPaths.LookupKeyField(AttributeNames.LowerBound), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTight, PropertyPaths.LookupKeyField(AttributeNames.Result), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            // Row/span and enabled state are applied to this result binding after CreateControl
            // has already been handed it. Moving these lines changes whether they are set at the
            // moment the control is created.
            binding.SetRowAndSpan(2, 3, 1);
            binding.IsEnabled = true;
            // The upper-bound binding replaces binding only after the GasTight result has been
            // added and configured, so the configuration above applies to the GasTight result and
            // not to this one.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightAvcdUpperBound, PropertyPaths.LookupKeyField(AttributeNames.UpperBound), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightAvcd, PropertyPaths.LookupKeyField(AttributeNames.Result), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            // Same post-creation row/span and enabled settings as for the GasTight result, now for
            // the GasTightAvcd result.
            binding.SetRowAndSpan(2, 3, 1);
            binding.IsEnabled = true;

            // The details toggle is one and a half times sz2's width; 185 gives 277.5. Its
            // SetRowAndSpan call passes 3 as the last argument, where the result fields pass 1.
            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.GasTightDetails, PropertyPaths.LookupKeyField(AttributeNames.ShowDetails), new Size(sz2.Width * 1.5, sz2.Height));
            binding.SetRowAndSpan(0, 1, 3);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Choice, ClipDirection.GasTightMode, PropertyPaths.LookupKeyField(AttributeNames.GasTightMode), sz2);
            list.Add(CreateControl(binding));


            // The second group repeats the layout of the first: a half-width LoadFactor field,
            // lower bound, result, upper bound, result and a wide details toggle.
            binding = new ClipBinding(ClipKind.Number, ClipDirection.OverloadControlTM, PropertyPaths.LookupKeyField(AttributeNames.LoadFactor), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(0.05, 100, 0.05, false);
            list.Add(CreateControl(binding));

            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightDefineLowerBound, PropertyPaths.LookupKeyField(AttributeNames.LowerBound), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightDefine, PropertyPaths.LookupKeyField(AttributeNames.Result), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            // The GasTightDefine result gets the same after-creation row/span and enabled settings
            // as the first group's results.
            binding.SetRowAndSpan(2, 3, 1);
            binding.IsEnabled = true;
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightPercentageUpperBound, PropertyPaths.LookupKeyField(AttributeNames.UpperBound), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            binding = new ClipBinding(ClipKind.Number, ClipDirection.GasTightPercentage, PropertyPaths.LookupKeyField(AttributeNames.Result), new Size(sz2.Width / 2, sz2.Height));
            binding.SetBounds(-10000, 10000, 1, false);
            list.Add(CreateControl(binding));
            // Likewise for the GasTightPercentage result, the last of the four result fields given
            // these settings.
            binding.SetRowAndSpan(2, 3, 1);
            binding.IsEnabled = true;

            // This toggle shares the ShowDetails key with GasTightDetails; only its ClipDirection,
            // OverloadControlDetails, sets it apart.
            binding = new ClipBinding(ClipKind.Toggle, ClipDirection.OverloadControlDetails, PropertyPaths.LookupKeyField(AttributeNames.ShowDetails), new Size(sz2.Width * 1.5, sz2.Height));
            binding.SetRowAndSpan(0, 1, 3);
            list.Add(CreateControl(binding));

            // Placement covers the whole list, not just the controls added above, so any entries
            // the caller put in beforehand are placed here too.
            foreach (ClipControl itm in list)
            {
                // No binding created in this method uses ClipDirection.None, so only entries added
                // to the list by the caller are skipped here.
                if (itm.Address.Binding == ClipDirection.None)
                {
                    continue;
                }
                // The four result fields (GasTight, GasTightAvcd, GasTightDefine,
                // GasTightPercentage) all get the same Place arguments of 2 and 2, with half of
                // the input width; 400 gives 200.
                if (itm.Address.Binding == ClipDirection.GasTight)
                {
                    ClipControl.Place(itm, 2, 2, Input.Width / 2);
                }
                else if (itm.Address.Binding == ClipDirection.GasTightAvcd)
                {
                    ClipControl.Place(itm, 2, 2, Input.Width / 2);
                }
                else if (itm.Address.Binding == ClipDirection.GasTightDefine)
                {
                    ClipControl.Place(itm, 2, 2, Input.Width / 2);
                }
                else if (itm.Address.Binding == ClipDirection.GasTightPercentage)
                {
                    ClipControl.Place(itm, 2, 2, Input.Width / 2);
                }
                else if (itm.Address.Binding == ClipDirection.OverloadControlLoadingGeometry)
                {
                    // Both LoadFactor fields are placed with 0 and 4 over the full input width,
                    // which is the only use of 4 in this loop.
                    ClipControl.Place(itm, 0, 4, Input.Width);
                }
                else if (itm.Address.Binding == ClipDirection.OverloadControlTM)
                {
                    ClipControl.Place(itm, 0, 4, Input.Width);
                }
                else
                {
                    // Every other control is placed with 0 and 2 over the full input width. This
                    // also covers the bound fields and details toggles in the two groups.
                    ClipControl.Place(itm, 0, 2, Input.Width);
                }
            }
        }

    }
}
