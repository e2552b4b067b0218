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

        public float this[int i]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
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
            var len = Math.Sqrt(X * X + Y * Y + Z * Z);
            return new Vec3f((float)(X / len), (float)(Y / len), (float)(Z / len));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3f CrossProduct(Vec3f v)
        {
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
        public static bool operator ==(Vec3f a, Vec3f b)
        {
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
            return this == other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return obj is Vec3f v && this == v;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"({X.ToStr()}, {Y.ToStr()}, {Z.ToStr()})";
        }
    }
}
