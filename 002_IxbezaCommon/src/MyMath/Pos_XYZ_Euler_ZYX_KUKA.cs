/*
 * Holds a KUKA pose of position plus ZYX Euler angles. It can be built from a Rhino transform and
 * printed in KUKA's X, Y, Z, A, B, C order. RobotKUKAMoveCmd.ToString uses it to print PTP
 * targets.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// KUKA pose: X, Y, Z in mm and A, B, C in degrees, rotation Rz(A) * Ry(B) * Rx(C).
    /// </summary>
    [Serializable]
    public struct Pos_XYZ_Euler_ZYX_KUKA
    {
        public double X;
        public double Y;
        public double Z;
        public double A;
        public double B;
        public double C;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pos_XYZ_Euler_ZYX_KUKA(double x, double y, double z, double a, double b, double c)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.A = a;
            this.B = b;
            this.C = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pos_XYZ_Euler_ZYX_KUKA(Rhino.Geometry.Transform tf)
        {
            // ToEulerZYX returns radians, with A, B and C in X, Y and Z, and ToDeg converts them
            // to degrees. A pure 90 degree turn about Z gives A 90, B 0, C 0.
            var e = new Mat3f(tf).ToEulerZYX().ToDeg();
            this.X = tf.M03;
            this.Y = tf.M13;
            this.Z = tf.M23;
            this.A = e.X;
            this.B = e.Y;
            this.C = e.Z;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Uses invariant culture and three decimals, so 12.34567 prints as 12.346 in every
            // locale.
            return string.Format(CultureInfo.InvariantCulture, "X {0:0.###},Y {1:0.###},Z {2:0.###},A {3:0.###},B {4:0.###},C {5:0.###}", X, Y, Z, A, B, C);
        }
    }
}
