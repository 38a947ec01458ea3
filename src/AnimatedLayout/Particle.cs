using System.Windows;

namespace AnimatedLayout
{
    /// <summary>
    /// One particle of an effect: its visual, position, size, scale, angle and opacity, and the
    /// heading it moves along.
    /// </summary>
    internal class Particle
    {
        public double BDQkapENb;
        public double tj9mUIJYC;
        public Size o2A2PSwAW;
        public double lV5pRW9rP = 1;
        public double wcoLYZJR5 = 1;
        public double drs5y3v0Z;
        public Point Origin = new Point(0.5, 0.5);
        public UIElement P7Hfljb5i;
        public double Zhs7rZBvI = 1;
        public bool hQqu6OU9t;
        // Ticks since the heading last changed, the base heading and the current heading, in
        // steps of 45 degrees.
        public int BqqUuAPO8;
        public int CmyTDvsnG;
        public int N0qRbw28t;

        public double X { get { return BDQkapENb; } set { BDQkapENb = value; } }
        public double Y { get { return tj9mUIJYC; } set { tj9mUIJYC = value; } }
        public Size Size { get { return o2A2PSwAW; } set { o2A2PSwAW = value; } }
        public double ScaleX { get { return lV5pRW9rP; } set { lV5pRW9rP = value; } }
        public double ScaleY { get { return wcoLYZJR5; } set { wcoLYZJR5 = value; } }
        public double Angle { get { return drs5y3v0Z; } set { drs5y3v0Z = value; } }
    }
}
