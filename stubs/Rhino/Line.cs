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
            ClosestPoints(line, out Point3d p, out Point3d q);
            return p.DistanceTo(q);
        }

        /// <summary>The closest points of the two finite segments: p on this one, q on line.</summary>
        internal void ClosestPoints(Line line, out Point3d p, out Point3d q)
        {
            Vector3d d1 = Direction, d2 = line.Direction, r = From - line.From;
            double a = d1 * d1, b = d1 * d2, e = d2 * d2, den = a * e - b * b;
            double s = den > 1e-12 * a * e ? Math.Max(0, Math.Min(1, (b * (d2 * r) - (d1 * r) * e) / den)) : 0;
            q = line.ClosestPoint(PointAt(s), true);
            p = ClosestPoint(q, true);
        }
    }
}
