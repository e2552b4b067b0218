// Stand-in for the QuickHull3D library's Hull: the 3D convex hull of a point set, as triangles.
using System;
using System.Collections.Generic;

namespace QuickHull3D
{
    public class Hull
    {
        private sealed class Face
        {
            public int A, B, C;
            public double Nx, Ny, Nz, D;
            public List<int> Outside = new List<int>();
            public bool Alive = true;

            public double Distance(double[] p)
            {
                return Nx * p[0] + Ny * p[1] + Nz * p[2] + D;
            }
        }

        private readonly double[][] pts;
        private readonly double tol;
        private double[] reference;
        private List<Face> faces;
        private Dictionary<long, Face> edges;
        private Point3d[] vertices;
        private int[][] faceIndices;

        public Hull(Point3d[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException(nameof(points));
            }
            if (points.Length < 4)
            {
                throw new ArgumentException("At least 4 points are needed for a 3D convex hull.", nameof(points));
            }

            pts = new double[points.Length][];
            double[] min = { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] max = { double.MinValue, double.MinValue, double.MinValue };
            double[] maxAbs = new double[3];
            for (int i = 0; i < points.Length; i++)
            {
                Point3d p = points[i];
                if (p == null)
                {
                    throw new ArgumentException("Null point at index " + i + ".", nameof(points));
                }
                pts[i] = new[] { p.x, p.y, p.z };
                for (int k = 0; k < 3; k++)
                {
                    if (double.IsNaN(pts[i][k]) || double.IsInfinity(pts[i][k]))
                    {
                        throw new ArgumentException("Point " + i + " is not finite.", nameof(points));
                    }
                    min[k] = Math.Min(min[k], pts[i][k]);
                    max[k] = Math.Max(max[k], pts[i][k]);
                    maxAbs[k] = Math.Max(maxAbs[k], Math.Abs(pts[i][k]));
                }
            }
            double absSum = maxAbs[0] + maxAbs[1] + maxAbs[2];
            double extent = Math.Max(max[0] - min[0], Math.Max(max[1] - min[1], max[2] - min[2]));
            tol = 1e-10 * Math.Max(extent, absSum);

            var candidates = new List<int>();
            for (int i = 0; i < pts.Length; i++)
            {
                candidates.Add(i);
            }

            // Build, then drop any vertex that is not an extreme point and build again from the rest.
            for (int pass = 0; pass < 4; pass++)
            {
                Build(candidates);
                List<int> extreme = ExtremeVertices(out bool allExtreme);
                if (allExtreme)
                {
                    break;
                }
                candidates = extreme;
            }

            Collect(points);
        }

        public Point3d[] GetVertices()
        {
            var copy = new Point3d[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                copy[i] = new Point3d(vertices[i].x, vertices[i].y, vertices[i].z);
            }
            return copy;
        }

        public int[][] GetFaces()
        {
            var copy = new int[faceIndices.Length][];
            for (int i = 0; i < faceIndices.Length; i++)
            {
                copy[i] = (int[])faceIndices[i].Clone();
            }
            return copy;
        }

        private void Build(List<int> ids)
        {
            faces = new List<Face>();
            edges = new Dictionary<long, Face>();

            int[] s = InitialSimplex(ids);
            reference = new double[3];
            for (int k = 0; k < 3; k++)
            {
                reference[k] = (pts[s[0]][k] + pts[s[1]][k] + pts[s[2]][k] + pts[s[3]][k]) / 4.0;
            }

            var newFaces = new List<Face>();
            int[][] tris = { new[] { s[0], s[1], s[2] }, new[] { s[0], s[1], s[3] }, new[] { s[0], s[2], s[3] }, new[] { s[1], s[2], s[3] } };
            foreach (int[] t in tris)
            {
                Face f = MakeFace(t[0], t[1], t[2]);
                if (f.Distance(reference) > 0)
                {
                    f = MakeFace(t[0], t[2], t[1]);
                }
                AddFace(f);
                newFaces.Add(f);
            }

            var rest = new List<int>();
            foreach (int i in ids)
            {
                if (i != s[0] && i != s[1] && i != s[2] && i != s[3])
                {
                    rest.Add(i);
                }
            }
            Assign(rest, newFaces);

            var stack = new Stack<Face>(newFaces);
            while (stack.Count > 0)
            {
                Face f = stack.Pop();
                if (!f.Alive || f.Outside.Count == 0)
                {
                    continue;
                }
                int eye = PickEye(f);
                foreach (Face nf in AddPoint(eye, f))
                {
                    if (nf.Outside.Count > 0)
                    {
                        stack.Push(nf);
                    }
                }
            }
        }

        private int[] InitialSimplex(List<int> ids)
        {
            double[] centroid = new double[3];
            foreach (int i in ids)
            {
                for (int k = 0; k < 3; k++)
                {
                    centroid[k] += pts[i][k] / ids.Count;
                }
            }

            int a = Farthest(ids, i => Dist2(pts[i], centroid), centroid);
            int b = Farthest(ids, i => Math.Sqrt(Dist2(pts[i], pts[a])), pts[a]);
            if (Math.Sqrt(Dist2(pts[a], pts[b])) <= tol)
            {
                throw new ArgumentException("All points coincide.");
            }

            double[] ab = Sub(pts[b], pts[a]);
            double abLen = Norm(ab);
            int c = Farthest(ids, i => Norm(Cross(ab, Sub(pts[i], pts[a]))) / abLen, pts[a]);
            double[] n = Cross(ab, Sub(pts[c], pts[a]));
            double nLen = Norm(n);
            if (nLen / abLen <= tol)
            {
                throw new ArgumentException("All points are collinear.");
            }

            int d = Farthest(ids, i => Math.Abs(Dot(n, Sub(pts[i], pts[a]))) / nLen, pts[a]);
            if (Math.Abs(Dot(n, Sub(pts[d], pts[a]))) / nLen <= tol)
            {
                throw new ArgumentException("All points are coplanar.");
            }
            return new[] { a, b, c, d };
        }

        // Maximises score; among near-ties takes the point farthest from anchor, which is always an extreme point.
        private int Farthest(List<int> ids, Func<int, double> score, double[] anchor)
        {
            double best = double.MinValue;
            foreach (int i in ids)
            {
                best = Math.Max(best, score(i));
            }
            int pick = -1;
            double pickDist = -1;
            foreach (int i in ids)
            {
                if (score(i) >= best - tol)
                {
                    double d = Dist2(pts[i], anchor);
                    if (d > pickDist)
                    {
                        pickDist = d;
                        pick = i;
                    }
                }
            }
            return pick;
        }

        private int PickEye(Face f)
        {
            double best = double.MinValue;
            foreach (int i in f.Outside)
            {
                best = Math.Max(best, f.Distance(pts[i]));
            }
            int pick = -1;
            double pickDist = -1;
            foreach (int i in f.Outside)
            {
                if (f.Distance(pts[i]) >= best - tol)
                {
                    double d = Dist2(pts[i], reference);
                    if (d > pickDist)
                    {
                        pickDist = d;
                        pick = i;
                    }
                }
            }
            return pick;
        }

        private List<Face> AddPoint(int eye, Face start)
        {
            double[] p = pts[eye];
            var visible = new List<Face> { start };
            var seen = new HashSet<Face> { start };
            var horizon = new List<int[]>();
            for (int q = 0; q < visible.Count; q++)
            {
                Face f = visible[q];
                int[] vs = { f.A, f.B, f.C };
                for (int e = 0; e < 3; e++)
                {
                    int from = vs[e], to = vs[(e + 1) % 3];
                    Face nb = edges[Key(to, from)];
                    if (seen.Contains(nb))
                    {
                        continue;
                    }
                    if (nb.Distance(p) > tol)
                    {
                        seen.Add(nb);
                        visible.Add(nb);
                    }
                }
            }

            var orphans = new List<int>();
            foreach (Face f in visible)
            {
                int[] vs = { f.A, f.B, f.C };
                for (int e = 0; e < 3; e++)
                {
                    int from = vs[e], to = vs[(e + 1) % 3];
                    if (!seen.Contains(edges[Key(to, from)]))
                    {
                        horizon.Add(new[] { from, to });
                    }
                }
            }
            foreach (Face f in visible)
            {
                f.Alive = false;
                edges.Remove(Key(f.A, f.B));
                edges.Remove(Key(f.B, f.C));
                edges.Remove(Key(f.C, f.A));
                foreach (int i in f.Outside)
                {
                    if (i != eye)
                    {
                        orphans.Add(i);
                    }
                }
                f.Outside.Clear();
            }

            var created = new List<Face>();
            foreach (int[] h in horizon)
            {
                Face nf = MakeFace(h[0], h[1], eye);
                AddFace(nf);
                created.Add(nf);
            }
            Assign(orphans, created);
            return created;
        }

        private void Assign(List<int> ids, List<Face> targets)
        {
            foreach (int i in ids)
            {
                Face best = null;
                double bestDist = tol;
                foreach (Face f in targets)
                {
                    double d = f.Distance(pts[i]);
                    if (d > bestDist)
                    {
                        bestDist = d;
                        best = f;
                    }
                }
                if (best != null)
                {
                    best.Outside.Add(i);
                }
            }
        }

        private Face MakeFace(int a, int b, int c)
        {
            double[] n = Cross(Sub(pts[b], pts[a]), Sub(pts[c], pts[a]));
            double len = Norm(n);
            var f = new Face { A = a, B = b, C = c };
            if (len > 0)
            {
                f.Nx = n[0] / len;
                f.Ny = n[1] / len;
                f.Nz = n[2] / len;
            }
            double[] centre = new double[3];
            for (int k = 0; k < 3; k++)
            {
                centre[k] = (pts[a][k] + pts[b][k] + pts[c][k]) / 3.0;
            }
            f.D = -(f.Nx * centre[0] + f.Ny * centre[1] + f.Nz * centre[2]);
            return f;
        }

        private void AddFace(Face f)
        {
            faces.Add(f);
            edges[Key(f.A, f.B)] = f;
            edges[Key(f.B, f.C)] = f;
            edges[Key(f.C, f.A)] = f;
        }

        // A vertex is extreme when every neighbour lies strictly below the plane of some face around it.
        private List<int> ExtremeVertices(out bool allExtreme)
        {
            var around = new Dictionary<int, List<Face>>();
            foreach (Face f in faces)
            {
                if (!f.Alive)
                {
                    continue;
                }
                foreach (int v in new[] { f.A, f.B, f.C })
                {
                    if (!around.TryGetValue(v, out List<Face> list))
                    {
                        list = new List<Face>();
                        around[v] = list;
                    }
                    list.Add(f);
                }
            }

            allExtreme = true;
            var result = new List<int>();
            foreach (KeyValuePair<int, List<Face>> entry in around)
            {
                bool extreme = true;
                foreach (Face f in entry.Value)
                {
                    foreach (int u in new[] { f.A, f.B, f.C })
                    {
                        if (u == entry.Key)
                        {
                            continue;
                        }
                        double below = double.MinValue;
                        foreach (Face g in entry.Value)
                        {
                            below = Math.Max(below, -g.Distance(pts[u]));
                        }
                        if (below <= tol)
                        {
                            extreme = false;
                        }
                    }
                }
                if (extreme)
                {
                    result.Add(entry.Key);
                }
                else
                {
                    allExtreme = false;
                }
            }
            result.Sort();
            return result;
        }

        private void Collect(Point3d[] points)
        {
            var used = new SortedSet<int>();
            var live = new List<Face>();
            foreach (Face f in faces)
            {
                if (f.Alive)
                {
                    live.Add(f);
                    used.Add(f.A);
                    used.Add(f.B);
                    used.Add(f.C);
                }
            }

            var map = new Dictionary<int, int>();
            vertices = new Point3d[used.Count];
            foreach (int i in used)
            {
                map[i] = map.Count;
                vertices[map[i]] = new Point3d(points[i].x, points[i].y, points[i].z);
            }

            faceIndices = new int[live.Count][];
            for (int i = 0; i < live.Count; i++)
            {
                faceIndices[i] = new[] { map[live[i].A], map[live[i].B], map[live[i].C] };
            }
        }

        private static long Key(int from, int to)
        {
            return ((long)from << 32) | (uint)to;
        }

        private static double[] Sub(double[] a, double[] b)
        {
            return new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
        }

        private static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        private static double Dot(double[] a, double[] b)
        {
            return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        }

        private static double Norm(double[] a)
        {
            return Math.Sqrt(Dot(a, a));
        }

        private static double Dist2(double[] a, double[] b)
        {
            double dx = a[0] - b[0], dy = a[1] - b[1], dz = a[2] - b[2];
            return dx * dx + dy * dy + dz * dz;
        }
    }
}
