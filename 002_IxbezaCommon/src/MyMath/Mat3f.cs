using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// A 3x3 rotation matrix: the rotation part of R.
    /// </summary>
    [Serializable]
    public struct Mat3f
    {
        public RigidTransform R;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f(RigidTransform r)
        {
            this.R = r;
        }

        /// <summary>
        /// The rotation part of a Rhino transform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f(Rhino.Geometry.Transform tf)
        {
            this.R = new RigidTransform((float)tf.M00, (float)tf.M10, (float)tf.M20, 0, (float)tf.M01, (float)tf.M11, (float)tf.M21, 0,
                                        (float)tf.M02, (float)tf.M12, (float)tf.M22, 0, 0, 0, 0, 1);
        }

        /// <summary>
        /// Unit quaternion of a proper rotation; throws when the matrix is not one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quat ToQuat()
        {
            if (!R.IsVaild)
            {
                throw new ArgumentException("Mat3f: not an orthonormal matrix of determinant 1.");
            }
            return R.Rotation;
        }

        /// <summary>
        /// XYZ Euler angles (radians) of Rx(A) * Ry(B) * Rz(C).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3d ToEulerXYZ()
        {
            var e = new Euler_XYZ_deg(R);
            return new Vec3d(e.A_deg.DegToRad(), e.B_deg.DegToRad(), e.C_deg.DegToRad());
        }

        /// <summary>
        /// ZYX Euler angles (radians) of Rz(A) * Ry(B) * Rx(C).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3d ToEulerZYX()
        {
            var e = new Euler_ZYX_deg(R);
            return new Vec3d(e.A_deg.DegToRad(), e.B_deg.DegToRad(), e.C_deg.DegToRad());
        }
    }
}
