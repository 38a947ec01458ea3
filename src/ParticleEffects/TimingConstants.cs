using System;

namespace ParticleEffects
{
    /// <summary>
    /// Timings of the particle overlay: the whole run, the tick and the closing fade.
    /// </summary>
    internal static class TimingConstants
    {
        public static TimeSpan ii = TimeSpan.FromSeconds(10);
        public static TimeSpan k97uAGXdo = TimeSpan.FromMilliseconds(100);
        public static TimeSpan GbOTqiWaP = TimeSpan.FromSeconds(1);
    }
}
