using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ParameterCatalog
{
    internal partial class ParameterFactory
    {
        /// <summary>
        /// The 400 by 300 editing surface built by InitializeLayout.
        /// </summary>
        private Canvas canvas;

        private StripView stripView;

        /// <summary>
        /// The input grid. Its Tag holds the brush or gradient stop whose animation values are
        /// being edited.
        /// </summary>
        private Grid editorGrid;

        /// <summary>
        /// The layout being edited, or null when the factory edits a bare path.
        /// </summary>
        private Charting.ChartLayout state;

        private Path outlinePath;

        private Path shapePath;

        /// <summary>
        /// The element whose dash offset edits go to the matching holders of the layout.
        /// </summary>
        private App.Tree.ItemKind.ClipDirection activeTarget;

        /// <summary>
        /// A strip control for the setting, reading its value from this factory.
        /// </summary>
        private BoardLayout.ClipControl CreateClipControl(App.Visuals.ClipBinding binding)
        {
            BoardLayout.ClipControl control = new BoardLayout.ClipControl(binding);
            control.Formula = this;
            return control;
        }

        /// <summary>
        /// Makes the changed fill, pen or stop the object the editor grid works on, and shows the
        /// change on the path. A pen is held by its brush, as BrushHolder keeps it.
        /// </summary>
        private void RefreshTarget(object target)
        {
            if (target != null && target.GetType() == typeof(Pen)) target = ((Pen)target).Brush;
            editorGrid.Tag = target;
            RebuildPath(false, true);
        }

        /// <summary>
        /// True when one of the holders already wraps the object: a pen through its stroke brush,
        /// a brush as a fill and a stop as a stop. Matching is by reference.
        /// </summary>
        private bool ContainsTarget(object target, List<Rendering.Brushes.BrushHolder> holders)
        {
            foreach (Rendering.Brushes.BrushHolder holder in holders)
            {
                if (target.GetType() == typeof(Pen))
                {
                    if (holder.StrokeBrush == ((Pen)target).Brush) return true;
                }
                else if (holder.Fill == target || holder.Stop == target)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies a change to the bare path when there is no layout: a new fill, stroke brush or
        /// stroke thickness goes straight onto the path.
        /// </summary>
        private void HandleDefaultChange(object sender, ItemChanges.ItemChangeArgs args)
        {
            if (shapePath == null) return;
            if (args.Details.Action == App.Tree.ItemKind.ActionKind.ObjectsInitialized)
            {
                if (args.Details.IsFill) shapePath.Fill = args.Details.InitialFill;
                else
                {
                    shapePath.Stroke = args.Details.StrokeBrush;
                    shapePath.StrokeThickness = args.Details.Thickness;
                }
            }
            else if (args.Details.Property == Shape.FillProperty)
            {
                shapePath.Fill = args.Details.TargetBrush;
            }
            else if (args.Details.Property == Shape.StrokeProperty)
            {
                shapePath.Stroke = args.Details.TargetBrush;
            }
            else if (args.Details.Property == Shape.StrokeThicknessProperty)
            {
                shapePath.StrokeThickness = args.Details.Thickness;
            }
        }

        /// <summary>
        /// Brings the path in line with the layout: its size and place from the layout bounds when
        /// the layout changed, and its fill and stroke from the layout brushes when they changed.
        /// </summary>
        private void RebuildPath(bool layoutChanged, bool brushesChanged)
        {
            if (state == null || shapePath == null) return;
            if (layoutChanged)
            {
                shapePath.Width = state.Bounds.Width;
                shapePath.Height = state.Bounds.Height;
                Canvas.SetLeft(shapePath, state.Bounds.X);
                Canvas.SetTop(shapePath, state.Bounds.Y);
            }
            if (brushesChanged)
            {
                shapePath.Fill = state.FillBrush;
                if (state.StrokePen != null)
                {
                    shapePath.Stroke = state.StrokePen.Brush;
                    shapePath.StrokeThickness = state.StrokePen.Thickness;
                }
            }
        }

        /// <summary>
        /// Sets the brush or stop whose values GetValue reads. It stays set afterwards.
        /// </summary>
        public void SetSource(object source)
        {
            editorGrid.Tag = source;
        }

        /// <summary>
        /// The value stored for the parameter on the current source, as ReadTaggedValue gives it.
        /// </summary>
        public double GetValue(App.Tree.ItemKind.ClipDirection parameter)
        {
            return ReadTaggedValue(parameter);
        }
    }
}
