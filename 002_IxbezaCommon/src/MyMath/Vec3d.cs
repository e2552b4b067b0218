using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// Three doubles; as Euler angles X, Y, Z are A, B, C.
    /// </summary>
    [Serializable]
    public struct Vec3d
    {
        public double X;
        public double Y;
        public double Z;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3d(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Rotation Rz(A) * Ry(B) * Rx(C) of ZYX Euler angles in radians (KUKA A, B, C).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f ToRotZYXMat()
        {
            return new Mat3f(new Euler_ZYX_deg(X.RadToDeg(), Y.RadToDeg(), Z.RadToDeg()).RigidTF);
        }

        /// <summary>
        /// Rotation Rx(A) * Ry(B) * Rz(C) of XYZ Euler angles in radians.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f ToRotXYZMat()
        {
            return new Mat3f(new Euler_XYZ_deg(X.RadToDeg(), Y.RadToDeg(), Z.RadToDeg()).RigidTF);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3d ToDeg()
        {
            return new Vec3d(X * 180.0 / Math.PI, Y * 180.0 / Math.PI, Z * 180.0 / Math.PI);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Euler_ZYX_deg(Vec3d v)
        {
            return new Euler_ZYX_deg(v.X, v.Y, v.Z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Euler_XYZ_deg(Vec3d v)
        {
            return new Euler_XYZ_deg(v.X, v.Y, v.Z);
        }
    }
}
