using System;
using System.Windows;

namespace Playback
{
    /// <summary>
    /// One step of an item's clock: from Time on, the item has the given visibility. Duration is
    /// how long the step lasts, filled in when the clock hands the step out.
    /// </summary>
    internal class KeyFrame
    {
        public TimeSpan Time;
        public Visibility State;
        public TimeSpan Duration;

        public KeyFrame(TimeSpan time, Visibility state)
        {
            Time = time;
            State = state;
        }

        public Visibility Value { get { return State; } set { State = value; } }
        public Visibility Visibility { get { return State; } set { State = value; } }
    }
}
