using System.Collections.Generic;

namespace TaskScheduling
{
    internal partial class ImageItem
    {
        public List<object> Elements { get { return Children; } set { Children = value; } }

        /// <summary>
        /// A copy with its own mark and child lists; the children themselves are shared.
        /// </summary>
        public ImageItem Clone()
        {
            ImageItem copy = (ImageItem)MemberwiseClone();
            copy.State = new List<ScheduleBookmarks.Bookmark>(State);
            copy.Children = new List<object>(Children);
            copy.Handler = null;
            return copy;
        }
    }
}
