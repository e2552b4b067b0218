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
        /// Rodrigues' formula.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f ToRotMat()
        {
            var theta = Math.Sqrt(X * X + Y * Y + Z * Z);
            if (theta < 1e-12)
            {
                return new Mat3f(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } });
            }
            double x = X / theta, y = Y / theta, z = Z / theta;
            double c = Math.Cos(theta), s = Math.Sin(theta), t = 1 - c;
            return new Mat3f(new double[,] {
                { t * x * x + c, t * x * y - s * z, t * x * z + s * y },
                { t * x * y + s * z, t * y * y + c, t * y * z - s * x },
                { t * x * z - s * y, t * y * z + s * x, t * z * z + c } });
        }
    }
}
