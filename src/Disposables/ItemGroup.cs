using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using AnimatedLayout;
using ElementModels;

namespace Disposables
{
    /// <summary>
    /// A group of items on a column: the editing form kept by the manifest loader in edit mode, and
    /// the base of the playable PhotoAlbum. Groups nest.
    /// </summary>
    internal partial class ItemGroup : SceneItem
    {
        public enum LayoutMode
        {
            Auto,
            Crop,
            Fill,
            Fit,
            Grid,
            Horizontal,
            Vertical,
            Writer,
            // The package's names for the three layouts (ItemKind.GetSourceLabel writes them).
            NextExecuted = Vertical,
            Slideshow = Horizontal,
            Publish = Grid,
        }

        public string Ellipsis;
        public Thickness Padding;
        public double CornerRadius;
        public double Spacing;
        public LayoutMode Mode;
        public string SourceFolder;
        public string Source;
        public List<string> Decorations = new List<string>();
        public List<object> Items = new List<object>();
        public List<XmlNode> AnimationNodes = new List<XmlNode>();
        public List<ScheduleBookmarks.Bookmark> Bookmarks = new List<ScheduleBookmarks.Bookmark>();
        public Canvas Container;

        // Names other readers use for the same values.

        /// <summary>
        /// The longest run among the group's own animations and its items.
        /// </summary>
        public override TimeSpan GetDuration()
        {
            TimeSpan longest = base.GetDuration();
            foreach (object item in Items)
            {
                if (!(item is SceneItem)) continue;
                TimeSpan duration = ((SceneItem)item).GetDuration();
                if (duration > longest)
                    longest = duration;
            }
            return longest;
        }

        /// <summary>
        /// Points the group's animations at its container and starts the items inside it the same
        /// way.
        /// </summary>
        public override void Start(PlaybackContext context)
        {
            StartAnimations(Container);
            foreach (object item in Items)
            {
                if (item is SceneItem) ((SceneItem)item).Start(context);
            }
        }
    }
}
