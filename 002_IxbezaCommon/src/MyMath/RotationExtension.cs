using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    public static class RotationExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ToRad(this float deg)
        {
            return deg * Math.PI / 180.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ToRad(this double deg)
        {
            return deg * Math.PI / 180.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFinite(double x)
        {
            return !double.IsNaN(x) && !double.IsInfinity(x);
        }

        /// <summary>
        /// True when the angles are finite numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedCheck(this Euler_ZYX_deg e)
        {
            return IsFinite(e.A_deg) && IsFinite(e.B_deg) && IsFinite(e.C_deg);
        }

        /// <summary>
        /// True when the angles are finite numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedCheck(this Euler_XYZ_deg e)
        {
            return IsFinite(e.A_deg) && IsFinite(e.B_deg) && IsFinite(e.C_deg);
        }

        /// <summary>
        /// Rotation matrix of the quaternion; null for a zero quaternion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3f? ToMat3(this Quat q)
        {
            var len = Math.Sqrt(q.X * q.X + q.Y * q.Y + q.Z * q.Z + q.W * q.W);
            if (len < 1e-12 || double.IsNaN(len))
            {
                return null;
            }
            var m = new Mat3x3(q);
            var r = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[i, j] = m[i, j];
                }
            }
            return new Mat3f(r);
        }
    }
}
