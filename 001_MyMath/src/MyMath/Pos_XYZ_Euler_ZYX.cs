/*
 * Pairs a position X, Y, Z with an Euler_ZYX_deg angle set; TransVec copies the position into a
 * new Vec3f, and ToString prints all six values through ToStr.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// Position X, Y, Z and ZYX Euler angles A, B, C in degrees.
    /// </summary>
    [Serializable]
    public struct Pos_XYZ_Euler_ZYX
    {
        public float X;
        public float Y;
        public float Z;
        public Euler_ZYX_deg EularAngle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pos_XYZ_Euler_ZYX(float x, float y, float z, Euler_ZYX_deg eularAngle)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.EularAngle = eularAngle;
        }

        public Vec3f TransVec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Vec3f(X, Y, Z); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // A, B and C come from EularAngle's A_deg, B_deg and C_deg, in that order.
            return $"X {X.ToStr()}, Y {Y.ToStr()}, Z {Z.ToStr()}, A {EularAngle.A_deg.ToStr()}, B {EularAngle.B_deg.ToStr()}, C {EularAngle.C_deg.ToStr()}";
        }
    }
}
