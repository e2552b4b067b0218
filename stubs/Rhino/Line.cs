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

        public double DistanceTo(Point3d testPoint, bool limitToFiniteSegment)
        {
            return testPoint.DistanceTo(ClosestPoint(testPoint, limitToFiniteSegment));
        }
    }
}
