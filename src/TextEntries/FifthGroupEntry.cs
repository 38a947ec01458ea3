using System.Collections.Generic;
using System.Windows.Documents;

namespace TextEntries
{
    /// <summary>
    /// The playable form of a text element on a slide, in an album or on an effect host, as the
    /// project package stores it.
    /// </summary>
    internal partial class FifthGroupEntry : Markers.ElementItem
    {
        // The text colour as the package stores it, a whole number.
        public int baa;

        // The package reader's names for the same values.
    }
}
