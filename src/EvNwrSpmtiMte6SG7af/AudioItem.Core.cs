using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Playback;
using tabvQ9B2GaYpm88kNZv;

namespace EvNwrSpmtiMte6SG7af
{
    internal partial class AudioItem
    {
        public bool IsTemplate;
        public UIElement Target;
        public MediaElement Player;
        public Storyboard MainStoryboard;
        public ObjectAnimationUsingKeyFrames VisibilityAnimation;
        public List<ElementSnapshot> VisibilityEntries;

        public List<ElementSnapshot> Snapshots { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public MediaElement Media { get { return Player; } set { Player = value; } }
        public string Source { get { return File; } set { File = value; } }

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

        public object ReadProperty(DependencyProperty property)
        {
            return Target == null ? null : Target.GetValue(property);
        }

        public double Volume = 0.5;
        public TimeSpan Offset;
        public TimeSpan Length;
        public string Url;

        public string SourceName { get { return Name; } set { Name = value; } }
        public UIElement Visual { get { return Target; } set { Target = value; } }
        public List<ElementSnapshot> biw { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public Storyboard NZ1ccun2f { get { return MainStoryboard; } set { MainStoryboard = value; } }
        public bool lBaajdASY { get { return IsHidden; } set { IsHidden = value; } }

        public AudioItem()
        {
        }

        public AudioItem(string source)
        {
            File = source;
        }

        /// <summary>
        /// Takes the length and volume from the player once it knows them.
        /// </summary>
        public void Refresh()
        {
            if (Player == null) return;
            if (Player.NaturalDuration.HasTimeSpan)
                Length = Player.NaturalDuration.TimeSpan;
            Player.Volume = Volume;
        }
    }
}
