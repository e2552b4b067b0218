using System;

namespace EltaFen
{
    public static class NumberExtension
    {
        public static bool IsTiny(this double x)
        {
            return Math.Abs(x) <= Rhino.RhinoMath.ZeroTolerance;
        }

        /// <summary>
        /// Within the 0.1 tolerance of values scaled to tenths of a degree.
        /// </summary>
        public static bool IsTol(this double x)
        {
            return Math.Abs(x) < 0.1;
        }

        public static int ToInt(this double x)
        {
            return (int)Math.Round(x);
        }
    }
}
