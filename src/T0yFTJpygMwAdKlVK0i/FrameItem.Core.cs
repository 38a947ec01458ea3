using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using App.Tree;
using tabvQ9B2GaYpm88kNZv;

namespace T0yFTJpygMwAdKlVK0i
{
    internal partial class FrameItem
    {
        public bool CmyTDvsnG;
        public bool oHnoAmwjp;
        public object Owner;
        public UIElement Target;
        public Border Border;
        public Canvas Container;
        public TextBlock tbdFiqJgj;
        public Storyboard MainStoryboard;
        public List<ElementSnapshot> VisibilityEntries;
        public u2Ej0pBhoHuqW8QLuGl.ScalableItem Track;
        public u2Ej0pBhoHuqW8QLuGl.ScalableItem Renderer;

        public Storyboard MaPEjNva9 { get { return MainStoryboard; } set { MainStoryboard = value; } }
        public List<ElementSnapshot> USMS8FpDk { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public List<ElementSnapshot> VisibilityQueue { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public List<ak.Annotation> Notes { get { return Annotations; } set { Annotations = value; } }
        public List<object> Items { get { return Children; } set { Children = value; } }
        public UIElement Element { get { return Target; } set { Target = value; } }
        public UIElement View { get { return Target; } set { Target = value; } }
        public Size Size { get { return Bounds.Size; } }

        /// <summary>
        /// Builds the item's card, a border at its bounds, when it has none yet.
        /// </summary>
        public void Prepare()
        {
            if (Target != null) return;
            Border card = new Border();
            card.Width = Bounds.Width;
            card.Height = Bounds.Height;
            Canvas.SetLeft(card, Bounds.X);
            Canvas.SetTop(card, Bounds.Y);
            card.Tag = this;
            Border = card;
            Target = card;
        }

        /// <summary>
        /// Shows the item's card and runs its clock from the start.
        /// </summary>
        public void Start()
        {
            Prepare();
            Target.Visibility = Visibility.Visible;
            if (Clock != null)
                Clock.Restart();
            FrameworkElement element = Target as FrameworkElement;
            if (MainStoryboard != null && element != null)
                MainStoryboard.Begin(element, true);
        }

        public void ResetState()
        {
            IsSelected = false;
            if (Clock != null)
                Clock.Reset();
        }

        public object ReadProperty(DependencyProperty property)
        {
            return Target == null ? null : Target.GetValue(property);
        }

        public double GetPropertyValue(DependencyProperty property)
        {
            object value = ReadProperty(property);
            return value == null ? 0 : Convert.ToDouble(value);
        }

        public Timeline Animation { get { return OpacityAnimation; } set { OpacityAnimation = value; } }
        public UIElement Frame { get { return Target; } set { Target = value; } }

        /// <summary>
        /// The frame's flag for a setting: whether it takes input.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection setting)
        {
            return IsEnabled;
        }

        /// <summary>
        /// A copy with its own lists and no card.
        /// </summary>
        public FrameItem Clone()
        {
            FrameItem copy = (FrameItem)MemberwiseClone();
            copy.Target = null;
            copy.Border = null;
            copy.Clock = Clock == null ? null : Clock.Clone();
            copy.Bookmarks = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>(Bookmarks);
            copy.Annotations = new List<ak.Annotation>();
            copy.Children = new List<object>(Children);
            copy.VisibilityEntries = null;
            return copy;
        }
    }
}
