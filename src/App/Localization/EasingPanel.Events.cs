/*
 * Keeps easing key frames in step with edits and lays out the panel's collapsible rows.
 * OnItemChanged copies one value from an edited animation into its easing key frame, and the value
 * copied depends on which property the snapshot names. ReadNumber, ReadColor and WriteValue get or
 * set the value of the key frame held in StatusLabel's Tag. RaiseValueChanged passes a time change
 * to StartBoundary. OnExpanderClick flips an arrow between two point sets and then calls
 * ArrangeRows, which stacks the rows and shows a section only while its arrow holds UpArrowPoints.
 * BuildLabels builds a base label followed by one label for each curve and mode pair.
 */
using ElementModels;
using ItemChanges;
using ElementSnapshots;
using App.Strings;
using App.Tree;
using SettingsLookup;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace App.Localization
{
    internal partial class EasingPanel : Canvas
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemChanged(Object sender, ItemChangeArgs args)
        {
            // Changes with no source or no snapshot are ignored, so no key frame is touched.
            if (args.Source == null) return;
            if (args.Snapshot == null) return;
            if (AnimationBase.IsAnimation(args.Source) == true)
            {
                var animation = (AnimationBase)args.Source;
                AnimationBase.Refresh(animation);
                if (animation.KeyFrame != null)
                {
                    // The type must match exactly, so a key frame derived from
                    // EasingDoubleKeyFrame is left alone.
                    if (animation.KeyFrame.GetType() == typeof(EasingDoubleKeyFrame))
                    {
                        var frame = (EasingDoubleKeyFrame)animation.KeyFrame;
                        // Each property is tested on its own, so a property not listed here leaves
                        // the frame's value as it was.
                        if (args.Snapshot.Property == UIElement.OpacityProperty) frame.Value=animation.Opacity;
                        if (args.Snapshot.Property == RotateTransform.AngleProperty) frame.Value=animation.Rotation;
                        if (args.Snapshot.Property == TranslateTransform.XProperty) frame.Value=animation.OffsetX;
                        if (args.Snapshot.Property == TranslateTransform.YProperty) frame.Value=animation.OffsetY;
                        if (args.Snapshot.Property == ScaleTransform.ScaleXProperty) frame.Value = animation.ScaleX;
                        if (args.Snapshot.Property == ScaleTransform.ScaleYProperty) frame.Value = animation.ScaleY;
                        if (args.Snapshot.Property == SkewTransform.AngleXProperty) frame.Value = animation.SkewX;
                        if (args.Snapshot.Property == SkewTransform.AngleYProperty) frame.Value = animation.SkewY;
                        if (args.Snapshot.Property == System.Windows.Media.Effects.BlurEffect.RadiusProperty) frame.Value = animation.BlurRadius;
                    }
                    // Color frames react only to a SolidColorBrush color change; they copy the
                    // animation's fill color.
                    if (animation.KeyFrame.GetType() == typeof(EasingColorKeyFrame))
                    {
                        var frame = (EasingColorKeyFrame)animation.KeyFrame;
                        if (args.Snapshot.Property == SolidColorBrush.ColorProperty) frame.Value=animation.FillColor;
                    }
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseValueChanged(TimeSpan time)
        {
            // With no handler attached, nothing is built or raised.
            if (StartBoundary == null) return;
            var snapshot = new ElementSnapshot();
            snapshot.Action = ItemKind.ActionKind.TimeChanged;
            snapshot.Time = time;
            // The snapshot carries only the action and the time, and it is paired with the item
            // that is active now.
            var args = new ItemChangeArgs(snapshot, ActiveItem);
            StartBoundary.Invoke(this, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ReadNumber(ItemKind.ClipDirection property)
        {
            var label = StatusLabel;
            // Returns 0 when there is no label or tag, and also when the tag holds a color frame.
            if (label == null || label.Tag == null) return 0d;
            if (label.Tag.GetType() == typeof(EasingDoubleKeyFrame))
            {
                var frame = (EasingDoubleKeyFrame)label.Tag;
                return frame.Value;
            }
            return 0d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color ReadColor(ItemKind.ClipDirection property)
        {
            var label = StatusLabel;
            // Opaque white is the fallback when no color frame is present, including when the tag
            // holds a double frame.
            if (label == null || label.Tag == null) return Color.FromArgb(255, 255, 255, 255);
            if (label.Tag.GetType() == typeof(EasingColorKeyFrame))
            {
                var frame = (EasingColorKeyFrame)label.Tag;
                return frame.Value;
            }
            return Color.FromArgb(255, 255, 255, 255);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteValue(ItemKind.ClipDirection property, Object value)
        {
            if (value == null) return;
            // The checks compare exact runtime types, so a boxed int such as 1 matches neither
            // branch and changes nothing, while 1.0 does.
            if (value.GetType() == typeof(System.Windows.Media.Color))
            {
                var label = StatusLabel;
                // Returning here is safe because a value can match at most one of the two type
                // branches.
                if (label == null || label.Tag == null) return;
                if (label.Tag.GetType() == typeof(EasingColorKeyFrame))
                {
                    var frame = (EasingColorKeyFrame)label.Tag;
                    frame.Value = (System.Windows.Media.Color)value;
                }
            }
            if (value.GetType() == typeof(Double))
            {
                var label = StatusLabel;
                if (label == null || label.Tag == null) return;
                if (label.Tag.GetType() == typeof(EasingDoubleKeyFrame))
                {
                    var frame = (EasingDoubleKeyFrame)label.Tag;
                    var number = (Double)value;
                    frame.Value = number;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ArrangeRows()
        {
            // The stack starts below LoopRow, with an 8-unit gap after each element; a LoopRow
            // height of 30 puts the first row at 188.
            double top = 150 + LoopRow.Height + 8;
            // Points is compared by reference, so the arrow must hold this exact collection
            // instance, not an equal copy.
            if (PrimaryArrow.Points == UpArrowPoints)
            {
                LowerScroller.Visibility = Visibility.Visible;
                Canvas.SetTop(LowerScroller, top);
                top += LowerScroller.Height + 8;
            }
            else
            {
                // A collapsed section does not advance top, so the rows below it move up and close
                // the gap.
                LowerScroller.Visibility = Visibility.Collapsed;
            }
            Canvas.SetTop(SpeedRow, top);
            top += SpeedRow.Height + 8;

            if (SecondaryArrow.Points == UpArrowPoints)
            {
                RulerCanvas.Visibility = Visibility.Visible;
                Canvas.SetTop(RulerCanvas, top);
                top += RulerCanvas.Height + 8;
            }
            else
            {
                RulerCanvas.Visibility = Visibility.Collapsed;
            }
            Canvas.SetTop(TitleRow, top);
            top += TitleRow.Height + 8;

            // ContentCanvas is last, so top is not advanced after placing it.
            if (TertiaryArrow.Points == UpArrowPoints)
            {
                ContentCanvas.Visibility = Visibility.Visible;
                Canvas.SetTop(ContentCanvas, top);
            }
            else
            {
                ContentCanvas.Visibility = Visibility.Collapsed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExpanderClick(Object sender, MouseButtonEventArgs e)
        {
            // The cast assumes this handler is attached only to Polygon arrows; any other sender
            // throws.
            var arrow = (Polygon)sender;
            // Any point set other than the down instance counts as expanded and is switched to
            // down, and the layout is then rebuilt.
            if (arrow.Points == DownArrowPoints)
            {
                arrow.Points = UpArrowPoints;
            }
            else
            {
                arrow.Points = DownArrowPoints;
            }
            ArrangeRows();
        }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static System.Collections.Generic.List<string> BuildLabels()
    {
        System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
        // The base label comes first; ten curves times three modes then add 30 entries, 31 in all.
        labels.Add(PropertyPaths.LookupKeyField(AttributeNames.BaseLabel));
        var curves = new[]
        {
            AttributeNames.Back,
            AttributeNames.Circle,
            AttributeNames.Cubic,
            AttributeNames.Bounce,
            AttributeNames.Elastic,
            AttributeNames.Exponential,
            AttributeNames.Quadratic,
            AttributeNames.Quartic,
            AttributeNames.Quintic,
            AttributeNames.Sine
        };
        var modes = new[]
        {
            AttributeNames.EaseIn,
            AttributeNames.EaseOut,
            AttributeNames.EaseInOut
        };
        // The order is curve-major: Back with EaseIn, EaseOut and EaseInOut, then Circle with the
        // same three, and so on.
        foreach (var curve in curves)
        {
            foreach (var mode in modes)
            {
                // Each label joins the looked-up curve text and mode text with no separator
                // between them.
                labels.Add(PropertyPaths.LookupKeyField(curve) + PropertyPaths.LookupKeyField(mode));
            }
        }
        return labels;
    }
    }
}
