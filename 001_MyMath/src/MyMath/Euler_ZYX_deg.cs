/*
 * Represents a rotation as three degree angles applied as R = Rz(A)·Ry(B)·Rx(C), the same order
 * MathLib uses for Pos_XYZ_Euler_ZYX, and converts to and from the rotation part of a
 * RigidTransform. RigidTF expands the product, and the transform constructor recovers the angles
 * with asin and atan2.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    [Serializable]
    public struct Euler_ZYX_deg
    {
        public float A_deg;
        public float B_deg;
        public float C_deg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Euler_ZYX_deg(float a_deg, float b_deg, float c_deg)
        {
            this.A_deg = a_deg;
            this.B_deg = b_deg;
            this.C_deg = c_deg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Euler_ZYX_deg(double a_deg, double b_deg, double c_deg)
        {
            this.A_deg = (float)a_deg;
            this.B_deg = (float)b_deg;
            this.C_deg = (float)c_deg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Euler_ZYX_deg(in RigidTransform tf)
        {
            // M[2,0] equals -sin B, so B lies in [-90°, 90°]. For example, A = 30°, B = C = 0
            // gives M[1,0] = 0.5 and M[0,0] ≈ 0.866, and atan2 returns A = 30°.
            var b_rad = Math.Asin(-tf.M[2, 0]);
            var c_rad = 0.0;
            var a_rad = 0.0;
            // At |cos B| ≤ 1e-6, M[0,0], M[1,0], M[2,1] and M[2,2] all vanish, so C is fixed at 0.
            // A is read from M[0,1] = -sin A and M[1,1] = cos A, which is what those entries hold
            // once C is 0.
            if (Math.Abs(Math.Cos(b_rad)) <= 1e-6)
            {
                c_rad = 0.0;
                a_rad = Math.Atan2(-tf.M[0, 1], tf.M[1, 1]);
            }

            else
            {
                c_rad = Math.Atan2(tf.M[2, 1], tf.M[2, 2]);
                a_rad = Math.Atan2(tf.M[1, 0], tf.M[0, 0]);
            }
            this.A_deg = (float)a_rad.RadToDeg();
            this.B_deg = (float)b_rad.RadToDeg();
            this.C_deg = (float)c_rad.RadToDeg();
        }

        public RigidTransform RigidTF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var cosA = Math.Cos(A_deg.DegToRad());
                var sinA = Math.Sin(A_deg.DegToRad());
                var cosB = Math.Cos(B_deg.DegToRad());
                var sinB = Math.Sin(B_deg.DegToRad());
                var cosC = Math.Cos(C_deg.DegToRad());
                var sinC = Math.Sin(C_deg.DegToRad());


                // Entries go to RigidTransform column by column, with a zero translation column
                // and 0, 0, 0, 1 as the bottom row.
                var m00 = (float)(cosA * cosB);
                var m10 = (float)(sinA * cosB);
                var m20 = (float)(-sinB);
                var m30 = (float)0;

                var m01 = (float)(cosA * sinB * sinC - sinA * cosC);
                var m11 = (float)(sinA * sinB * sinC + cosA * cosC);
                var m21 = (float)(cosB * sinC);
                var m31 = (float)0;

                var m02 = (float)(cosA * sinB * cosC + sinA * sinC);
                var m12 = (float)(sinA * sinB * cosC - cosA * sinC);
                var m22 = (float)(cosB * cosC);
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
            return $"Euler angle ({A_deg.ToStr()}, {B_deg.ToStr()}, {C_deg.ToStr()}), of order ZYX";
        }
    }
}
