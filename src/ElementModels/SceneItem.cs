using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using AnimatedLayout;
using App.Tree;
using ElementSnapshots;

namespace ElementModels
{
    /// <summary>
    /// What pictures, overlays, text elements and groups share: their place and look, their
    /// animations and schedule, the visual they are drawn with, and the state of their playing.
    /// </summary>
    internal class SceneItem
    {
        public string Name;
        public string Id;
        public Rect Bounds;
        public Brush Background;
        public double Opacity = 1;
        public double TransitionDuration;
        public bool Visible = true;
        public List<AnimationBase> Animations = new List<AnimationBase>();
        public ElementNodes.ItemBase Schedule;
        public App.Layout.AnimationController Transition;
        public UIElement Visual;
        public bool IsPrepared;
        public bool IsReleased;
        public bool IsRemoved;
        public bool IsStopped;
        public ReportExport.ExportOptions Options = new ReportExport.ExportOptions();

        // The state the playable forms (BitmapItem, FourthGroupEntry, FifthGroupEntry,
        // PhotoAlbum) keep.
        public bool IsDisplayed = true;
        public bool IsPrinted;
        public bool IsSelected;
        // The exporter's, the player's and the editor's names for the flag the undo manager sets
        // on an item taken off the board (MarkSelected/ClearSelected): one flag.
        public bool IsHidden { get { return IsSelected; } set { IsSelected = value; } }
        public bool IsExcluded { get { return IsSelected; } set { IsSelected = value; } }
        public bool IsSkipped { get { return IsSelected; } set { IsSelected = value; } }
        public bool IsTemplate;
        public bool IsTransient;
        public bool NeedsSnapshot;
        public bool UsesOwnAnimation;
        public List<Timeline> AnimationSource;
        public List<ElementSnapshot> VisibilityEntries;

        public UIElement Element { get { return Visual; } set { Visual = value; } }
        public List<ElementSnapshot> Snapshots { get { return VisibilityEntries; } set { VisibilityEntries = value; } }

        /// <summary>
        /// The longest run of the item's animations.
        /// </summary>
        public virtual TimeSpan GetDuration()
        {
            TimeSpan longest = TimeSpan.Zero;
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null && animation.Timing.Duration > longest)
                    longest = animation.Timing.Duration;
            }
            return longest;
        }

        /// <summary>
        /// Makes the item ready to play (its visual, where it builds one).
        /// </summary>
        public virtual void Prepare()
        {
            IsPrepared = true;
        }

        public virtual void Stop()
        {
            IsStopped = true;
        }

        /// <summary>
        /// Points every animation at the item's visual and reads the visual's current values, so
        /// the animations start from where the item is drawn on the host's canvas, then starts
        /// each on the item.
        /// </summary>
        public virtual void Start(PlaybackContext context)
        {
            StartAnimations(Visual);
        }

        protected void StartAnimations(UIElement target)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation == null) continue;
                animation.TargetObject = target;
                AnimationBase.Refresh(animation);
                AnimationBase.Play(animation, this);
            }
        }

        /// <summary>
        /// Moves every animation of the item one step on; an image effect is shown on the item
        /// at that step the way a seek shows it.
        /// </summary>
        public virtual void Advance()
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation == null) continue;
                animation.Step++;
                Charts.ChartControl.SeekEffect(animation, this, animation, TimeSpan.FromTicks(animation.Timing.Interval.Ticks * animation.Step));
            }
        }

        /// <summary>
        /// Puts a newly built visual at the item's bounds (sized to them when asked), with the
        /// item's opacity and visibility, and keeps it as the item's visual.
        /// </summary>
        protected void PlaceVisual(FrameworkElement element, bool sized)
        {
            if (!Bounds.IsEmpty)
            {
                if (sized)
                {
                    element.Width = Bounds.Width;
                    element.Height = Bounds.Height;
                }
                Canvas.SetLeft(element, Bounds.X);
                Canvas.SetTop(element, Bounds.Y);
            }
            element.Opacity = Opacity;
            element.Visibility = Visible ? Visibility.Visible : Visibility.Hidden;
            element.Tag = this;
            Visual = element;
        }

        /// <summary>
        /// The item's place on its parent: the canvas position and size of its visual when there
        /// is one, otherwise the stored bounds.
        /// </summary>
        protected Rect GetVisualBounds()
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (element == null)
                return Bounds;
            return new Rect(Canvas.GetLeft(element), Canvas.GetTop(element), element.Width, element.Height);
        }

        /// <summary>
        /// Takes the item's visual off its panel and lets go of it.
        /// </summary>
        protected void ReleaseVisual()
        {
            Panel parent = Visual == null ? null : VisualTreeHelper.GetParent(Visual) as Panel;
            if (parent != null)
                parent.Children.Remove(Visual);
            Visual = null;
            IsReleased = true;
        }

        /// <summary>
        /// An image control showing the picture at its own size.
        /// </summary>
        protected static Image ToImage(ImageSource picture, int width, int height)
        {
            Image image = new Image();
            image.Source = picture;
            image.Width = width;
            image.Height = height;
            return image;
        }

        /// <summary>
        /// The object the property is animated on, as the timeline snapshot builders target it:
        /// for a transform property the matching transform of the visual's transform group,
        /// otherwise the item's visual; null without one.
        /// </summary>
        public object ReadProperty(DependencyProperty property)
        {
            TransformGroup group = Visual == null ? null : Visual.RenderTransform as TransformGroup;
            if (group != null && typeof(Transform).IsAssignableFrom(property.OwnerType)) return AnimationTimelines.LayoutHelper.FindTransform(group, property.OwnerType);
            return Visual;
        }

        /// <summary>
        /// The numbers the property panel keeps on an item's visual: its place, size, opacity and
        /// order. Any other property the panel's strips name reads as 0 and takes no edit.
        /// </summary>
        internal static readonly DependencyProperty[] PanelProperties = { Canvas.LeftProperty, Canvas.TopProperty, FrameworkElement.WidthProperty, FrameworkElement.HeightProperty, UIElement.OpacityProperty, Panel.ZIndexProperty };

        public double GetPropertyValue(DependencyProperty property)
        {
            return Visual == null || Array.IndexOf(PanelProperties, property) < 0 ? 0 : Convert.ToDouble(Visual.GetValue(property));
        }

        /// <summary>
        /// Writes a property-panel number to the visual's property, in the property's own type,
        /// so that GetPropertyValue reads it back; a property the panel does not keep is left.
        /// </summary>
        public void SetPropertyValue(DependencyProperty property, double value)
        {
            if (Visual != null && Array.IndexOf(PanelProperties, property) >= 0)
                Visual.SetValue(property, Convert.ChangeType(value, property.PropertyType));
        }

        /// <summary>
        /// The flag of the setting in the first of the item's animations that carries it.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection setting)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null && animation.GetFlag(setting))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a property-panel flag to every one of the item's animations, so that GetFlag
        /// reads it back.
        /// </summary>
        public void SetFlag(ItemKind.ClipDirection setting, bool flag)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null)
                    animation.SetFlag(setting, flag);
            }
        }

        public void ApplySnapshot(ElementSnapshot snapshot)
        {
            if (Visual != null && snapshot.Property != null)
                Visual.SetValue(snapshot.Property, snapshot.Value);
        }

        public void ResetState()
        {
            IsSelected = false;
            IsPrepared = false;
            IsStopped = false;
            IsReleased = false;
        }
    }
}
