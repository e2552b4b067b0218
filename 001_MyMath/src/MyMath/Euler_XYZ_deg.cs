/*
 * Represents a rotation as three degree angles applied as R = Rx(A)·Ry(B)·Rz(C), with conversions
 * to and from a RigidTransform whose translation is zero. RigidTF expands that product entry by
 * entry, and the transform constructor inverts it with asin and atan2.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    [Serializable]
    public struct Euler_XYZ_deg
    {
        public float A_deg;
        public float B_deg;
        public float C_deg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Euler_XYZ_deg(float a_deg, float b_deg, float c_deg)
        {
            this.A_deg = a_deg;
            this.B_deg = b_deg;
            this.C_deg = c_deg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Euler_XYZ_deg(double a_deg, double b_deg, double c_deg)
        {
            this.A_deg = (float)a_deg;
            this.B_deg = (float)b_deg;
            this.C_deg = (float)c_deg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Euler_XYZ_deg(in RigidTransform rtf)
        {
            // Asin returns B in [-90°, 90°]. When |cos B| ≤ 1e-6 only a sum or difference of A and
            // C is determined, so C is pinned to 0 and A takes the whole angle.
            double b_rad = Math.Asin(rtf.M[0, 2]);
            double a_rad;
            double c_rad;
            if (Math.Abs(Math.Cos(b_rad)) <= 1e-6) c_rad = 0;
            else c_rad = Math.Atan2(-rtf.M[0, 1], rtf.M[0, 0]);
            a_rad = Math.Abs(Math.Cos(b_rad)) <= 1e-6 ? Math.Atan2(rtf.M[0, 2] * rtf.M[1, 0], rtf.M[1, 1]) : Math.Atan2(-rtf.M[1, 2], rtf.M[2, 2]);
            this.A_deg = (float)a_rad.RadToDeg();
            this.B_deg = (float)b_rad.RadToDeg();
            this.C_deg = (float)c_rad.RadToDeg();
        }

        public RigidTransform RigidTF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Angles are converted to radians and the trigonometry is done in double; each
                // entry is cast to float only at the end.
                var cosA = Math.Cos(A_deg.DegToRad());
                var sinA = Math.Sin(A_deg.DegToRad());
                var cosB = Math.Cos(B_deg.DegToRad());
                var sinB = Math.Sin(B_deg.DegToRad());
                var cosC = Math.Cos(C_deg.DegToRad());
                var sinC = Math.Sin(C_deg.DegToRad());


                // Arguments are passed column by column: m00, m10, m20, m30, then the next column.
                // For A = 90, B = C = 0 this gives m11 ≈ 0, m21 = 1, m12 = -1 and m22 ≈ 0, a
                // quarter turn about X.
                var m00 = (float)(cosB * cosC);
                var m10 = (float)(cosA * sinC + sinA * sinB * cosC);
                var m20 = (float)(sinA * sinC - cosA * sinB * cosC);
                var m30 = (float)0;

                var m01 = (float)(-cosB * sinC);
                var m11 = (float)(cosA * cosC - sinA * sinB * sinC);
                var m21 = (float)(sinA * cosC + cosA * sinB * sinC);
                var m31 = (float)0;

                var m02 = (float)(sinB);
                var m12 = (float)(-sinA * cosB);
                var m22 = (float)(cosA * cosB);
                var m32 = (float)0;

                var m03 = (float)0;
                var m13 = (float)0;
                var m23 = (float)0;
                var m33 = (float)1;

                return new RigidTransform(m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"EulerAngle ({A_deg.ToStr()}, {B_deg.ToStr()}, {C_deg.ToStr()}), of order XYZ";
        }
    }
}
