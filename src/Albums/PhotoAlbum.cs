using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Disposables;
using ElementModels;

namespace Albums
{
    /// <summary>
    /// The playable form of a group: an album of pictures, overlays, elements, shapes and inner
    /// albums, as the project package stores it.
    /// </summary>
    internal partial class PhotoAlbum : ItemGroup
    {
        /// <summary>
        /// Placement an album gives one of its items: the transform, its origin, and the alpha
        /// (0 to 255) the item is drawn with.
        /// </summary>
        internal class TransformInfo
        {
            public Transform Transform;
            public Point Origin;
            public byte Alpha = 255;

            public object CreateTransform()
            {
                return Transform == null ? Transform.Identity : Transform.Clone();
            }
        }

        public bool thw9ZhYP2;
        public int Layer;
        public double Angle;
        public Border Frame;
        public Stretch Stretch;
        public object SelectedItem;
        public new Canvas Decorations;
        public Dictionary<object, TransformInfo> Placements = new Dictionary<object, TransformInfo>();

        public LayoutMode SourceKind { get { return Mode; } set { Mode = value; } }
        public string SourceFile { get { return Source; } set { Source = value; } }
        public List<ScheduleBookmarks.Bookmark> AttachedItems { get { return Bookmarks; } set { Bookmarks = value; } }
        public ElementNodes.ItemBase Node { get { return Schedule; } set { Schedule = value; } }
        public App.Layout.AnimationController FileReference { get { return Transition; } set { Transition = value; } }
        public List<AnimationBase> Effects { get { return Animations; } set { Animations = value; } }

        // The package reader's names for the same values.
        public string CJ3O5ZIZ9 { get { return Name; } set { Name = value; } }
        public Brush tbdFiqJgj { get { return Background; } set { Background = value; } }
        public List<string> upLyWcmBL { get { return base.Decorations; } set { base.Decorations = value; } }
        public App.Layout.AnimationController BVWzhiuss { get { return Transition; } set { Transition = value; } }

        /// <summary>
        /// The album's place on its parent: the canvas position and size of its visual when there
        /// is one, otherwise the stored bounds.
        /// </summary>
        public Rect GetBounds()
        {
            return GetVisualBounds();
        }

        /// <summary>
        /// The placement the album gives the item, or null when the item keeps its own.
        /// </summary>
        public TransformInfo GetTransformInfo(object item)
        {
            TransformInfo info;
            if (item != null && Placements.TryGetValue(item, out info))
                return info;
            return null;
        }
    }
}
