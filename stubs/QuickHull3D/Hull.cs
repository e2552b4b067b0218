// Stand-in for the QuickHull3D library's Hull: the 3D convex hull of a point set, as triangles.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using P3 = Rhino.Geometry.Point3d;

namespace QuickHull3D
{
    public class Hull
    {
        private sealed class Face
        {
            public int A, B, C, Id;
            public Vector3d N;
            public double D;
            public bool Dead;
            public List<int> Out = new List<int>();
            public double Distance(P3 q) => N * (Vector3d)q - D;
            public IEnumerable<(int, int)> Edges => new[] { (A, B), (B, C), (C, A) };
        }

        private readonly P3[] p;
        private readonly double tol;
        private readonly List<Face> faces = new List<Face>();
        private readonly Dictionary<(int, int), Face> edges = new Dictionary<(int, int), Face>();
        private readonly SortedSet<(double, int)> queue = new SortedSet<(double, int)>();
        private readonly Point3d[] vertices;
        private readonly int[][] triangles;

        // Quickhull: a point more than tol above the hull belongs to the face it is farthest above; the face whose point is
        // farthest goes first, and that point (ties: the farthest from the first vertex) becomes a vertex.
        public Hull(Point3d[] points)
        {
            if (points.Length < 4)
            {
                throw new ArgumentException("At least 4 points are needed for a 3D convex hull.", nameof(points));
            }
            p = points.Select(q => new P3(q.x, q.y, q.z)).ToArray();
            var box = new BoundingBox(p);
            tol = 1e-10 * (box.Diagonal.Length + Math.Max(((Vector3d)box.Min).Length, ((Vector3d)box.Max).Length));

            var all = Enumerable.Range(0, p.Length).ToList();
            int a = Pick(all, i => p[i].DistanceTo(box.Center), box.Center);
            int b = Pick(all, i => p[i].DistanceTo(p[a]), p[a]);
            Vector3d ab = p[b] - p[a];
            ab.Unitize();
            int c = Pick(all, i => Vector3d.CrossProduct(ab, p[i] - p[a]).Length, p[a]);
            Vector3d n = Vector3d.CrossProduct(ab, p[c] - p[a]);
            n.Unitize();
            int d = Pick(all, i => Math.Abs(n * (p[i] - p[a])), p[a]);

            bool flip = n * (p[d] - p[a]) > 0;
            foreach (var t in new[] { new[] { a, b, c }, new[] { a, d, b }, new[] { a, c, d }, new[] { b, d, c } })
            {
                AddFace(t[0], t[flip ? 2 : 1], t[flip ? 1 : 2]);
            }
            Assign(all.Except(new[] { a, b, c, d }), faces);
            while (queue.Count > 0)
            {
                Face f = faces[queue.Max.Item2];
                queue.Remove(queue.Max);
                if (!f.Dead)
                {
                    AddPoint(Pick(f.Out, i => f.Distance(p[i]), p[a]), f);
                }
            }

            var live = faces.Where(g => !g.Dead).ToList();
            int[] used = live.SelectMany(g => new[] { g.A, g.B, g.C }).Distinct().OrderBy(i => i).ToArray();
            vertices = used.Select(i => new Point3d(p[i].X, p[i].Y, p[i].Z)).ToArray();
            triangles = live.Select(g => new[] { g.A, g.B, g.C }.Select(i => Array.BinarySearch(used, i)).ToArray()).ToArray();
        }

        public Point3d[] GetVertices()
        {
            return vertices;
        }

        public int[][] GetFaces()
        {
            return triangles;
        }

        // Maximises score; among ties (within tol) takes the point farthest from anchor, which is an extreme point.
        private int Pick(List<int> ids, Func<int, double> score, P3 anchor)
        {
            double best = ids.Max(score);
            if (best <= tol)
            {
                throw new ArgumentException("The points are coincident, collinear or coplanar.");
            }
            return ids.Where(i => score(i) >= best - tol).OrderByDescending(i => p[i].DistanceToSquared(anchor)).First();
        }

        // Replaces the faces eye is above or in the plane of (joined to start) by a fan from their horizon to eye, so a
        // vertex left on a face or edge of the hull goes.
        private void AddPoint(int eye, Face start)
        {
            var visible = new List<Face> { start };
            start.Dead = true;
            for (int k = 0; k < visible.Count; k++)
            {
                foreach (var (u, v) in visible[k].Edges)
                {
                    Face g = edges[(v, u)];
                    if (!g.Dead && g.Distance(p[eye]) > -tol)
                    {
                        g.Dead = true;
                        visible.Add(g);
                    }
                }
            }
            var created = visible.SelectMany(g => g.Edges).Where(e => !edges[(e.Item2, e.Item1)].Dead).ToList().Select(e => AddFace(e.Item1, e.Item2, eye)).ToList();
            Assign(visible.SelectMany(g => g.Out).Where(i => i != eye), created);
        }

        // Gives each point to the face it is farthest above, or drops it when it is within tol of them all; then
        // queues the faces by their farthest point.
        private void Assign(IEnumerable<int> ids, List<Face> targets)
        {
            foreach (int i in ids)
            {
                Face best = targets.OrderByDescending(g => g.Distance(p[i])).First();
                if (best.Distance(p[i]) > tol)
                {
                    best.Out.Add(i);
                }
            }
            foreach (Face g in targets.Where(g => g.Out.Count > 0))
            {
                queue.Add((g.Out.Max(i => g.Distance(p[i])), g.Id));
            }
        }

        private Face AddFace(int a, int b, int c)
        {
            Vector3d n = Vector3d.CrossProduct(p[b] - p[a], p[c] - p[a]);
            n.Unitize();
            var f = new Face { A = a, B = b, C = c, Id = faces.Count, N = n, D = n * (Vector3d)p[a] };
            faces.Add(f);
            foreach (var e in f.Edges)
            {
                edges[e] = f;
            }
            return f;
        }
    }
}
