using System;

namespace ScheduleBookmarks
{
    /// <summary>
    /// One scheduled point of an item: either a calendar date and time, or a time span.
    /// </summary>
    internal class Bookmark
    {
        public bool IsDateTime;
        public DateTime DateTimeValue;
        public TimeSpan TimeSpanValue;

        public Bookmark(DateTime value)
        {
            IsDateTime = true;
            DateTimeValue = value;
        }

        public Bookmark(TimeSpan value)
        {
            IsDateTime = false;
            TimeSpanValue = value;
        }

        // The package writer's names: a mark that uses the time span writes Time, otherwise it
        // writes the date under Value (boxes) or Frame (slides, frames and effect hosts).
        public bool UsesTime { get { return !IsDateTime; } }
        public bool IsTimed { get { return !IsDateTime; } }
        public TimeSpan Time { get { return TimeSpanValue; } }
        public DateTime Value { get { return DateTimeValue; } }
        public DateTime Frame { get { return DateTimeValue; } }

        // The names labels and layout items use for their markers.
        public bool UsesOffset { get { return !IsDateTime; } }
        public TimeSpan Offset { get { return TimeSpanValue; } }
        public DateTime Index { get { return DateTimeValue; } }
    }
}
