using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using Playback;
using ElementSnapshots;

namespace LayoutItems
{
    internal partial class LayoutItem
    {
        public bool IsActive;
        public bool IsModified;
        public bool Q7SDt5Uct;
        public double Position;
        public double Brightness;
        public double Contrast;
        public TimeSpan StartOffset;
        public PlaybackClock ExternalClock;
        public List<ElementNodes.ItemBase> Elements = new List<ElementNodes.ItemBase>();


        public LayoutItem()
        {
        }

        public LayoutItem(string source) : base(source)
        {
        }

        /// <summary>
        /// The copy a duplicate command adds, with an element list of its own.
        /// </summary>
        public new LayoutItem Clone()
        {
            LayoutItem copy = (LayoutItem)base.Clone();
            copy.Elements = new List<ElementNodes.ItemBase>(Elements);
            return copy;
        }

        /// <summary>
        /// Opens the file in the player, building the player first when needed.
        /// </summary>
        public void Open()
        {
            Prepare();
            Player.Source = new Uri(File, UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Rebuilds the visibility animation from the clock's key frames, shifted by the start
        /// offset.
        /// </summary>
        public void UpdateClock()
        {
            PlaybackClock clock = ExternalClock != null ? ExternalClock : Clock;
            if (clock == null || clock.KeyFrames == null)
            {
                VisibilityAnimation = null;
                return;
            }
            ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
            foreach (KeyFrame frame in clock.KeyFrames)
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(frame.State, KeyTime.FromTimeSpan(frame.Time + StartOffset)));
            VisibilityAnimation = animation;
        }

        /// <summary>
        /// One page per non-empty line of a page list: the line names the page's file.
        /// </summary>
        public static List<LayoutItem> ParseList(string content)
        {
            List<LayoutItem> items = new List<LayoutItem>();
            if (content == null) return items;
            foreach (string line in content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string file = line.Trim();
                if (file.Length > 0)
                    items.Add(new LayoutItem(file));
            }
            return items;
        }
    }
}
