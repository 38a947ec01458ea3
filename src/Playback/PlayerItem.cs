using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ElementSnapshots;

namespace Playback
{
    /// <summary>
    /// What audio and layout items share: the file played by a media element at the item's
    /// bounds, and the animation that times it.
    /// </summary>
    internal class PlayerItem : ScheduledItem
    {
        public string File;
        public string Id;
        public Rect Bounds;
        public bool IsTemplate;
        // The loader's name for the item's storyboard, which the editor reads as MainStoryboard.
        public Storyboard Animation { get { return MainStoryboard; } set { MainStoryboard = value; } }
        public Timeline AlternateAnimation;
        public MediaElement Player;
        public ObjectAnimationUsingKeyFrames VisibilityAnimation;
        public List<string> Items = new List<string>();

        public List<ElementSnapshot> Snapshots { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public MediaElement Media { get { return Player; } set { Player = value; } }
        public string Source { get { return File; } set { File = value; } }

        public PlayerItem()
        {
        }

        public PlayerItem(string source)
        {
            File = source;
        }

        /// <summary>
        /// Builds the media element that plays the file, at the item's bounds, paused.
        /// </summary>
        public void CreatePlayer()
        {
            MediaElement player = new MediaElement();
            player.LoadedBehavior = MediaState.Manual;
            player.UnloadedBehavior = MediaState.Manual;
            if (File != null)
                player.Source = new Uri(File, UriKind.RelativeOrAbsolute);
            if (!Bounds.IsEmpty)
            {
                player.Width = Bounds.Width;
                player.Height = Bounds.Height;
                Canvas.SetLeft(player, Bounds.X);
                Canvas.SetTop(player, Bounds.Y);
            }
            Player = player;
            Target = player;
        }

        public void Prepare()
        {
            if (Player == null)
                CreatePlayer();
        }

        /// <summary>
        /// The copy a duplicate command adds: the same file, bounds, schedule and animations, with
        /// a clock and item and bookmark lists of its own and no player or visual yet, as
        /// CardItem.CopyCard copies a card.
        /// </summary>
        public PlayerItem Clone()
        {
            PlayerItem copy = (PlayerItem)MemberwiseClone();
            copy.Player = null;
            copy.Target = null;
            copy.Clock = Clock == null ? null : Clock.Clone();
            copy.Items = new List<string>(Items);
            copy.Bookmarks = new List<ScheduleBookmarks.Bookmark>(Bookmarks);
            copy.VisibilityEntries = null;
            return copy;
        }

        /// <summary>
        /// Stops the player and rewinds it and the clock to the start.
        /// </summary>
        public void Reset()
        {
            if (Player != null)
            {
                Player.Stop();
                Player.Position = TimeSpan.Zero;
            }
            if (Clock != null)
                Clock.Reset();
        }
    }
}
