using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ElementModels;

namespace Disposables
{
    internal partial class ItemGroup
    {
        public bool QmqnnWEb7;
        public bool N0qRbw28t;

        /// <summary>
        /// This is the same list as Items, not a copy.
        /// </summary>
        public List<object> Children { get { return Items; } set { Items = value; } }

        public ItemGroup()
        {
        }

        /// <summary>
        /// A group of the given items over the area.
        /// </summary>
        public ItemGroup(Rect area, List<object> items)
        {
            Bounds = area;
            // The group keeps its own list, so later changes to the passed list do not reach it;
            // the items themselves are shared. A null list throws.
            Items = new List<object>(items);
        }

        /// <summary>
        /// Builds the group's container canvas at its bounds, if it has none yet, and prepares the
        /// items inside it.
        /// </summary>
        public override void Prepare()
        {
            // The canvas is built only once. Later calls keep its size, position, background and
            // opacity even if Bounds or those settings have changed.
            if (Container == null)
            {
                Container = new Canvas();
                // Rect.Empty carries infinite values, so an empty area leaves the canvas unsized
                // at its default position.
                if (!Bounds.IsEmpty)
                {
                    Container.Width = Bounds.Width;
                    Container.Height = Bounds.Height;
                    Canvas.SetLeft(Container, Bounds.X);
                    Canvas.SetTop(Container, Bounds.Y);
                }
                Container.Background = Background;
                Container.Opacity = Opacity;
                Container.Tag = this;
            }
            foreach (object item in Items)
            {
                if (item is SceneItem) ((SceneItem)item).Prepare();
            }
            IsPrepared = true;
        }

        /// <summary>
        /// Places the items' visuals in the container: in a row for Horizontal, in a column for
        /// Vertical, each at its own bounds otherwise, with the group's spacing between them.
        /// </summary>
        public void Arrange()
        {
            if (!IsPrepared)
                Prepare();
            double offset = 0;
            foreach (object item in Items)
            {
                UIElement visual = null;
                if (item is ItemGroup) visual = ((ItemGroup)item).Container;
                if (item is Handles.PhotoItem) visual = ((Handles.PhotoItem)item).Visual;
                if (item is Overlays.OverlayItem) visual = ((Overlays.OverlayItem)item).Visual;
                if (item is Markers.ElementItem) visual = ((Markers.ElementItem)item).Visual;
                // An item with no visual, or with one that is not a FrameworkElement, is skipped
                // and does not move the offset.
                FrameworkElement element = visual as FrameworkElement;
                if (element == null) continue;
                // Visuals already in the container are not added again, so Arrange can run more
                // than once.
                if (!Container.Children.Contains(element))
                    Container.Children.Add(element);
                // In any other mode each visual stays where it already is.
                if (Mode == LayoutMode.Horizontal)
                {
                    Canvas.SetLeft(element, offset);
                    Canvas.SetTop(element, 0);
                    // With widths 100 and 50 and Spacing 10, the lefts are 0 and 110. An element
                    // with no explicit Width reads NaN, which makes every later offset NaN.
                    offset += element.Width + Spacing;
                }
                if (Mode == LayoutMode.Vertical)
                {
                    Canvas.SetLeft(element, 0);
                    Canvas.SetTop(element, offset);
                    offset += element.Height + Spacing;
                }
            }
        }

        public override void Advance()
        {
            base.Advance();
            foreach (object item in Items)
            {
                if (item is SceneItem) ((SceneItem)item).Advance();
            }
        }

        public override void Stop()
        {
            foreach (object item in Items)
            {
                if (item is SceneItem) ((SceneItem)item).Stop();
            }
            IsStopped = true;
        }

        public void Reset()
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null)
                    animation.Step = 0;
            }
            foreach (object item in Items)
            {
                // Only nested groups and photo items are reset. Overlay and element items keep
                // their state.
                if (item is ItemGroup) ((ItemGroup)item).Reset();
                if (item is Handles.PhotoItem) ((Handles.PhotoItem)item).Reset();
            }
            IsStopped = false;
        }

        /// <summary>
        /// Takes the container off its panel and lets go of the items' visuals.
        /// </summary>
        public void Release()
        {
            foreach (object item in Items)
            {
                if (item is ItemGroup) ((ItemGroup)item).Release();
                if (item is Handles.PhotoItem) ((Handles.PhotoItem)item).Release();
                if (item is Overlays.OverlayItem) ((Overlays.OverlayItem)item).Release();
                if (item is Markers.ElementItem) ((Markers.ElementItem)item).Release();
            }
            // The container is taken off only when its parent is a Panel. Either way the group
            // drops it, so a later Prepare builds a new one.
            Panel parent = Container == null ? null : VisualTreeHelper.GetParent(Container) as Panel;
            if (parent != null)
                parent.Children.Remove(Container);
            Container = null;
            IsReleased = true;
        }
    }
}
