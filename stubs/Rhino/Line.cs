// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Line, a finite segment.
using System;

namespace Rhino.Geometry
{
    [Serializable]
    public struct Line
    {
        public Line(Point3d from, Point3d to)
        {
            From = from;
            To = to;
        }

        public Point3d From { get; set; }
        public Point3d To { get; set; }
        public double Length => From.DistanceTo(To);
        public Vector3d Direction => To - From;

        public Point3d PointAt(double t)
        {
            return From + (To - From) * t;
        }

        public double ClosestParameter(Point3d testPoint)
        {
            var d = Direction;
            var l2 = d * d;
            return l2 == 0 ? 0 : ((testPoint - From) * d) / l2;
        }

        public Point3d ClosestPoint(Point3d testPoint, bool limitToFiniteSegment)
        {
            var t = ClosestParameter(testPoint);
            if (limitToFiniteSegment) t = Math.Max(0, Math.Min(1, t));
            return PointAt(t);
        }

        /// <summary>The shortest distance between the two finite segments.</summary>
        public double MinimumDistanceTo(Line line)
        {
            Vector3d d1 = Direction, d2 = line.Direction, r = From - line.From;
            double a = d1 * d1, b = d1 * d2, c = d1 * r, e = d2 * d2, f = d2 * r, den = a * e - b * b;
            double s = den > 1e-12 * a * e ? Math.Max(0, Math.Min(1, (b * f - c * e) / den)) : 0;
            double t = e > 0 ? Math.Max(0, Math.Min(1, (b * s + f) / e)) : 0;
            s = a > 0 ? Math.Max(0, Math.Min(1, (b * t - c) / a)) : 0;
            return PointAt(s).DistanceTo(line.PointAt(t));
        }

        public double DistanceTo(Point3d testPoint, bool limitToFiniteSegment)
        {
            return testPoint.DistanceTo(ClosestPoint(testPoint, limitToFiniteSegment));
        }
    }
}
