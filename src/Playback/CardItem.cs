using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ElementSnapshots;

namespace Playback
{
    /// <summary>
    /// What labels and frames share: the card (a border at the item's bounds) they are shown in,
    /// its storyboard, and the notes and children they hold.
    /// </summary>
    internal class CardItem : ScheduledItem
    {
        public Rect Bounds;
        public string StoryboardXaml;
        // The exporter's name for the undo manager's taken-off-the-board flag (as isLoaded on a slide).
        public bool IsLoaded { get { return IsSelected; } set { IsSelected = value; } }
        public bool HasFailed;
        public Image PreviewImage;
        public List<ElementAnnotations.Annotation> Annotations = new List<ElementAnnotations.Annotation>();
        public List<object> Children = new List<object>();
        public bool CmyTDvsnG;
        public bool oHnoAmwjp;
        public object Owner;
        // The card is the item's element on the canvas: one storage with Target/Element/Frame.
        public Border Border { get { return Target as Border; } set { Target = value; } }
        public Canvas Container;
        public TextBlock tbdFiqJgj;
        public ScalableBlocks.ScalableItem Track;
        public ScalableBlocks.ScalableItem Renderer { get { return Track; } set { Track = value; } }

        public List<ElementSnapshot> VisibilityQueue { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public List<ElementAnnotations.Annotation> Notes { get { return Annotations; } set { Annotations = value; } }
        public List<object> Items { get { return Children; } set { Children = value; } }
        public UIElement Element { get { return Target; } set { Target = value; } }
        public UIElement View { get { return Target; } set { Target = value; } }
        public Size Size { get { return Bounds.Size; } }

        // The package reader's names for the same values.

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

        public double GetPropertyValue(DependencyProperty property)
        {
            return Target == null ? 0 : Convert.ToDouble(Target.GetValue(property));
        }

        /// <summary>
        /// A copy with its own lists and no card.
        /// </summary>
        protected CardItem CopyCard()
        {
            CardItem copy = (CardItem)MemberwiseClone();
            copy.Target = null;
            copy.Clock = Clock == null ? null : Clock.Clone();
            copy.Bookmarks = new List<ScheduleBookmarks.Bookmark>(Bookmarks);
            copy.Annotations = new List<ElementAnnotations.Annotation>();
            copy.Children = new List<object>(Children);
            copy.VisibilityEntries = null;
            return copy;
        }
    }
}
