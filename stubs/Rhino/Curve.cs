// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Curve, here always backed by a polyline.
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
            return false;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            return BoundingBox.Empty;
        }
    }
}
