using System;
using System.Collections.Generic;
using System.Windows;

namespace Playback
{
    /// <summary>
    /// The show/hide clock of an item: key frames in time order, each switching the item's
    /// visibility, shifted by Offset. RunController hands the steps out one after another.
    /// </summary>
    internal class PlaybackClock
    {
        public List<KeyFrame> KeyFrames = new List<KeyFrame>();
        public TimeSpan Offset;
        public bool Loop;
        public TimeSpan CurrentTime;
        private int position;

        public TimeSpan BeginTime { get { return Offset; } set { Offset = value; } }

        public bool IsEmpty { get { return KeyFrames == null || KeyFrames.Count == 0; } }

        public TimeSpan Begin { get { return IsEmpty ? TimeSpan.Zero : KeyFrames[0].Time; } }

        public TimeSpan End { get { return IsEmpty ? TimeSpan.Zero : KeyFrames[KeyFrames.Count - 1].Time; } }

        public TimeSpan StartTime { get { return Begin; } }

        public void Reset()
        {
            position = 0;
        }

        /// <summary>
        /// Starts again from the first key frame.
        /// </summary>
        public void Restart()
        {
            Reset();
            CurrentTime = Begin;
        }

        /// <summary>
        /// Moves to the given time: the next step handed out is the first key frame at or after
        /// it.
        /// </summary>
        public void Seek(TimeSpan time)
        {
            CurrentTime = time;
            position = 0;
            while (!IsEmpty && position < KeyFrames.Count && KeyFrames[position].Time < time)
                position++;
        }

        /// <summary>
        /// Puts the key frames back in time order after they were edited, and starts over.
        /// </summary>
        public void Rebuild()
        {
            if (KeyFrames != null)
                KeyFrames.Sort((a, b) => a.Time.CompareTo(b.Time));
            Restart();
        }

        /// <summary>
        /// The time of the last key frame, where the clock's run ends.
        /// </summary>
        public TimeSpan GetDuration()
        {
            return End;
        }

        /// <summary>
        /// The next step, with its Duration set to the time until the following key frame. Past
        /// the last key frame it gives a step of zero duration.
        /// </summary>
        public KeyFrame RunController()
        {
            if (IsEmpty || position >= KeyFrames.Count - 1)
            {
                position = IsEmpty ? 0 : KeyFrames.Count;
                return new KeyFrame(End, Visibility.Hidden);
            }
            KeyFrame frame = KeyFrames[position];
            CurrentTime = frame.Time;
            frame.Duration = KeyFrames[position + 1].Time - frame.Time;
            position++;
            return frame;
        }

        /// <summary>
        /// How far the clock is shifted before its first key frame.
        /// </summary>
        public TimeSpan GetSkipTime()
        {
            return Offset;
        }

        /// <summary>
        /// How long the item stays visible from its first visible key frame.
        /// </summary>
        public TimeSpan GetFrameDelay()
        {
            if (IsEmpty) return TimeSpan.Zero;
            for (int i = 0; i < KeyFrames.Count - 1; i++)
            {
                if (KeyFrames[i].State == Visibility.Visible)
                    return KeyFrames[i + 1].Time - KeyFrames[i].Time;
            }
            return TimeSpan.Zero;
        }

        public PlaybackClock Clone()
        {
            PlaybackClock copy = new PlaybackClock();
            copy.Offset = Offset;
            copy.Loop = Loop;
            copy.KeyFrames = new List<KeyFrame>();
            if (KeyFrames != null)
            {
                foreach (KeyFrame frame in KeyFrames)
                    copy.KeyFrames.Add(new KeyFrame(frame.Time, frame.State));
            }
            return copy;
        }
    }

    internal static class PlaybackClockChecks
    {
        /// <summary>
        /// Whether the clock has key frames to run; an item without a clock (null) has none.
        /// </summary>
        public static bool IsValid(this PlaybackClock clock)
        {
            return clock != null && !clock.IsEmpty;
        }
    }
}
