/*
 * Compares doubles within an absolute tolerance, so IsDoubleEqualTo(1.0, 1.0000005) is true
 * because 5e-7 is below 1e-6.
 */
using System;

namespace FUCore
{
    public static class Core
    {
        public static class Maths
        {
            public const double Tolerance = 1e-6;

            public static bool IsDoubleEqualTo(double a, double b)
            {
                return Math.Abs(a - b) < Tolerance;
            }
        }
    }
}
