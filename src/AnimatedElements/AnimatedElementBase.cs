using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace AnimatedElements
{
    /// <summary>
    /// An image on the board that plays its own storyboard: its bitmap, bounds, origin and size,
    /// the saved storyboard and transform, and its place in the playback.
    /// </summary>
    internal class AnimatedElementBase
    {
        public string Name;
        // Hidden elements are skipped by playback.
        public bool hyEa5bTbG;
        public Image U0gH0OhTf;
        public UIElement Lne8APla8;
        public BitmapImage aye;
        // Render-transform origin (relative), opacity, width and height.
        public Point ayb;
        public double XWLUCWaG1;
        public double wm9tr90BN;
        public double a0BdWA6x3;
        public Rect H1xKCh0Jf;
        // Display time, current position and start position.
        public TimeSpan iqhPhNoX0;
        public TimeSpan aP9g7PalT;
        public TimeSpan kHKNt0hKo;
        // Saved storyboard and transform, as XAML.
        public string NwajURNPG;
        public string xcADWt12I;
        public Storyboard ayf;
        public Steppers.Stepper S1CzQRJer;

        /// <summary>
        /// Gets the element ready to play: resets it, and unless it is hidden puts it at its start
        /// position and builds its image. False for a hidden element.
        /// </summary>
        public virtual bool BeginPlayback()
        {
            RcCvOKvU8();
            if (hyEa5bTbG)
                return false;
            aP9g7PalT = kHKNt0hKo;
            aym();
            return true;
        }

        /// <summary>
        /// The same preparation, as the element finder calls it on a found element's copy.
        /// </summary>
        public bool Prepare()
        {
            return BeginPlayback();
        }

        /// <summary>
        /// Stops the storyboard and goes back to the beginning.
        /// </summary>
        public void RcCvOKvU8()
        {
            if (ayf != null && U0gH0OhTf != null)
                ayf.Stop(U0gH0OhTf);
            aP9g7PalT = TimeSpan.Zero;
        }

        /// <summary>
        /// Builds the image if there is none and applies the origin, opacity and size to it.
        /// </summary>
        public void aym()
        {
            if (U0gH0OhTf == null)
                U0gH0OhTf = Vtiek9N4c();
            U0gH0OhTf.RenderTransformOrigin = ayb;
            U0gH0OhTf.Opacity = XWLUCWaG1;
            U0gH0OhTf.Width = wm9tr90BN;
            U0gH0OhTf.Height = a0BdWA6x3;
            Lne8APla8 = U0gH0OhTf;
        }

        /// <summary>
        /// A new image of the element's bitmap, stretched to its size.
        /// </summary>
        public Image Vtiek9N4c()
        {
            Image image = new Image();
            image.Source = aye;
            image.Stretch = Stretch.Fill;
            image.Width = wm9tr90BN;
            image.Height = a0BdWA6x3;
            return image;
        }

        /// <summary>
        /// A copy with its own image, bounds and storyboard.
        /// </summary>
        public AnimatedElementBase Clone()
        {
            AnimatedElementBase copy = (AnimatedElementBase)MemberwiseClone();
            copy.U0gH0OhTf = Vtiek9N4c();
            copy.Lne8APla8 = copy.U0gH0OhTf;
            if (ayf != null)
                copy.ayf = ayf.Clone();
            return copy;
        }
    }
}
