// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.BoundingBox, an axis-aligned box.
using System;
using System.Collections.Generic;

namespace Rhino.Geometry
{
    [Serializable]
    public struct BoundingBox
    {
        public BoundingBox(Point3d min, Point3d max)
        {
            Min = min;
            Max = max;
        }

        public BoundingBox(IEnumerable<Point3d> points) : this()
        {
            this = Empty;
            foreach (var p in points)
            {
                Union(p);
            }
        }

        public Point3d Min { get; set; }
        public Point3d Max { get; set; }

        public static BoundingBox Empty => new BoundingBox(new Point3d(1, 0, 0), new Point3d(-1, 0, 0));
        public bool IsValid => Min.X <= Max.X && Min.Y <= Max.Y && Min.Z <= Max.Z && Min.IsValid && Max.IsValid;
        public Point3d Center => 0.5 * (Min + Max);
        public Vector3d Diagonal => Max - Min;

        public void Union(Point3d point)
        {
            if (!IsValid)
            {
                Min = point;
                Max = point;
                return;
            }
            Min = new Point3d(Math.Min(Min.X, point.X), Math.Min(Min.Y, point.Y), Math.Min(Min.Z, point.Z));
            Max = new Point3d(Math.Max(Max.X, point.X), Math.Max(Max.Y, point.Y), Math.Max(Max.Z, point.Z));
        }

        public void Union(BoundingBox other)
        {
            if (!other.IsValid) return;
            Union(other.Min);
            Union(other.Max);
        }

        public Point3d[] GetCorners()
        {
            var c = new Point3d[8];
            for (int i = 0; i < 8; i++)
            {
                // Bits 0, 1 and 2 of i choose Max for X, Y and Z, so corners 2 and 3, and 6 and 7,
                // are swapped against RhinoCommon's order.
                c[i] = new Point3d((i & 1) == 0 ? Min.X : Max.X, (i & 2) == 0 ? Min.Y : Max.Y, (i & 4) == 0 ? Min.Z : Max.Z);
            }
            return c;
        }
    }
}
