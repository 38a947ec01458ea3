using System;
using System.Windows;

namespace ParticleEffects
{
    internal static class VectorMath
    {
        /// <summary>
        /// The offset of a step of the given length along a heading counted in units of
        /// stepDegrees, clockwise from the positive x axis (y grows downward). Heading 2 with 45
        /// degree steps and length 10 gives (0, 10).
        /// </summary>
        public static Point gvs3QHcTy(int heading, double distance, int stepDegrees)
        {
            double radians = heading * stepDegrees * Math.PI / 180.0;
            return new Point(Math.Cos(radians) * distance, Math.Sin(radians) * distance);
        }
    }
}
