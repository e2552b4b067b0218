// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Vector3d, computing for real.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    /// <summary>
    /// A double-precision 3D vector value type: * between two vectors is the dot product and with a
    /// number scales, and VectorAngle clamps the dot product of unitized copies into [-1, 1] before
    /// Acos; Vector3f converts to it implicitly.
    /// </summary>
    [Serializable]
    public struct Vector3d : IEquatable<Vector3d>
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d(Point3d point) : this(point.X, point.Y, point.Z)
        {
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Vector3d Zero => new Vector3d(0, 0, 0);
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d Unset => new Vector3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double SquareLength => X * X + Y * Y + Z * Z;
        public bool IsZero => X == 0 && Y == 0 && Z == 0;
        public bool IsValid => RhinoMath.IsValidDouble(X) && RhinoMath.IsValidDouble(Y) && RhinoMath.IsValidDouble(Z);

        public double this[int index]
        {
            get { return index == 0 ? X : index == 1 ? Y : index == 2 ? Z : throw new IndexOutOfRangeException(); }
            set
            {
                if (index == 0) X = value;
                else if (index == 1) Y = value;
                else if (index == 2) Z = value;
                else throw new IndexOutOfRangeException();
            }
        }

        public bool IsTiny()
        {
            return IsTiny(RhinoMath.ZeroTolerance);
        }

        public bool IsTiny(double tolerance)
        {
            return Math.Abs(X) <= tolerance && Math.Abs(Y) <= tolerance && Math.Abs(Z) <= tolerance;
        }

        public bool Unitize()
        {
            var len = Length;
            if (len <= 0 || !IsValid)
            {
                return false;
            }
            X /= len;
            Y /= len;
            Z /= len;
            return true;
        }

        public static Vector3d CrossProduct(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            if (!a.Unitize() || !b.Unitize())
            {
                return RhinoMath.UnsetValue;
            }
            var d = a * b;
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, d)));
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static Vector3d operator *(Vector3d a, double t) => new Vector3d(a.X * t, a.Y * t, a.Z * t);
        public static Vector3d operator *(double t, Vector3d a) => a * t;
        public static bool operator ==(Vector3d a, Vector3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);

        public bool Equals(Vector3d other) => this == other;
        public override bool Equals(object obj) => obj is Vector3d v && this == v;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
        }
    }

    [Serializable]
    public struct Vector3f
    {
        public Vector3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public static implicit operator Vector3d(Vector3f v) => new Vector3d(v.X, v.Y, v.Z);
    }
}
