using Playback;

namespace AudioItems
{
    /// <summary>
    /// An audio file played by a frame or a column, with the animation that times it.
    /// </summary>
    internal partial class AudioItem : PlayerItem
    {
        public PlaybackClock Timing;
    }
}
