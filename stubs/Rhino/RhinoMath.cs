// Stand-in for RhinoCommon (the Rhino 3D CAD host): the RhinoMath constants and conversions.
using System;

namespace Rhino
{
    public static class RhinoMath
    {
        public const double ZeroTolerance = 2.3283064365386963e-10;
        public const double SqrtEpsilon = 1.490116119385000000e-8;
        public const double UnsetValue = -1.23432101234321e+308;

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        public static bool IsValidDouble(double x)
        {
            return x != UnsetValue && !double.IsInfinity(x) && !double.IsNaN(x);
        }
    }
}
