/*
 * Applies editor change events and numeric parameter edits to the chart layout held in state and
 * to the WPF Path in shapePath. ApplyPropertyChange reacts to item change notifications by
 * updating the fill brush, the stroke pen, solid colors and gradient stops. It registers each
 * touched object as a BrushHolder in state.SecondarySegments and hands it to RefreshTarget.
 * ApplyEditValue writes a double into the matching layout member and then rebuilds the path,
 * except for per-brush parameters: UpdateTaggedItems applies those to the holders whose brush or
 * stop is the object in editorGrid.Tag, and ReadTaggedValue reads them back from the same holders.
 * When state is null, changes fall back to HandleDefaultChange, and an Angle edit goes to the
 * path's RotateTransform.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace ParameterCatalog
{
    internal partial class ParameterFactory
    {
        /// <summary>
        /// Dispatches on args.Details.Action first, and then, for any action other than the three
        /// named ones, on args.Details.Property. Most branches keep three things in step: the
        /// object stored in state (FillBrush or StrokePen), the matching property on shapePath, and
        /// a BrushHolder entry in state.SecondarySegments. Each branch finishes with RefreshTarget
        /// on the object it changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyPropertyChange(object sender, ItemChanges.ItemChangeArgs args)
        {
            // Both state and outlinePath must be set for the layout-specific handling; otherwise
            // the whole event goes to HandleDefaultChange.
            if (state != null && outlinePath != null)
            {
                // Initialization carries the starting fill, or the starting stroke brush and
                // thickness, depending on IsFill.
                if (args.Details.Action == App.Tree.ItemKind.ActionKind.ObjectsInitialized)
                {
                    if (args.Details.IsFill)
                    {
                        state.FillBrush = args.Details.InitialFill;
                        // This branch appends a holder without the ContainsTarget check used in
                        // the later branches, so each initialization event adds a new entry.
                        state.SecondarySegments.Add(new Rendering.Brushes.BrushHolder(state.FillBrush));
                        RefreshTarget(state.FillBrush);
                    }
                    else
                    {
                        if (args.Details.Thickness <= 0)
                        {
                            //Fix to prevent bad input from preview.
                            args.Details.Thickness = .1;
                        }
                        // Updating an existing Pen in place keeps the same Pen instance, so
                        // anything that already holds it sees the new brush and thickness. A new
                        // Pen is built only when none exists yet.
                        if (state.StrokePen != null)
                        {
                            state.StrokePen.Brush = args.Details.StrokeBrush;
                            state.StrokePen.Thickness = args.Details.Thickness;
                        }
                        else
                        {
                            state.StrokePen = new System.Windows.Media.Pen(args.Details.StrokeBrush, args.Details.Thickness);
                        }

                        // The path's own Stroke and StrokeThickness are set to the same values as
                        // the pen, so the visible shape matches the stored pen.
                        shapePath.Stroke = args.Details.StrokeBrush;
                        shapePath.StrokeThickness = args.Details.Thickness;
                        state.SecondarySegments.Add(new Rendering.Brushes.BrushHolder(state.StrokePen));
                        RefreshTarget(state.StrokePen);
                    }

                }
                else if (args.Details.Action == App.Tree.ItemKind.ActionKind.TypePropertiesFinalized)
                {
                    // A finalize event clears the stored fill or pen only when it carries no
                    // property. If Property is non-null, nothing changes.
                    if (args.Details.Property == null)
                    {
                        if (args.Details.IsFill)
                        {
                            state.FillBrush = null;
                        }
                        else
                        {
                            state.StrokePen = null;
                        }
                    }
                }
                else if (args.Details.Action == App.Tree.ItemKind.ActionKind.PreviewChange)
                {
                    // A preview triggers a refresh only when its target is the object currently in
                    // use. Brush has no == overload, so these comparisons are by reference.
                    if (args.Details.IsFill)
                    {
                        //The wrapping backing object is a Brush.
                        if (args.Details.TargetBrush == state.FillBrush)
                        {
                            RefreshTarget(args.Details.TargetBrush);
                        }
                    }
                    else
                    {
                        //The wrapping backing object may be a brush or pen.
                        if (state.StrokePen != null)
                        {
                            // For strokes the brush lives inside the pen, so the match is against
                            // StrokePen.Brush while RefreshTarget receives the pen itself. When
                            // there is no pen, the preview is ignored.
                            if (args.Details.TargetBrush == state.StrokePen.Brush)
                            {
                                RefreshTarget(state.StrokePen);
                            }
                        }
                    }
                }
                else
                {
                    // Any other action is handled by the dependency property it names. Each branch
                    // checks the exact runtime type before casting TargetBrush or TargetObject.
                    if (args.Details.Property == SolidColorBrush.ColorProperty)
                    {
                        //Reset its color
                        if (args.Details.TargetBrush != null && args.Details.TargetBrush.GetType() == typeof(System.Windows.Media.SolidColorBrush))
                        {
                            // The brush is changed in place rather than replaced, so every holder
                            // and shape that references this SolidColorBrush picks up the new
                            // color.
                            System.Windows.Media.SolidColorBrush solidBrush = (System.Windows.Media.SolidColorBrush)args.Details.TargetBrush;
                            solidBrush.Color = args.Details.NewColor;
                            RefreshTarget(solidBrush);
                        }
                    }
                    else if (args.Details.Property == GradientStop.ColorProperty)
                    {
                        //Reset its color and make sure it is on the storage list
                        if (args.Details.TargetObject != null && args.Details.TargetObject.GetType() == typeof(System.Windows.Media.GradientStop))
                        {
                            System.Windows.Media.GradientStop stop = (System.Windows.Media.GradientStop)args.Details.TargetObject;
                            // The stop's color is written only when ColorsEqual reports a
                            // difference. Registration and RefreshTarget still run either way.
                            if (AnimationTimelines.LayoutHelper.ColorsEqual(stop.Color, args.Details.NewColor) == false)
                            {
                                stop.Color = args.Details.NewColor;
                            }
                            // Adding a holder only when the stop is not already present keeps
                            // repeated color edits from adding duplicate entries.
                            if (ContainsTarget(stop, state.SecondarySegments) == false)
                            {
                                state.SecondarySegments.Add(new Rendering.Brushes.BrushHolder(stop));
                            }
                            RefreshTarget(stop);
                        }
                    }
                    else if (args.Details.Property == Shape.FillProperty)
                    {
                        // The fill replaces the stored brush and is pushed to the path. A holder
                        // is added only if the new brush is not already tracked.
                        state.FillBrush = args.Details.TargetBrush;
                        shapePath.Fill = state.FillBrush;

                        if (ContainsTarget(state.FillBrush, state.SecondarySegments) == false)
                        {
                            state.SecondarySegments.Add(new Rendering.Brushes.BrushHolder(state.FillBrush));
                        }
                        RefreshTarget(state.FillBrush);
                    }
                    else if (args.Details.Property == Shape.StrokeProperty)
                    {
                        // A stroke change needs an existing pen. With StrokePen null, neither the
                        // pen nor shapePath.Stroke is touched.
                        if (state.StrokePen != null)
                        {
                            state.StrokePen.Brush = args.Details.TargetBrush;
                            shapePath.Stroke = state.StrokePen.Brush;
                            if (ContainsTarget(state.StrokePen, state.SecondarySegments) == false)
                            {
                                state.SecondarySegments.Add(new Rendering.Brushes.BrushHolder(state.StrokePen));
                            }
                            RefreshTarget(state.StrokePen);
                        }
                    }
                    else if (args.Details.Property == Shape.StrokeThicknessProperty)
                    {
                        // Unlike the initialization branch, the thickness is applied as given,
                        // with no lower bound. This branch does not call RefreshTarget.
                        if (state.StrokePen != null)
                        {
                            state.StrokePen.Thickness = args.Details.Thickness;
                            shapePath.StrokeThickness = args.Details.Thickness;
                        }
                    }
                    else if (args.Details.Property == GradientBrush.GradientStopsProperty)
                    {
                        //The new GradientStop should be added
                        if (args.Details.TargetObject != null && args.Details.TargetObject.GetType() == typeof(System.Windows.Media.GradientStop))
                        {
                            // Each stop reported through GradientStopsProperty is appended as a
                            // new holder, with no ContainsTarget check.
                            System.Windows.Media.GradientStop stop = (System.Windows.Media.GradientStop)args.Details.TargetObject;
                            state.SecondarySegments.Add(new Rendering.Brushes.BrushHolder(stop));
                            RefreshTarget(stop);
                        }
                    }
                }
            }
            else
            {
                // Without state and outlinePath, sender and args are passed through unchanged.
                HandleDefaultChange(sender, args);
            }
        }

        /// <summary>
        /// A null value is ignored. The one exception to the layout path is Angle with no state,
        /// which rotates the shape directly. Otherwise every recognized parameter sets one layout
        /// member and the path is rebuilt with RebuildPath(true, false). StrokeDashOffset (when
        /// Segments exist) and the per-brush parameters return before that rebuild.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyEditValue(App.Tree.ItemKind.ClipDirection parameter, object value)
        {
            if (value != null)
            {
                // When state is set, Angle falls to the else branch, matches none of the setters
                // below and only triggers the rebuild.
                if (parameter == App.Tree.ItemKind.ClipDirection.Angle && state == null)
                {
                    // The rotation is applied only if the path already has a RotateTransform;
                    // otherwise the edit has no effect.
                    if (shapePath.RenderTransform != null && shapePath.RenderTransform.GetType() == typeof(System.Windows.Media.RotateTransform))
                    {
                        System.Windows.Media.RotateTransform rotation = (System.Windows.Media.RotateTransform)shapePath.RenderTransform;
                        // Unboxing requires the boxed value to be exactly a double. A boxed int or
                        // float here throws InvalidCastException.
                        rotation.Angle = (double)value;
                    }
                }
                else
                {
                    Charting.ChartLayout layout;
                    // layout refers to the same object as state. A null state skips everything,
                    // including the rebuild.
                    if ((layout = state) != null)
                    {
                        double number;
                        // A value of any other boxed type skips every setter but still reaches
                        // RebuildPath below.
                        if (value.GetType() == typeof(System.Double))
                        {
                            number = (System.Double)value;
                            if (parameter == App.Tree.ItemKind.ClipDirection.BoundsWidth)
                            {
                                layout.Bounds.Width = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.BoundsHeight)
                            {
                                layout.Bounds.Height = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Columns)
                            {
                                // The cast truncates toward zero, so 3.9 gives 3 columns and -2.5
                                // gives -2.
                                layout.Columns = (int)number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Ratio)
                            {
                                layout.Ratio = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Alpha)
                            {
                                layout.Alpha = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Beta)
                            {
                                layout.Beta = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Alpha || parameter == App.Tree.ItemKind.ClipDirection.Beta)
                            {
                                // The weights are rebuilt after either Alpha or Beta changes, from
                                // both current values. For example, Alpha 0.3 and Beta 0.6 give
                                // {0.3, 0.7, 0.6, 0.4, 0.7, 0.3, 0.4, 0.6}.
                                layout.Weights = new double[] {layout.Alpha, 
                                    1 - layout.Alpha, 
                                    layout.Beta, 
                                    1 - layout.Beta, 
                                    1 - layout.Alpha, 
                                    layout.Alpha, 
                                    1 - layout.Beta, 
                                    layout.Beta};
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.MarkerWidth)
                            {
                                layout.MarkerSize.Width = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.MarkerHeight)
                            {
                                layout.MarkerSize.Height = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Opacity)
                            {
                                layout.Opacity = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.TickLength)
                            {
                                layout.TickLength = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.TickGap)
                            {
                                layout.TickGap = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Width)
                            {
                                layout.StartAngle = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Height)
                            {
                                layout.StartOffset = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.EndAngle)
                            {
                                layout.EndAngle = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.SweepScale)
                            {
                                layout.SweepScale = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.InnerRadius)
                            {
                                layout.InnerRadius = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.OuterRadius)
                            {
                                layout.OuterRadius = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.LeftInset)
                            {
                                layout.LeftInset = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.RightInset)
                            {
                                layout.RightInset = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.TopInset)
                            {
                                layout.TopInset = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.BottomInset)
                            {
                                layout.BottomInset = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.GapWidth)
                            {
                                layout.GapWidth = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.GapOffset)
                            {
                                layout.GapOffset = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.PrimaryWeight)
                            {
                                layout.PrimaryWeight = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.SecondaryWeight)
                            {
                                layout.SecondaryWeight = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.LeftSkew)
                            {
                                layout.LeftSkew = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.MinValue)
                            {
                                layout.MinValue = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.MaxValue)
                            {
                                layout.MaxValue = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.RightSkew)
                            {
                                layout.RightSkew = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Tilt)
                            {
                                layout.Tilt = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Tolerance)
                            {
                                layout.Tolerance = number;
                            }
                            if (parameter == App.Tree.ItemKind.ClipDirection.Epsilon)
                            {
                                layout.Epsilon = number;
                            }
                            // This parameter walks layout.Segments, not state.SecondarySegments.
                            // It writes the number into Thickness on each segment whose Element is
                            // the same reference as activeTarget. If Segments is null, nothing is
                            // set, and control falls through to the rebuild.
                            if (parameter == App.Tree.ItemKind.ClipDirection.StrokeDashOffset && layout.Segments != null)
                            {
                                foreach (Rendering.Brushes.BrushHolder segment in layout.Segments)
                                {
                                    if (segment.Element == this.activeTarget)
                                    {
                                        segment.Thickness = number;
                                    }
                                }
                                // Returning here leaves the path as it is; only the segment values
                                // change.
                                return;
                            }
                            // These six parameters belong to individual brushes or stops, not to
                            // the layout. They are routed to UpdateTaggedItems and return without
                            // a rebuild.
                            if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing || parameter == App.Tree.ItemKind.ClipDirection.BrushScale || parameter == App.Tree.ItemKind.ClipDirection.BrushAngle || parameter == App.Tree.ItemKind.ClipDirection.BrushRadius || parameter == App.Tree.ItemKind.ClipDirection.StopTolerance || parameter == App.Tree.ItemKind.ClipDirection.BrushTop)
                            {
                                this.UpdateTaggedItems(parameter, number);
                                return;
                            }
                        }
                        // Reached for every double-valued layout parameter and for non-double
                        // values, so each such edit regenerates the path.
                        RebuildPath(true, false);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanHandle(App.Tree.ItemKind.ClipDirection parameter)
        {
            bool handled = false;
            return handled;
        }

        /// <summary>
        /// Writes value into every holder in state.SecondarySegments whose stroke brush, fill or
        /// stop is the same reference as editorGrid.Tag. The loop does not stop at the first match.
        /// A tag whose runtime type is not exactly SolidColorBrush or GradientStop matches nothing,
        /// and without a tag or state the method does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTaggedItems(App.Tree.ItemKind.ClipDirection parameter, Double value)
        {
            if (editorGrid.Tag != null && state != null)
            {
                object tag = editorGrid.Tag;
                foreach (Rendering.Brushes.BrushHolder holder in state.SecondarySegments)
                {
                    //Users can either set a brush or pen to be the type they are animating - 
                    //the checks pertain to their possibilities
                    if (tag.GetType() == typeof(System.Windows.Media.SolidColorBrush) && tag == (object)holder.StrokeBrush)
                    {
                        // A brush match accepts Scale, Angle, Radius, Spacing and Top.
                        // StopTolerance is ignored for brushes.
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushScale)
                        {
                            holder.Scale = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushAngle)
                        {
                            holder.Angle = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushRadius)
                        {
                            holder.Radius = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing)
                        {
                            holder.Spacing = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushTop)
                        {
                            holder.Top = value;
                        }
                    }
                    // If a holder has the tag as both its stroke brush and its fill, both blocks
                    // run and write the same value twice.
                    if (tag.GetType() == typeof(System.Windows.Media.SolidColorBrush) && tag == (object)holder.Fill)
                    {
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushScale)
                        {
                            holder.Scale = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushAngle)
                        {
                            holder.Angle = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushRadius)
                        {
                            holder.Radius = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing)
                        {
                            holder.Spacing = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushTop)
                        {
                            holder.Top = value;
                        }
                    }
                    // A stop match accepts Scale, Angle, Radius, Spacing and Tolerance. BrushTop
                    // is ignored for stops.
                    if (tag.GetType() == typeof(System.Windows.Media.GradientStop) && tag == (object)holder.Stop)
                    {
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushScale)
                        {
                            holder.Scale = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushAngle)
                        {
                            holder.Angle = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushRadius)
                        {
                            holder.Radius = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing)
                        {
                            holder.Spacing = value;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.StopTolerance)
                        {
                            holder.Tolerance = value;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Looks up the value that UpdateTaggedItems writes for the same parameter. It walks
        /// state.SecondarySegments in order and returns from the first holder that matches the tag
        /// and supports the parameter. A holder that matches but does not support the parameter,
        /// such as StopTolerance on a brush, is passed over and the search continues.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Double ReadTaggedValue(App.Tree.ItemKind.ClipDirection parameter)
        {
            if (editorGrid.Tag != null && state != null)
            {
                object tag = editorGrid.Tag;
                foreach (Rendering.Brushes.BrushHolder holder in state.SecondarySegments)
                {
                    //Users can either set a brush or pen to be the type they are animating - 
                    //the checks pertain to their possibilities
                    if (tag.GetType() == typeof(System.Windows.Media.SolidColorBrush) && tag == (object)holder.StrokeBrush)
                    {
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushScale)
                        {
                            return holder.Scale;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushAngle)
                        {
                            return holder.Angle;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushRadius)
                        {
                            return holder.Radius;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing)
                        {
                            return holder.Spacing;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushTop)
                        {
                            return holder.Top;
                        }
                    }
                    // The fill check runs only when the stroke-brush block did not return. For a
                    // holder matched on both, the stroke-brush block answers first.
                    if (tag.GetType() == typeof(System.Windows.Media.SolidColorBrush) && tag == (object)holder.Fill)
                    {
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushScale)
                        {
                            return holder.Scale;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushAngle)
                        {
                            return holder.Angle;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushRadius)
                        {
                            return holder.Radius;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing)
                        {
                            return holder.Spacing;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushTop)
                        {
                            return holder.Top;
                        }
                    }
                    // Only GradientStop tags reach this block, where StopTolerance maps to
                    // holder.Tolerance and BrushTop has no value.
                    if (tag.GetType() == typeof(System.Windows.Media.GradientStop) && tag == (object)holder.Stop)
                    {
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushScale)
                        {
                            return holder.Scale;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushAngle)
                        {
                            return holder.Angle;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushRadius)
                        {
                            return holder.Radius;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.BrushSpacing)
                        {
                            return holder.Spacing;
                        }
                        if (parameter == App.Tree.ItemKind.ClipDirection.StopTolerance)
                        {
                            return holder.Tolerance;
                        }
                    }
                }
                // No matching holder, or no supported parameter on any match, yields 0. This
                // cannot be told apart from a stored value of 0.
                return 0;
            }
            // A missing tag or a null state also yields 0.
            return 0;
        }
    }
}
