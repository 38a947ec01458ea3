using System;

namespace ClipboardEntries
{
    /// <summary>
    /// An effect cut from a section of the easing editor, with the time of that section, so paste
    /// can put it back there.
    /// </summary>
    internal class ClipboardEntry
    {
        public ElementModels.AnimationBase bgw;
        public TimeSpan nfb3eMESg;
    }
}
