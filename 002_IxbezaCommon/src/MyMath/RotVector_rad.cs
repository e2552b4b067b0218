using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// Rotation vector: the unit axis times the angle in radians.
    /// </summary>
    [Serializable]
    public struct RotVector_rad
    {
        public double X;
        public double Y;
        public double Z;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RotVector_rad(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// True when every component is a finite number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool NeedCheck()
        {
            return RotationExtension.IsFinite(X) && RotationExtension.IsFinite(Y) && RotationExtension.IsFinite(Z);
        }

        /// <summary>
        /// The rotation by |v| (rad) about v.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f ToRotMat()
        {
            return new Mat3f(Rhino.Geometry.Transform.Rotation(Math.Sqrt(X * X + Y * Y + Z * Z), new Rhino.Geometry.Vector3d(X, Y, Z), Rhino.Geometry.Point3d.Origin));
        }
    }
}
