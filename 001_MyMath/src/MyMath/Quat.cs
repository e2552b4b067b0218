/*
 * Stores a quaternion's four components plus an axis and angle that only Calibrate derives from
 * them; constructing one, including through Normalized, resets those two to the X axis and zero.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// Quaternion (X, Y, Z) + W, W the scalar part. Axis and Angle_rad are set by Calibrate().
    /// </summary>
    [Serializable]
    public struct Quat
    {
        public float X;
        public float Y;
        public float Z;
        public float W;
        private Vec3f axis;
        private float angleRad;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quat(float x, float y, float z, float w)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.W = w;
            this.axis = new Vec3f(1, 0, 0);
            this.angleRad = 0;
        }

        public Vec3f Axis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.axis; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.axis = value; }
        }

        public float Angle_rad
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.angleRad; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quat Normalized()
        {
            // The squares are summed in float and the divisions done in double; a zero quaternion
            // gives NaN components.
            var len = Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
            return new Quat((float)(X / len), (float)(Y / len), (float)(Z / len), (float)(W / len));
        }

        /// <summary>
        /// Turns the quaternion to W >= 0 and sets Axis and Angle_rad from it;
        /// returns false when the rotation is too small to have an axis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Calibrate()
        {
            // Negating all four components gives the same rotation, so forcing W >= 0 keeps the
            // angle below in 0..π.
            if (W < 0)
            {
                X = -X; Y = -Y; Z = -Z; W = -W;
            }
            var s = Math.Sqrt(X * X + Y * Y + Z * Z);
            // atan2 uses only the ratio of s to W, so the quaternion need not be unit length: (0,
            // 0, 0.7071, 0.7071) gives s 0.7071, angle 2·π/4 = π/2 and axis (0, 0, 1).
            this.angleRad = (float)(2 * Math.Atan2(s, W));
            // The angle above is kept even in this case; only the axis falls back to X.
            if (s < 1e-7)
            {
                this.axis = new Vec3f(1, 0, 0);
                return false;
            }
            this.axis = new Vec3f((float)(X / s), (float)(Y / s), (float)(Z / s));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsIdentity()
        {
            var n = this.Normalized();
            // A squared vector part under 1e-12 means its length is under 1e-6, whatever the sign
            // of W.
            return n.X * n.X + n.Y * n.Y + n.Z * n.Z < 1e-12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"Quat ({X.ToStr(6)}, {Y.ToStr(6)}, {Z.ToStr(6)}, {W.ToStr(6)})";
        }
    }
}
