using System.Collections.Generic;

namespace TaskScheduling
{
    /// <summary>
    /// One cluster of a project: its key, its scheduled marks and the boxes, slides, frames,
    /// labels and effect hosts it holds, in order.
    /// </summary>
    internal partial class ImageItem
    {
        public string Key;
        public bool IsActive;
        public List<ScheduleBookmarks.Bookmark> State = new List<ScheduleBookmarks.Bookmark>();
        public List<object> Children = new List<object>();
        public ScalableBlocks.ScalableItem Handler;

        // The package reader's names for the same values.
    }
}
