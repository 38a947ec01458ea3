using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;
using ElementSnapshots;

namespace Playback
{
    /// <summary>
    /// What labels, frames, audio and layout items share: the schedule the schedule panel edits,
    /// the clock, the bookmarks, and the visual the item is drawn with.
    /// </summary>
    internal class ScheduledItem
    {
        public string Name;
        public bool IsSelected;
        // The exporter's name for the flag the undo manager sets on an item taken off the board.
        public bool IsHidden { get { return IsSelected; } set { IsSelected = value; } }
        public bool IsLoop;
        public PlaybackClock Clock;
        public int AnimationDuration;
        public ItemKind.ItemKind3 AnimationKind;
        public TimeSpan AnimationDelay;
        public List<ScheduleBookmarks.Bookmark> Bookmarks = new List<ScheduleBookmarks.Bookmark>();
        public bool HasMarkers { get { return Bookmarks.Count > 0; } }
        public List<ScheduleBookmarks.Bookmark> Markers { get { return Bookmarks; } set { Bookmarks = value; } }
        public UIElement Target;
        public Storyboard MainStoryboard;
        public List<ElementSnapshot> VisibilityEntries;

        // The schedule panel's names for the same values.
        public ItemKind.ItemKind3 RunMode { get { return AnimationKind; } set { AnimationKind = value; } }
        public TimeSpan RemainTime { get { return AnimationDelay; } set { AnimationDelay = value; } }
        public int WaitTime { get { return AnimationDuration; } set { AnimationDuration = value; } }

        /// <summary>
        /// The object the property is animated on, as the timeline snapshot builders and the
        /// schedule panel target it: the item's element (the property is not read), or null.
        /// </summary>
        public object ReadProperty(DependencyProperty property)
        {
            return Target;
        }

        /// <summary>
        /// Writes a property-panel edit to the element's property, in the property's own type;
        /// a property the panel does not keep (SceneItem.PanelProperties) is left.
        /// </summary>
        public void WriteProperty(DependencyProperty property, object value)
        {
            if (Target != null && Array.IndexOf(ElementModels.SceneItem.PanelProperties, property) >= 0)
                Target.SetValue(property, Convert.ChangeType(value, property.PropertyType));
        }
    }
}
