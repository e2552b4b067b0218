/*
 * Converts a System.Numerics quaternion to ZYX Euler degrees: it is normalized, copied into a
 * Quat, and passed through Mat3x3 and RigidTransform to Euler_ZYX_deg.
 */
using System.Runtime.CompilerServices;

namespace MyMath
{
    public static class QuaternionExtension
    {
        /// <summary>
        /// ZYX Euler angles (degrees) of the rotation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Euler_ZYX_deg ToEuler(this System.Numerics.Quaternion q)
        {
            q = System.Numerics.Quaternion.Normalize(q);
            return new Euler_ZYX_deg(new RigidTransform(new Mat3x3(new Quat(q.X, q.Y, q.Z, q.W))));
        }
    }
}
