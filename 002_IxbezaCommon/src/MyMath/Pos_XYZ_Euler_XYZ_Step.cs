using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// Pose X, Y, Z in mm and XYZ Euler angles A, B, C in degrees, rotation Rx(A) * Ry(B) * Rz(C).
    /// </summary>
    [Serializable]
    public struct Pos_XYZ_Euler_XYZ_Step
    {
        public double X;
        public double Y;
        public double Z;
        public double A;
        public double B;
        public double C;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pos_XYZ_Euler_XYZ_Step(double x, double y, double z, double a, double b, double c)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.A = a;
            this.B = b;
            this.C = c;
        }

        /// <summary>
        /// True when all six values are finite numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool NeedCheck()
        {
            return RotationExtension.IsFinite(X) && RotationExtension.IsFinite(Y) && RotationExtension.IsFinite(Z)
                && RotationExtension.IsFinite(A) && RotationExtension.IsFinite(B) && RotationExtension.IsFinite(C);
        }
    }
}
