using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using ElementSnapshots;

namespace AudioItems
{
    internal partial class AudioItem
    {
        public double Volume = 0.5;
        public TimeSpan Offset;
        public TimeSpan Length;
        public string Url;

        public string SourceName { get { return Name; } set { Name = value; } }
        public UIElement Visual { get { return Target; } set { Target = value; } }

        public AudioItem()
        {
        }

        public AudioItem(string source) : base(source)
        {
        }

        /// <summary>
        /// Takes the length and volume from the player once it knows them.
        /// </summary>
        public void Refresh()
        {
            if (Player == null) return;
            // Length changes only once the player reports a duration, and otherwise keeps its
            // earlier value.
            if (Player.NaturalDuration.HasTimeSpan)
                Length = Player.NaturalDuration.TimeSpan;
            // Volume is pushed on every call, so a change reaches the player at the next Refresh.
            Player.Volume = Volume;
        }
    }
}
