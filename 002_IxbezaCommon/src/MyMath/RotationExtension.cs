using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    public static class RotationExtension
    {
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
            return new Mat3f(new RigidTransform(new Mat3x3(q)));
        }
    }
}
