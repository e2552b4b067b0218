// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Plane, an origin with orthonormal axes, computing for real.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    [Serializable]
    public struct Plane : IEquatable<Plane>
    {
        /// <summary>X is xDirection unitized, Y the part of yDirection perpendicular to X, Z = X x Y.</summary>
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection) : this()
        {
            Origin = origin;
            xDirection.Unitize();
            var y = yDirection - xDirection * (xDirection * yDirection);
            y.Unitize();
            XAxis = xDirection;
            YAxis = y;
            ZAxis = Vector3d.CrossProduct(xDirection, y);
        }

        public Plane(Point3d origin, Vector3d normal) : this()
        {
            normal.Unitize();
            var x = Vector3d.CrossProduct(Math.Abs(normal.Z) < 0.9 ? Vector3d.ZAxis : Vector3d.XAxis, normal);
            x.Unitize();
            Origin = origin;
            XAxis = x;
            ZAxis = normal;
            YAxis = Vector3d.CrossProduct(normal, x);
        }

        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
        public Vector3d ZAxis { get; set; }

        public static Plane WorldXY => new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);

        /// <summary>
        /// Only the origin and axes being valid numbers and the X and Y axes having unit length are
        /// checked here; RhinoCommon's IsValid also requires the X, Y and Z axes to form a
        /// right-handed orthonormal frame, so in this stub a plane whose axes are not perpendicular
        /// can still count as valid.
        /// </summary>
        public bool IsValid => Origin.IsValid && XAxis.IsValid && YAxis.IsValid && ZAxis.IsValid
            && Math.Abs(XAxis.Length - 1) < 1e-6 && Math.Abs(YAxis.Length - 1) < 1e-6;

        public bool Transform(Transform xform)
        {
            var o = xform * Origin;
            var x = xform * (Origin + XAxis) - o;
            var y = xform * (Origin + YAxis) - o;
            this = new Plane(o, x, y);
            return IsValid;
        }

        public Point3d PointAt(double u, double v)
        {
            return Origin + XAxis * u + YAxis * v;
        }

        public Point3d PointAt(double u, double v, double w)
        {
            return Origin + XAxis * u + YAxis * v + ZAxis * w;
        }

        public bool ClosestParameter(Point3d testPoint, out double s, out double t)
        {
            var d = testPoint - Origin;
            s = d * XAxis;
            t = d * YAxis;
            return true;
        }

        public Point3d ClosestPoint(Point3d testPoint)
        {
            ClosestParameter(testPoint, out double s, out double t);
            return PointAt(s, t);
        }

        public static bool operator ==(Plane a, Plane b) => a.Equals(b);
        public static bool operator !=(Plane a, Plane b) => !a.Equals(b);
        public bool Equals(Plane other) => Origin == other.Origin && XAxis == other.XAxis && YAxis == other.YAxis && ZAxis == other.ZAxis;
        public override bool Equals(object obj) => obj is Plane p && Equals(p);
        public override int GetHashCode() => Origin.GetHashCode() ^ XAxis.GetHashCode() ^ YAxis.GetHashCode();

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Origin={0} XAxis={1}, YAxis={2}, ZAxis={3}", Origin, XAxis, YAxis, ZAxis);
        }
    }
}
