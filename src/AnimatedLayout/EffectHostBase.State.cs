/*
 * Moves an element's visual state between the live element and ElementSnapshot objects.
 * CaptureState reads the render transform group, canvas position and opacity into a new snapshot
 * and stores it in SavedState. ApplyState writes back one property, chosen by the snapshot's
 * Property, and keeps Bounds in step with the canvas position and size it changes.
 * GetPropertyValue reads a single numeric property by the same DependencyProperty keys, and
 * GetTrackedPropertyNames returns the property-name list for a clip direction, choosing content
 * and sequence lists by the exact runtime type of the host. ApplyState and GetPropertyValue both
 * require Element to be a Border whose Child is a Canvas.
 */
using App.Strings;
using App.Tree;
using SettingsLookup;
using ElementSnapshots;

namespace AnimatedLayout
{
    partial class EffectHostBase
    {
        /// <summary>
        /// Builds a fresh snapshot from the current Element and replaces SavedState with it. When
        /// Element is null nothing is assigned, so SavedState keeps whatever it held before.
        /// NoInlining keeps the method as its own call frame instead of letting the JIT fold it
        /// into callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CaptureState()
        {
            // Owner is set before the null check, but the snapshot is only kept when Element
            // exists.
            ElementSnapshot snapshot = new ElementSnapshot();
            snapshot.Owner = this;
            System.Windows.Media.TransformGroup group;
            if ((Element == null))
            {
            }
            else
            {
                // The exact type test means only a plain TransformGroup is read. A single
                // transform set directly as RenderTransform, or a subclass of TransformGroup, is
                // skipped, and the snapshot's transform fields stay at their defaults.
                if (((Element.RenderTransform != null) 
                            && (Element.RenderTransform.GetType() == typeof(System.Windows.Media.TransformGroup))))
                {
                    group = ((System.Windows.Media.TransformGroup)(Element.RenderTransform));
                    // Only direct children are examined, so transforms inside a nested group are
                    // ignored. If the group holds two transforms of one kind, the later child
                    // overwrites the earlier values; for example, translations (10,0) then (5,5)
                    // leave TranslateX 5 and TranslateY 5.
                    foreach (System.Windows.Media.Transform transform in group.Children)
                    {
                        if ((transform.GetType() == typeof(System.Windows.Media.TranslateTransform)))
                        {
                            snapshot.TranslateX = ((System.Windows.Media.TranslateTransform)(transform)).X;
                            snapshot.TranslateY = ((System.Windows.Media.TranslateTransform)(transform)).Y;
                        }
                        if ((transform.GetType() == typeof(System.Windows.Media.ScaleTransform)))
                        {
                            snapshot.ScaleX = ((System.Windows.Media.ScaleTransform)(transform)).ScaleX;
                            snapshot.ScaleY = ((System.Windows.Media.ScaleTransform)(transform)).ScaleY;
                        }
                        if ((transform.GetType() == typeof(System.Windows.Media.RotateTransform)))
                        {
                            snapshot.Angle = ((System.Windows.Media.RotateTransform)(transform)).Angle;
                        }
                        if ((transform.GetType() == typeof(System.Windows.Media.SkewTransform)))
                        {
                            snapshot.SkewX = ((System.Windows.Media.SkewTransform)(transform)).AngleX;
                            snapshot.SkewY = ((System.Windows.Media.SkewTransform)(transform)).AngleY;
                        }
                    }
                }
                // Position and opacity are read whether or not a transform group was found.
                // Canvas.GetLeft and GetTop return NaN when the attached property was never set,
                // and that NaN is stored as is.
                snapshot.Left = System.Windows.Controls.Canvas.GetLeft(Element);
                snapshot.Top = System.Windows.Controls.Canvas.GetTop(Element);
                snapshot.Opacity = Element.Opacity;
                // SavedState is assigned only here, after every field has been filled, so it only
                // ever receives a complete snapshot from this method.
                this.SavedState = snapshot;
            }
        }
        /// <summary>
        /// Writes one property from the snapshot onto the element, selected by snapshot.Property;
        /// the snapshot's other fields are ignored for that call. A null snapshot does nothing. The
        /// separate if statements all compare the same Property value against distinct properties,
        /// so at most one branch runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplyState(ElementSnapshot snapshot)
        {
            System.Windows.Controls.Border border;
            System.Windows.Controls.Canvas content;
            System.Windows.Controls.Canvas inner;
            if ((snapshot == null))
            {
            }
            else
            {
                // Only RepeatCount on the host changes here; the element itself is not touched for
                // this property.
                if (((snapshot.Property 
                            == System.Windows.Media.Animation.Timeline.RepeatBehaviorProperty)))
                {
                    RepeatCount = snapshot.RepeatCount;
                }
                if (((snapshot.Property 
                            == System.Windows.UIElement.VisibilityProperty)))
                {
                    // A boxed Visibility in Value takes precedence, and it is the only way to
                    // restore Collapsed. Without it, the IsVisible flag picks between Visible and
                    // Hidden.
                    if (((snapshot.Value != null) 
                                && (snapshot.Value.GetType() == typeof(System.Windows.Visibility))))
                    {
                        Element.Visibility = ((System.Windows.Visibility)(snapshot.Value));
                    }
                    else
                    {
                        if ((snapshot.IsVisible == true))
                        {
                            Element.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            Element.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                }
                // These casts run for every non-null snapshot, including the repeat and visibility
                // cases above, so Element must be a Border whose Child is a Canvas. Otherwise an
                // InvalidCastException is thrown, or a NullReferenceException at border.Child for
                // a null Element, after any visibility or repeat change has already been applied.
                border = ((System.Windows.Controls.Border)(Element));
                content = ((System.Windows.Controls.Canvas)(border.Child));
                // Top and Left are written both to the Canvas attached property and to Bounds,
                // keeping Bounds matched to the element's placement; for example, Top 40 gives
                // Canvas.Top 40 and Bounds.Y 40.
                if (((snapshot.Property 
                            == System.Windows.Controls.Canvas.TopProperty)))
                {
                    System.Windows.Controls.Canvas.SetTop(Element, snapshot.Top);
                    Bounds.Y = snapshot.Top;
                }
                if (((snapshot.Property 
                            == System.Windows.Controls.Canvas.LeftProperty)))
                {
                    System.Windows.Controls.Canvas.SetLeft(Element, snapshot.Left);
                    Bounds.X = snapshot.Left;
                }
                // Width is pushed to three places: the outer content canvas, its first child
                // canvas and Bounds.Width. The content canvas must have at least one child, and
                // that child must be a Canvas, or the indexer or cast fails before any width is
                // set.
                if (((snapshot.Property 
                            == System.Windows.FrameworkElement.WidthProperty)))
                {
                    inner = ((System.Windows.Controls.Canvas)(content.Children[0]));
                    content.Width = snapshot.Width;
                    inner.Width = snapshot.Width;
                    Bounds.Width = snapshot.Width;
                }
                // Height only reaches the content canvas and Bounds; unlike in the width branch,
                // the inner canvas keeps its own height.
                if (((snapshot.Property 
                            == System.Windows.FrameworkElement.HeightProperty)))
                {
                    content.Height = snapshot.Height;
                    Bounds.Height = snapshot.Height;
                }
            }
        }
        /// <summary>
        /// Returns the current value of one of the properties ApplyState writes, read from the live
        /// element rather than from SavedState. Visibility has no numeric reading here and, like
        /// any other unlisted property, yields 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetPropertyValue(System.Windows.DependencyProperty property)
        {
            // The casts happen before the property is checked, so even a RepeatBehavior query
            // needs Element to be a Border holding a Canvas.
            System.Windows.Controls.Border border = ((System.Windows.Controls.Border)(Element));
            System.Windows.Controls.Canvas content = ((System.Windows.Controls.Canvas)(border.Child));
            double value;
            if ((property == System.Windows.Media.Animation.Timeline.RepeatBehaviorProperty))
            {
                value = RepeatCount;
            }
            else
            {
                if ((property == System.Windows.Controls.Canvas.LeftProperty))
                {
                    // As in CaptureState, an unset Canvas.Left or Top comes back as NaN.
                    value = System.Windows.Controls.Canvas.GetLeft(Element);
                }
                else
                {
                    if ((property == System.Windows.Controls.Canvas.TopProperty))
                    {
                        value = System.Windows.Controls.Canvas.GetTop(Element);
                    }
                    else
                    {
                        if ((property == System.Windows.FrameworkElement.WidthProperty))
                        {
                            // Width and Height come from the content canvas, not the Border, so
                            // they mirror what ApplyState sets. A canvas with no explicit Width or
                            // Height returns NaN, its default.
                            value = content.Width;
                        }
                        else
                        {
                            if ((property == System.Windows.FrameworkElement.HeightProperty))
                            {
                                value = content.Height;
                            }
                            else
                            {
                                // A result of 0 may mean either a real zero or an unsupported
                                // property; the method gives no other signal.
                                value = 0;
                            }
                        }
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Returns the names tracked for a clip direction, each resolved through
        /// PropertyPaths.LookupKeyField from an AttributeNames key. The Placement, Scale, Fade and
        /// Rotation lists apply to every host type, while the other directions depend on the exact
        /// runtime type. Any combination that is not matched returns an empty array, never null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetTrackedPropertyNames(ItemKind.ClipDirection kind)
        {
            string[] names;
            // Placement yields four names, Scale two, Fade three and Rotation three, whichever
            // subclass is asking.
            if ((kind == ItemKind.ClipDirection.Placement))
            {
                names = new string[4];
                names[0] = PropertyPaths.LookupKeyField(AttributeNames.PlacementFirst);
                names[1] = PropertyPaths.LookupKeyField(AttributeNames.PlacementSecond);
                names[2] = PropertyPaths.LookupKeyField(AttributeNames.PlacementThird);
                names[3] = PropertyPaths.LookupKeyField(AttributeNames.PlacementFourth);
            }
            else
            {
                if ((kind == ItemKind.ClipDirection.Scale))
                {
                    names = new string[2];
                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.ScaleFirst);
                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.ScaleSecond);
                }
                else
                {
                    if ((kind == ItemKind.ClipDirection.Fade))
                    {
                        names = new string[3];
                        names[0] = PropertyPaths.LookupKeyField(AttributeNames.SharedFirst);
                        names[1] = PropertyPaths.LookupKeyField(AttributeNames.SharedSecond);
                        names[2] = PropertyPaths.LookupKeyField(AttributeNames.FadeThird);
                    }
                    else
                    {
                        if ((kind == ItemKind.ClipDirection.Rotation))
                        {
                            names = new string[3];
                            names[0] = PropertyPaths.LookupKeyField(AttributeNames.RotationFirst);
                            names[1] = PropertyPaths.LookupKeyField(AttributeNames.RotationSecond);
                            names[2] = PropertyPaths.LookupKeyField(AttributeNames.RotationThird);
                        }
                        else
                        {
                            // From here each block compares GetType() for equality, so a class
                            // derived from one of these types matches none of them and falls
                            // through to the empty array. A type whose block exists but whose
                            // direction is not handled also falls through; for example, BadgeView
                            // asked for Forward returns an empty array.
                            if ((this.GetType() == typeof(ImageViews.ElementKindOne)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    // The shared last entry ends most content lists, but the
                                    // BadgeView and ElementKindSix lists leave it out.
                                    names = new string[5];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.ImageFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.ImageSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.ImageThird);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.ImageFourth);
                                    names[4] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(GridViews.ArcStrip)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[5];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.ArcFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.ArcSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.ArcThird);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.ArcFourth);
                                    names[4] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(ProgressViews.ElementKindThree)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[5];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.ProgressFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.ProgressSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.SharedFirst);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.SharedSecond);
                                    names[4] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(BadgeViews.BadgeView)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[2];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.BadgeFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.BadgeSecond);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(LabelViews.ElementKindFive)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[3];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SharedFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.SharedSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(TooltipViews.ElementKindSix)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[2];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SharedFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.SharedSecond);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(ToggleViews.ElementKindSeven)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[4];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.ToggleFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.ToggleSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.ToggleThird);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                            }
                            if ((this.GetType() == typeof(CardViews.CardView)))
                            {
                                if ((kind == ItemKind.ClipDirection.Content))
                                {
                                    names = new string[3];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SharedFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.SharedSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                                // Forward and Backward produce identical three-name lists for
                                // CardView, so for this type the direction only decides whether a
                                // list is returned at all.
                                if ((kind == ItemKind.ClipDirection.Forward))
                                {
                                    names = new string[3];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SequenceFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.CardSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.CardThird);
                                    return names;
                                }
                                if ((kind == ItemKind.ClipDirection.Backward))
                                {
                                    names = new string[3];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SequenceFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.CardSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.CardThird);
                                    return names;
                                }
                            }
                            // DashedStrip has no Content list. Its Backward, Forward and Loop
                            // lists share the first, second and last names and differ only in the
                            // third and fourth.
                            if ((this.GetType() == typeof(FrameViews.DashedStrip)))
                            {
                                if ((kind == ItemKind.ClipDirection.Backward))
                                {
                                    names = new string[5];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SequenceFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.StripSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.StripBackwardThird);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.StripBackwardFourth);
                                    names[4] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                                if ((kind == ItemKind.ClipDirection.Forward))
                                {
                                    names = new string[5];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SequenceFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.StripSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.StripForwardThird);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.StripForwardFourth);
                                    names[4] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                                if ((kind == ItemKind.ClipDirection.Loop))
                                {
                                    names = new string[5];
                                    names[0] = PropertyPaths.LookupKeyField(AttributeNames.SequenceFirst);
                                    names[1] = PropertyPaths.LookupKeyField(AttributeNames.StripSecond);
                                    names[2] = PropertyPaths.LookupKeyField(AttributeNames.StripLoopThird);
                                    names[3] = PropertyPaths.LookupKeyField(AttributeNames.StripLoopFourth);
                                    names[4] = PropertyPaths.LookupKeyField(AttributeNames.SharedLast);
                                    return names;
                                }
                            }
                            // Reached when no type block returned, including the non-sequence
                            // directions for any type not listed; the zero-length array lets
                            // callers loop without a null check.
                            names = new string[0];
                        }
                    }
                }
            }
            return names;
        }
    }
}
