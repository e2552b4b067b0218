/*
 * A float 3D vector value type with indexed component access, length and normalizing, dot, cross
 * and outer products, arithmetic operators and exact equality. Arithmetic always returns new
 * vectors, and MultiplyOuter builds a Matrix3x3f from two vectors. The two string forms differ in
 * their brackets and in what they pass to ToStr.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    [Serializable]
    public struct Vec3f : IEquatable<Vec3f>
    {
        public float X;
        public float Y;
        public float Z;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3f(float x, float y, float z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// The axis and zero properties build a new vector on each read.
        /// </summary>
        public static Vec3f XAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Vec3f(1, 0, 0); }
        }

        public static Vec3f YAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Vec3f(0, 1, 0); }
        }

        public static Vec3f Zero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Vec3f(0, 0, 0); }
        }

        public float this[int i]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only 0, 1 and 2 are valid; any other index throws IndexOutOfRangeException.
                switch (i)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3f Normalized()
        {
            // Squares are summed in float and the root is taken in double; a zero vector gives
            // 0/0, so every component is NaN.
            var len = Math.Sqrt(X * X + Y * Y + Z * Z);
            return new Vec3f((float)(X / len), (float)(Y / len), (float)(Z / len));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float ActualLength()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Dot(Vec3f a, Vec3f b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        /// <summary>
        /// a * b^T
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix3x3f MultiplyOuter(Vec3f a, Vec3f b)
        {
            // Row i is a[i] times b: a = (1, 2, 3) and b = (4, 5, 6) give the rows (4, 5, 6), (8,
            // 10, 12) and (12, 15, 18).
            return new Matrix3x3f(new Vec3f(a.X * b.X, a.X * b.Y, a.X * b.Z),
                                  new Vec3f(a.Y * b.X, a.Y * b.Y, a.Y * b.Z),
                                  new Vec3f(a.Z * b.X, a.Z * b.Y, a.Z * b.Z));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3f CrossProduct(Vec3f v)
        {
            // This computes this × v, right-handed: XAxis.CrossProduct(YAxis) is (0, 0, 1), and
            // swapping the operands negates the result.
            return new Vec3f(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator +(Vec3f a, Vec3f b)
        {
            return new Vec3f(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator -(Vec3f a, Vec3f b)
        {
            return new Vec3f(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator -(Vec3f a)
        {
            return new Vec3f(-a.X, -a.Y, -a.Z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator *(Vec3f a, float s)
        {
            return new Vec3f(a.X * s, a.Y * s, a.Z * s);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator *(float s, Vec3f a)
        {
            return a * s;
        }

        /// <summary>
        /// The length of the vector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static explicit operator double(Vec3f v)
        {
            // The conversion gives the length, not a component: (3, 4, 0) converts to 5.
            return v.ActualLength();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(Vec3f a, Vec3f b)
        {
            // This is an exact comparison with no tolerance, so rounding differences make vectors
            // unequal; 0f and -0f compare equal, and a NaN component makes a vector unequal even
            // to itself.
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(Vec3f a, Vec3f b)
        {
            return !(a == b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Vec3f other)
        {
            // Both Equals overloads go through ==, so they follow the same rules.
            return this == other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Any object that is not a Vec3f, including null, gives false.
            return obj is Vec3f v && this == v;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Shifting Y left and Z right before the XOR keeps equal or swapped components from
            // cancelling out as they would under a plain XOR.
            return X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"({X.ToStr()}, {Y.ToStr()}, {Z.ToStr()})";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToString_V2()
        {
            // Prints the same components as ToString, but in square brackets and with 6 passed to
            // ToStr.
            return $"[{X.ToStr(6)}, {Y.ToStr(6)}, {Z.ToStr(6)}]";
        }
    }
}
