using System.Collections.Generic;
using MediaViewer;
using TaskScheduling;

namespace Merging
{
    /// <summary>
    /// How a second project is merged into the open one. Segments are matched by Key, and so are
    /// the blocks inside matched segments. Each entry says where incoming content goes:
    /// - Payload an open segment or block, IsDone false: History holds the incoming items to add to
    ///   it (the editor adds them from the last to the first);
    /// - Payload an open segment, IsDone true: History[0] is an incoming block to add whole;
    /// - Payload the plan itself: History[0] is an incoming segment with no match, added as a new
    ///   segment.
    /// </summary>
    internal class MergePlan
    {
        internal class Entry
        {
            public object Payload;
            public bool IsDone;
            public List<object> History = new List<object>();
        }

        public List<Entry> Entries = new List<Entry>();

        public bool HasChanges
        {
            get { return Entries.Count > 0; }
        }

        public MergePlan(List<ImageItem> open, List<ImageItem> incoming)
        {
            foreach (ImageItem segment in incoming)
            {
                ImageItem target = null;
                foreach (ImageItem candidate in open)
                {
                    if (candidate.Key == segment.Key) { target = candidate; break; }
                }
                if (target == null)
                {
                    Add(this, true).History.Add(segment);
                    continue;
                }
                Entry loose = null;
                foreach (object child in segment.Children)
                {
                    if (child.GetType() == typeof(BoxItem))
                    {
                        BoxItem box = (BoxItem)child;
                        BoxItem openBox = FindBox(target, box.Key);
                        if (openBox == null)
                        {
                            Add(target, true).History.Add(box);
                        }
                        else if (box.Items2.Count > 0)
                        {
                            Entry entry = Add(openBox, false);
                            for (int index = box.Items2.Count - 1; index >= 0; index--)
                                entry.History.Add(box.Items2[index]);
                        }
                        continue;
                    }
                    if (loose == null) loose = Add(target, false);
                    loose.History.Insert(0, child);
                }
            }
        }

        private Entry Add(object payload, bool isDone)
        {
            Entry entry = new Entry();
            entry.Payload = payload;
            entry.IsDone = isDone;
            Entries.Add(entry);
            return entry;
        }

        private static BoxItem FindBox(ImageItem segment, string key)
        {
            foreach (object child in segment.Children)
            {
                if (child.GetType() == typeof(BoxItem) && ((BoxItem)child).Key == key)
                    return (BoxItem)child;
            }
            return null;
        }
    }
}
