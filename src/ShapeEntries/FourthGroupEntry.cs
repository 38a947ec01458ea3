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
        public List<string> apr { get { return Decorations; } set { Decorations = value; } }
        public Storyboard Ehpr5cVK6 { get { return Storyboard; } set { Storyboard = value; } }
        public FrameworkElement uidh2x3Sf { get { return Host; } set { Host = value; } }
        public List<ScheduleBookmarks.Bookmark> apv { get { return Bookmarks; } set { Bookmarks = value; } }
        public App.Layout.AnimationController EJD4nS67S { get { return Transition; } set { Transition = value; } }
        public string dltwbflUP { get { return Name; } set { Name = value; } }
        public Brush apo { get { return Background; } set { Background = value; } }
        public bool apt { get { return Locked; } set { Locked = value; } }
        public double vyiMi1Dxu { get { return TransitionDuration; } set { TransitionDuration = value; } }
        public bool xUI23P6B1 { get { return Visible; } set { Visible = value; } }
        public bool DObtbwqXH { get { return AutoPlay; } set { AutoPlay = value; } }
    }
}
