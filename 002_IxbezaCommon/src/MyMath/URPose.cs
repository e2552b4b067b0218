using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// UR pose: position in mm and rotation vector (axis times angle, radians).
    /// </summary>
    [Serializable]
    public struct URPose
    {
        public double X;
        public double Y;
        public double Z;
        public double RX;
        public double RY;
        public double RZ;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public URPose(Rhino.Geometry.Transform tf)
        {
            var q = new Mat3f(tf).ToQuat();
            var aa = new Axis_Angle_rad(q);
            // Position is the last column of tf, stored as given. ToString takes it as
            // millimetres.
            this.X = tf.M03;
            this.Y = tf.M13;
            this.Z = tf.M23;
            // The rotation vector is axis times angle, e.g. a quarter turn about Z gives (0, 0,
            // 1.5708).
            this.RX = aa.Axis.X * aa.Angle_rad;
            this.RY = aa.Axis.Y * aa.Angle_rad;
            this.RZ = aa.Axis.Z * aa.Angle_rad;
        }

        /// <summary>
        /// URScript pose p[x, y, z, rx, ry, rz] in metres and radians.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Only the position is scaled. The invariant culture keeps a point as the decimal
            // separator in any locale.
            return string.Format(CultureInfo.InvariantCulture, "p[{0:0.######},{1:0.######},{2:0.######},{3:0.######},{4:0.######},{5:0.######}]", X / MathF.M_TO_MM, Y / MathF.M_TO_MM, Z / MathF.M_TO_MM, RX, RY, RZ);
        }
    }
}
