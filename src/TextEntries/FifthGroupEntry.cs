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
        public List<Run> azy { get { return Runs; } set { Runs = value; } }
        public string bab { get { return Border; } set { Border = value; } }
        public App.Layout.AnimationController IE0on2mTI { get { return Transition; } set { Transition = value; } }
        public string azz { get { return FontFamily; } set { FontFamily = value; } }
        public double uV7nKDt1n { get { return TransitionDuration; } set { TransitionDuration = value; } }
        public bool bac { get { return Visible; } set { Visible = value; } }
        public bool bad { get { return AutoPlay; } set { AutoPlay = value; } }
    }
}
