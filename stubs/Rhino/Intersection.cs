// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Intersect.Intersection, mesh intersections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry.Intersect
{
    public static class Intersection
    {
        /// <summary>The points where line crosses the mesh's faces, from line.From on.</summary>
        public static Point3d[] MeshLine(Mesh mesh, Line line)
        {
            return mesh.Triangles().SelectMany(t => Crossing(line.From, line.To, t)).OrderBy(p => p.DistanceToSquared(line.From)).ToArray();
        }

        /// <summary>The segments where faces of the two meshes cross.</summary>
        public static Line[] MeshMeshFast(Mesh meshA, Mesh meshB)
        {
            var lines = new List<Line>();
            var tb = meshB.Triangles().ToList();
            foreach (var a in meshA.Triangles())
            {
                foreach (var b in tb)
                {
                    var pts = Enumerable.Range(0, 3).SelectMany(i => Crossing(a[i], a[(i + 1) % 3], b).Concat(Crossing(b[i], b[(i + 1) % 3], a))).ToList();
                    if (pts.Count > 0) lines.Add(new Line(pts[0], pts[pts.Count - 1]));
                }
            }
            return lines.ToArray();
        }

        /// <summary>Where the segment p-q crosses triangle t (Moller-Trumbore), if it does.</summary>
        private static IEnumerable<Point3d> Crossing(Point3d p, Point3d q, Point3d[] t)
        {
            Vector3d d = q - p, e1 = t[1] - t[0], e2 = t[2] - t[0], h = Vector3d.CrossProduct(d, e2), s = p - t[0], k = Vector3d.CrossProduct(s, e1);
            double det = e1 * h;
            if (Math.Abs(det) < 1e-12) yield break;
            double u = s * h / det, v = d * k / det, w = e2 * k / det;
            if (u >= 0 && v >= 0 && u + v <= 1 && w >= 0 && w <= 1) yield return p + d * w;
        }
    }
}
