using System.Windows;

namespace AnimatedLayout
{
    /// <summary>
    /// One particle of an effect: its visual, position, size, scale, angle and opacity, and the
    /// heading it moves along.
    /// </summary>
    internal class Particle
    {
        public double X;
        public double Y;
        public Size Size;
        public double ScaleX = 1;
        public double ScaleY = 1;
        public double Angle;
        public Point Origin = new Point(0.5, 0.5);
        public UIElement P7Hfljb5i;
        public double Zhs7rZBvI = 1;
        public bool hQqu6OU9t;
        // Ticks since the heading last changed, the base heading and the current heading, in
        // steps of 45 degrees.
        public int BqqUuAPO8;
        public int CmyTDvsnG;
        public int N0qRbw28t;

    }
}
