using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ShapeEntries
{
    /// <summary>
    /// The playable form of an overlay on a slide, in an album or on an effect host, as the
    /// project package stores it.
    /// </summary>
    internal partial class FourthGroupEntry : Overlays.OverlayItem
    {
        /// <summary>
        /// The stroke an entry is drawn with when it has no pen: brush and thickness.
        /// </summary>
        internal class Stroke
        {
            public Brush G4ntGUTS6;
            public double bfv;
        }

        public Stroke apu;

        // The package reader's names for the same values.
    }
}
