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
            var m = new Mat3x3(new Quat(q.X, q.Y, q.Z, q.W));
            var tf = new RigidTransform(m[0, 0], m[1, 0], m[2, 0], 0,
                                        m[0, 1], m[1, 1], m[2, 1], 0,
                                        m[0, 2], m[1, 2], m[2, 2], 0,
                                        0, 0, 0, 1);
            return new Euler_ZYX_deg(tf);
        }
    }
}
