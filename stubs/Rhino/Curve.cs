// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Curve, here always backed by a polyline.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public abstract class Curve : GeometryBase
    {
        /// <summary>The polyline this stand-in's curve is made of.</summary>
        internal abstract Polyline Shape { get; }

        public Point3d PointAtStart => Shape[0];
        public Point3d PointAtEnd => Shape[Shape.Count - 1];
        public bool IsClosed => Shape.Count > 2 && Shape[0].DistanceTo(Shape[Shape.Count - 1]) < RhinoMath.ZeroTolerance;

        public double GetLength()
        {
            return Shape.Length;
        }

        public bool TryGetPolyline(out Polyline polyline)
        {
            polyline = new Polyline(Shape);
            return true;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            return new BoundingBox(Shape);
        }

        // Parameters: vertex i of the polyline is at t = i, as in Rhino's PolylineCurve.
        public Interval Domain => new Interval(0, Shape.Count - 1);
        public Curve DuplicateCurve() => (Curve)Duplicate();

        public Point3d PointAt(double t)
        {
            int i = Math.Max(0, Math.Min(Shape.Count - 2, (int)Math.Floor(t)));
            return Shape.Count < 2 ? Shape[0] : new Line(Shape[i], Shape[i + 1]).PointAt(t - i);
        }

        public Point3d PointAtLength(double length)
        {
            LengthParameter(length, out double t);
            return PointAt(t);
        }

        public bool LengthParameter(double segmentLength, out double t)
        {
            t = 0;
            bool ok = segmentLength >= 0 && segmentLength <= Shape.Length + RhinoMath.SqrtEpsilon;
            for (int i = 1; i < Shape.Count; i++)
            {
                double d = Shape[i - 1].DistanceTo(Shape[i]);
                t = i - 1 + (d > 0 ? Math.Max(0, Math.Min(1, segmentLength / d)) : 0);
                if (segmentLength <= d) break;
                segmentLength -= d;
            }
            return ok;
        }

        public bool ClosestPoint(Point3d testPoint, out double t)
        {
            t = 0;
            double best = double.MaxValue;
            for (int i = 1; i < Shape.Count; i++)
            {
                var l = new Line(Shape[i - 1], Shape[i]);
                double u = Math.Max(0, Math.Min(1, l.ClosestParameter(testPoint)));
                if (l.PointAt(u).DistanceTo(testPoint) < best)
                {
                    best = l.PointAt(u).DistanceTo(testPoint);
                    t = i - 1 + u;
                }
            }
            return Shape.Count > 1;
        }

        public bool ClosestPoints(Curve otherCurve, out Point3d pointOnThisCurve, out Point3d pointOnOtherCurve)
        {
            pointOnThisCurve = pointOnOtherCurve = Point3d.Unset;
            double best = double.MaxValue;
            for (int i = 1; i < Shape.Count; i++)
            {
                for (int j = 1; j < otherCurve.Shape.Count; j++)
                {
                    new Line(Shape[i - 1], Shape[i]).ClosestPoints(new Line(otherCurve.Shape[j - 1], otherCurve.Shape[j]), out Point3d p, out Point3d q);
                    if (p.DistanceTo(q) < best)
                    {
                        best = p.DistanceTo(q);
                        pointOnThisCurve = p;
                        pointOnOtherCurve = q;
                    }
                }
            }
            return best < double.MaxValue;
        }

        public double[] DivideByCount(int segmentCount, bool includeEnds, out Point3d[] points)
        {
            double len = GetLength();
            var t = Enumerable.Range(0, segmentCount + 1)
                .Where(i => (includeEnds || (i > 0 && i < segmentCount)) && !(IsClosed && i == segmentCount))
                .Select(i => { LengthParameter(len * i / segmentCount, out double u); return u; }).ToArray();
            points = t.Select(PointAt).ToArray();
            return t;
        }

        /// <summary>The piece from t0 to t1 (t0 &lt; t1).</summary>
        public Curve Trim(double t0, double t1)
        {
            return new PolylineCurve(Piece(t0, t1));
        }

        private Polyline Piece(double t0, double t1)
        {
            var p = new Polyline();
            foreach (var q in new[] { PointAt(t0) }.Concat(Shape.Where((q, i) => i > t0 && i < t1)).Concat(new[] { PointAt(t1) }))
            {
                if (p.Count == 0 || p[p.Count - 1].DistanceTo(q) > RhinoMath.ZeroTolerance) p.Add(q);
            }
            return p;
        }

        public bool ChangeClosedCurveSeam(double t)
        {
            if (!IsClosed) return false;
            var p = Piece(t, Domain.T1);
            p.AddRange(Piece(Domain.T0, t).Skip(1));
            Shape.Clear();
            Shape.AddRange(p);
            return true;
        }

        public bool Reverse()
        {
            Shape.Reverse();
            return true;
        }

        public Curve[] DuplicateSegments()
        {
            return Enumerable.Range(1, Math.Max(0, Shape.Count - 1)).Select(i => (Curve)new PolylineCurve(new[] { Shape[i - 1], Shape[i] })).ToArray();
        }

        public CurveOrientation ClosedCurveOrientation(Vector3d upDirection)
        {
            var a = Vector3d.Zero;
            for (int i = 1; i < Shape.Count; i++) a += Vector3d.CrossProduct((Vector3d)Shape[i - 1], (Vector3d)Shape[i]);
            double d = IsClosed ? a * upDirection : 0;
            return d > 0 ? CurveOrientation.CounterClockwise : d < 0 ? CurveOrientation.Clockwise : CurveOrientation.Undefined;
        }

        /// <summary>Sharp corners only; a positive distance goes to the side of tangent x plane normal.</summary>
        public Curve[] Offset(Plane plane, double distance, double tolerance, CurveOffsetCornerStyle cornerStyle)
        {
            // The tolerance argument is not used here, while RhinoCommon fits the offset curve
            // within that tolerance.
            var s = Shape;
            int n = s.Count;
            if (n < 2) return new Curve[0];
            var r = new Polyline();
            for (int i = 0; i < n; i++)
            {
                Vector3d a = Vector3d.CrossProduct(i > 0 ? s[i] - s[i - 1] : IsClosed ? s[0] - s[n - 2] : s[1] - s[0], plane.ZAxis);
                Vector3d b = Vector3d.CrossProduct(i < n - 1 ? s[i + 1] - s[i] : IsClosed ? s[1] - s[0] : s[i] - s[i - 1], plane.ZAxis);
                a.Unitize();
                b.Unitize();
                r.Add(s[i] + (a + b) * (distance / (1 + a * b)));
            }
            return new Curve[] { new PolylineCurve(r) };
        }

        public static Curve ProjectToPlane(Curve curve, Plane plane)
        {
            return new PolylineCurve(curve.Shape.Select(plane.ClosestPoint));
        }
    }

    public enum CurveOrientation
    {
        Undefined = 0,
        Clockwise = -1,
        CounterClockwise = 1
    }

    public enum CurveOffsetCornerStyle
    {
        None,
        Sharp,
        Round,
        Smooth,
        Chamfer
    }

    public class PolylineCurve : Curve
    {
        private Polyline polyline;

        public PolylineCurve(IEnumerable<Point3d> points)
        {
            polyline = new Polyline(points);
        }

        internal override Polyline Shape => polyline;

        public override GeometryBase Duplicate()
        {
            return new PolylineCurve(polyline);
        }

        public override bool Transform(Transform xform)
        {
            polyline = new Polyline(polyline.Select(p => xform * p));
            return true;
        }
    }

    public class Polyline : List<Point3d>
    {
        public Polyline()
        {
        }

        public Polyline(IEnumerable<Point3d> points) : base(points)
        {
        }

        public double Length
        {
            get
            {
                double len = 0;
                for (int i = 1; i < Count; i++) len += this[i - 1].DistanceTo(this[i]);
                return len;
            }
        }
    }

    /// <summary>Boundary representation solid; this stand-in holds no geometry (it needs a solid modeller).</summary>
    public class Brep : GeometryBase
    {
        public override GeometryBase Duplicate()
        {
            return new Brep();
        }

        public override bool Transform(Transform xform)
        {
            // Returns false and changes nothing in this stub, whereas RhinoCommon moves the brep
            // by the transform and returns true on success.
            return false;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            // Every brep gives an empty box here, unlike RhinoCommon, which bounds the solid's
            // geometry.
            return BoundingBox.Empty;
        }

        /// <summary>Always false here: no solid to test against.</summary>
        public bool IsPointInside(Point3d point, double tolerance, bool strictlyIn)
        {
            return false;
        }

        public static Curve[] CreateContourCurves(Brep brepToContour, Plane sectionPlane)
        {
            // Gives no curves for any brep and plane in this stub, whereas RhinoCommon returns the
            // section curves where the plane cuts the brep.
            return new Curve[0];
        }
    }
}
