/*
 * Copies an element's transform, position and opacity into a snapshot, and writes single animated
 * properties back onto the element. CaptureState reads the translate, scale, rotate and skew parts
 * of a TransformGroup, plus canvas position and opacity, into a new ElementSnapshot and stores it
 * as ActiveTrack. ApplyState takes a snapshot tagged with one dependency property and updates just
 * that property, mirroring position and size into Bounds. GetPropertyValue reads the same
 * properties back as doubles. GetPropertyNames maps a marker kind to an array of resource keys;
 * for General and range markers it also uses the exact runtime type.
 */
using System.Runtime.CompilerServices; 
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls; 
using System.Windows.Media.Animation; 
using System.Windows.Media.Effects; 
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Reflection.Emit;
using System.Security.Cryptography;


namespace CanvasAnimation
{
    internal partial class TimelinePlayer
    {
        /// <summary>
        /// Builds a fresh snapshot of the element's current state and publishes it through
        /// ActiveTrack, replacing the previous one; fields for transform kinds absent from the
        /// group keep the snapshot's defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CaptureState()
        {
            ElementSnapshot e = new ElementSnapshot();
            e.Owner = this;
            TransformGroup n;
            Transform o;
            // With no element the method returns before ActiveTrack is touched, so the previous
            // snapshot stays and the new one is dropped.
            if (Element == null)
                return;
            // Record Transformation Properties
            if (Element.RenderTransform != null && Element.RenderTransform.GetType() == typeof(TransformGroup))
            {
                // Because the test above compares exact types, a RenderTransform that is a single
                // transform contributes no transform values at all.
                n = (TransformGroup)Element.RenderTransform;
                // Children are scanned in order and every match writes its values, so the last
                // transform of a kind wins; translates of X=5 then X=12 leave TranslateX at 12.
                foreach (var j in n.Children)
                {
                    o = j;
                    // Only these four transform types are read; others in the group, such as a
                    // MatrixTransform, are skipped.
                    if(o.GetType() == typeof(TranslateTransform))
                   {
                        e.TranslateX = ((TranslateTransform)o).X;
                        e.TranslateY = ((TranslateTransform)o).Y;
                    }
                    if (o.GetType() == typeof(ScaleTransform))
                    {
                        e.ScaleX = ((ScaleTransform)o).ScaleX;
                        e.ScaleY = ((ScaleTransform)o).ScaleY;
                    }
                    if (o.GetType() == typeof(RotateTransform))
                    {
                        e.Angle = ((RotateTransform)o).Angle;
                    }
                    if (o.GetType() == typeof(SkewTransform))
                    {
                        e.SkewX = ((SkewTransform)o).AngleX;
                        e.SkewY = ((SkewTransform)o).AngleY;
                    }
                }
            }

            // Canvas.GetLeft and Canvas.GetTop return NaN when the attached property was never
            // set, and that NaN is stored as it is.
            e.Left = Canvas.GetLeft(Element); e.Top = Canvas.GetTop(Element);
            e.Opacity = Element.Opacity;
            ActiveTrack = e;
        }
        /// <summary>
        /// Writes back the single property named by e.Property. The branches compare against
        /// distinct dependency properties, so at most one applies and the snapshot's other fields
        /// are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyState(ElementSnapshot e)
        {
            // A null snapshot is a no-op and returns before any cast on Element.
            if (e == null)
               return;

            // internal properties
            if (e.Property == Timeline.RepeatBehaviorProperty)  // iteration/repeat
            {
                // The repeat count is kept on the player, not the element, so this case changes
                // nothing visible.
                RepeatCount = e.RepeatCount;
            }
            if (e.Property == UIElement.VisibilityProperty)  // visibility
            {
                // A boxed Visibility takes priority, and the type test keeps the unboxing cast
                // from meeting a value of another type.
                if (e.VisibilityValue != null && e.VisibilityValue.GetType() == typeof(Visibility))
                {
                    Element.Visibility = (Visibility)e.VisibilityValue;
                }
                else
                {
                    // The boolean fallback yields only Visible or Hidden, so Collapsed is
                    // reachable only through VisibilityValue.
                    if (e.IsVisible)
                        Element.Visibility = Visibility.Visible;
                    else
                        Element.Visibility = Visibility.Hidden;
                }
            }

            // first level
            Border n = (Border)Element;
            // From here on, Element must be a Border whose Child is a Canvas, or these casts
            // throw. They run for every snapshot, including the repeat and visibility ones handled
            // above.
            Canvas o = (Canvas)n.Child;
            if (e.Property == Canvas.TopProperty)
            {
                // Position is set on the outer Border through the Canvas attached property, and
                // Bounds is kept in step with it.
                Canvas.SetTop(Element, e.Top);
                Bounds.Y = e.Top;
            }
            if (e.Property == Canvas.LeftProperty)
            {
                Canvas.SetLeft(Element, e.Left);
                Bounds.X = e.Left;
            }
            // width + height animation
            if (e.Property == FrameworkElement.WidthProperty)
            {
                // Width goes to the inner canvas and to its first child, which must exist and be a
                // Canvas. Bounds.Width gets the same value, so a snapshot width of 120 gives 120
                // in all three places.
                Canvas Canvas = (Canvas)o.Children[0];
                o.Width = e.Width;
                Canvas.Width = e.Width;
                Bounds.Width = e.Width;
            }
            // Height is set on the inner canvas only, not on its first child.
            if (e.Property == FrameworkElement.HeightProperty)
            {
                o.Height = e.Height;
                Bounds.Height = e.Height;
            }
        }
        /// <summary>
        /// Reads the current value of the properties ApplyState writes, except visibility, as a
        /// double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetPropertyValue(DependencyProperty e)
        {
            // These casts run before any property test, so even a repeat-count query needs the
            // Border-over-Canvas structure.
            Border n = (Border)Element;
            Canvas o = (Canvas)n.Child;
            if (e == Timeline.RepeatBehaviorProperty)  // iteration/repeat
            {
                return RepeatCount;
            }
            if (e == Canvas.LeftProperty)  // first level
            {
                // Returns NaN when Left was never set, the same value CaptureState would store.
                return Canvas.GetLeft(Element);
            }
            if (e == Canvas.TopProperty)
            {
                return Canvas.GetTop(Element);
            }
            if (e == FrameworkElement.WidthProperty)  // width
            {
                // Width is read from the inner canvas, one of the three places ApplyState writes
                // it.
                return o.Width;
            }
            if (e == FrameworkElement.HeightProperty)
            {
                return o.Height;
            }

            // Any property not listed, visibility included, reads as 0, which looks the same as a
            // real zero.
            return 0;
        }
        /// <summary>
        /// Returns resource keys for the properties grouped under a marker kind. Each call builds a
        /// new array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public string[] GetPropertyNames(KeyDefinitions.MarkerInfo e)
        {
            // Direction markers are checked first, so they give the same answer whatever the
            // runtime type. Left yields four keys, Right two, and Down and Up three each.
            if (e == KeyDefinitions.MarkerInfo.Left)
            {
                return new string[]
                        {
                                 ResourceLookup.GetKey(Defaults.Left1), ResourceLookup.GetKey(Defaults.Left2), ResourceLookup.GetKey(Defaults.Left3), ResourceLookup.GetKey(Defaults.Left4)
                        };
            }
            if (e == KeyDefinitions.MarkerInfo.Right)
            {
                return new string[]
                        {
                                ResourceLookup.GetKey(Defaults.Right1), ResourceLookup.GetKey(Defaults.Right2) };
            }
            if (e == KeyDefinitions.MarkerInfo.Down)
            {
                return new string[]
                        {
                                    ResourceLookup.GetKey(Defaults.Shared1),ResourceLookup.GetKey(Defaults.Shared2),ResourceLookup.GetKey(Defaults.Down3)
                        };
            }
            if (e == KeyDefinitions.MarkerInfo.Up)
            {
                return new string[]
                        {
                                   ResourceLookup.GetKey(Defaults.Up1), ResourceLookup.GetKey(Defaults.Up2),ResourceLookup.GetKey(Defaults.Up3)
                        };
            }

            // GetType() equality matches only that exact type, so a class derived from one of
            // these types falls through to the empty result.
            if (GetType() == typeof(ButtonSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Button1), ResourceLookup.GetKey(Defaults.Button2),ResourceLookup.GetKey(Defaults.Button3),ResourceLookup.GetKey(Defaults.Button4),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
            }
            if (GetType() == typeof(TextBlockSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Text1), ResourceLookup.GetKey(Defaults.Text2),ResourceLookup.GetKey(Defaults.Text3),ResourceLookup.GetKey(Defaults.Text4),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
            }
            if (GetType() == typeof(ImageSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Image1), ResourceLookup.GetKey(Defaults.Image2),ResourceLookup.GetKey(Defaults.Shared1),ResourceLookup.GetKey(Defaults.Shared2),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
            }
            if (GetType() == typeof(ListSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.List1),ResourceLookup.GetKey(Defaults.List2)
                            };
                }
            }
            if (GetType() == typeof(GridSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Shared1), ResourceLookup.GetKey(Defaults.Shared2),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
            }
            if (GetType() == typeof(BorderSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Shared1),ResourceLookup.GetKey(Defaults.Shared2)
                            };
                }
            }
            if (GetType() == typeof(ComboSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Combo1), ResourceLookup.GetKey(Defaults.Combo2),ResourceLookup.GetKey(Defaults.Combo3),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
            }
            // A slider answers General with three keys, and answers RangeA and RangeB with the
            // same three-key list; it has no RangeC entry.
            if (GetType() == typeof(SliderSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.General)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Shared1),ResourceLookup.GetKey(Defaults.Shared2),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
                if (e == KeyDefinitions.MarkerInfo.RangeB)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Range1), ResourceLookup.GetKey(Defaults.Slider2),ResourceLookup.GetKey(Defaults.Slider3)
                            };
                }
                if (e == KeyDefinitions.MarkerInfo.RangeA)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Range1), ResourceLookup.GetKey(Defaults.Slider2),ResourceLookup.GetKey(Defaults.Slider3)
                            };
                }
            }
            // A progress type has no General entry. Each of its three range markers yields five
            // keys that share the first two and the last, and differ only in the third and fourth.
            if (GetType() == typeof(ProgressSettings))
            {
                if (e == KeyDefinitions.MarkerInfo.RangeA)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Range1), ResourceLookup.GetKey(Defaults.Progress2),ResourceLookup.GetKey(Defaults.ProgressA3),ResourceLookup.GetKey(Defaults.ProgressA4), ResourceLookup.GetKey(Defaults.Common)
                            };
                }
                if (e == KeyDefinitions.MarkerInfo.RangeB)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Range1), ResourceLookup.GetKey(Defaults.Progress2),ResourceLookup.GetKey(Defaults.ProgressB3),ResourceLookup.GetKey(Defaults.ProgressB4),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
                if (e == KeyDefinitions.MarkerInfo.RangeC)
                {
                    return new string[]
                            {
                                    ResourceLookup.GetKey(Defaults.Range1), ResourceLookup.GetKey(Defaults.Progress2),ResourceLookup.GetKey(Defaults.ProgressC3),ResourceLookup.GetKey(Defaults.ProgressC4),ResourceLookup.GetKey(Defaults.Common)
                            };
                }
            }
            // Unmatched cases, such as General on a plain TimelinePlayer or RangeC on a slider,
            // get an empty array, never null.
            return new string[0];
        }
    } 
}
