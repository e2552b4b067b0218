// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Mesh with its vertex, face and face-normal lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public class Mesh : GeometryBase
    {
        public Mesh()
        {
            Vertices = new MeshVertexList();
            Faces = new MeshFaceList(this);
        }

        public MeshVertexList Vertices { get; }
        public MeshFaceList Faces { get; }

        /// <summary>Face normals; this stand-in computes them from the current vertices when read.</summary>
        public MeshFaceNormalList FaceNormals => new MeshFaceNormalList(this);

        /// <summary>True when every edge is shared by exactly two faces.</summary>
        public bool IsClosed
        {
            get
            {
                var count = new Dictionary<long, int>();
                foreach (var f in Faces)
                {
                    var v = f.IsTriangle ? new[] { f.A, f.B, f.C } : new[] { f.A, f.B, f.C, f.D };
                    for (int i = 0; i < v.Length; i++)
                    {
                        // Edges are matched by vertex index only, so faces that meet at separate
                        // vertices with equal positions leave the mesh open here; RhinoCommon
                        // matches them through its topology vertices and can count that mesh
                        // closed.
                        long a = Math.Min(v[i], v[(i + 1) % v.Length]), b = Math.Max(v[i], v[(i + 1) % v.Length]);
                        var key = a * 1000000007L + b;
                        count[key] = count.TryGetValue(key, out int n) ? n + 1 : 1;
                    }
                }
                return count.Count > 0 && count.Values.All(n => n == 2);
            }
        }

        public override GeometryBase Duplicate()
        {
            return DuplicateMesh();
        }

        public Mesh DuplicateMesh()
        {
            var m = new Mesh();
            m.Append(this);
            return m;
        }

        public void Append(Mesh other)
        {
            int offset = Vertices.Count;
            foreach (var v in other.Vertices) Vertices.Add(v);
            foreach (var f in other.Faces) Faces.AddFace(f.A + offset, f.B + offset, f.C + offset, f.D + offset);
        }

        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Vertices.Count; i++)
            {
                var p = xform * (Point3d)Vertices[i];
                Vertices[i] = new Point3f((float)p.X, (float)p.Y, (float)p.Z);
            }
            return true;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            return new BoundingBox(Vertices.ToPoint3dArray());
        }

        /// <summary>Splits the mesh into the pieces whose faces share no vertex.</summary>
        public Mesh[] SplitDisjointPieces()
        {
            var parent = Enumerable.Range(0, Vertices.Count).ToArray();
            int Find(int i) => parent[i] == i ? i : (parent[i] = Find(parent[i]));
            foreach (var f in Faces)
            {
                parent[Find(f.B)] = Find(f.A);
                parent[Find(f.C)] = Find(f.A);
                parent[Find(f.D)] = Find(f.A);
            }
            var pieces = new Dictionary<int, Mesh>();
            var maps = new Dictionary<int, Dictionary<int, int>>();
            foreach (var f in Faces)
            {
                int root = Find(f.A);
                if (!pieces.TryGetValue(root, out var piece))
                {
                    pieces[root] = piece = new Mesh();
                    maps[root] = new Dictionary<int, int>();
                }
                var map = maps[root];
                int Map(int v)
                {
                    if (!map.TryGetValue(v, out int nv))
                    {
                        map[v] = nv = piece.Vertices.Add(Vertices[v]);
                    }
                    return nv;
                }
                piece.Faces.AddFace(Map(f.A), Map(f.B), Map(f.C), Map(f.D));
            }
            return pieces.Values.ToArray();
        }

        /// <summary>The point on the mesh closest to testPoint.</summary>
        public Point3d ClosestPoint(Point3d testPoint)
        {
            return Triangles().Select(t => ClosestPoint(testPoint, t)).DefaultIfEmpty(Point3d.Unset).OrderBy(p => p.DistanceToSquared(testPoint)).First();
        }

        /// <summary>True when point is inside this closed mesh (ray parity), or within tolerance of it unless strictlyIn.</summary>
        public bool IsPointInside(Point3d point, double tolerance, bool strictlyIn)
        {
            if (point.DistanceTo(ClosestPoint(point)) <= tolerance)
            {
                return !strictlyIn;
            }
            var box = GetBoundingBox(false);
            var far = point + new Vector3d(0.5371, 0.6113, 0.5813) * (box.Diagonal.Length + point.DistanceTo(box.Center));
            return Intersect.Intersection.MeshLine(this, new Line(point, far)).Length % 2 == 1;
        }

        /// <summary>The faces as triangles (a quad as two).</summary>
        internal IEnumerable<Point3d[]> Triangles()
        {
            foreach (var f in Faces)
            {
                yield return new Point3d[] { Vertices[f.A], Vertices[f.B], Vertices[f.C] };
                if (f.IsQuad) yield return new Point3d[] { Vertices[f.A], Vertices[f.C], Vertices[f.D] };
            }
        }

        private static Point3d ClosestPoint(Point3d p, Point3d[] t)
        {
            var n = Vector3d.CrossProduct(t[1] - t[0], t[2] - t[0]);
            if (!n.IsZero)
            {
                var x = p - n * (((p - t[0]) * n) / (n * n));
                if (Enumerable.Range(0, 3).All(i => Vector3d.CrossProduct(t[(i + 1) % 3] - t[i], x - t[i]) * n >= 0)) return x;
            }
            return Enumerable.Range(0, 3).Select(i => new Line(t[i], t[(i + 1) % 3]).ClosestPoint(p, true)).OrderBy(q => q.DistanceToSquared(p)).First();
        }
    }

    public class MeshVertexList : IEnumerable<Point3f>
    {
        private readonly List<Point3f> vertices = new List<Point3f>();

        public int Count => vertices.Count;

        public Point3f this[int index]
        {
            get { return vertices[index]; }
            set { vertices[index] = value; }
        }

        public int Add(Point3f vertex)
        {
            vertices.Add(vertex);
            return vertices.Count - 1;
        }

        public int Add(Point3d vertex)
        {
            return Add(new Point3f((float)vertex.X, (float)vertex.Y, (float)vertex.Z));
        }

        public int Add(double x, double y, double z)
        {
            return Add(new Point3f((float)x, (float)y, (float)z));
        }

        public bool AddVertices(IEnumerable<Point3d> points)
        {
            foreach (var p in points) Add(p);
            return true;
        }

        public Point3d[] ToPoint3dArray()
        {
            return vertices.Select(v => (Point3d)v).ToArray();
        }

        public IEnumerator<Point3f> GetEnumerator() => vertices.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class MeshFaceList : IEnumerable<MeshFace>
    {
        private readonly List<MeshFace> faces = new List<MeshFace>();
        private readonly Mesh owner;

        internal MeshFaceList(Mesh owner)
        {
            this.owner = owner;
        }

        public int Count => faces.Count;

        public MeshFace this[int index]
        {
            get { return faces[index]; }
            set { faces[index] = value; }
        }

        public int AddFace(MeshFace face)
        {
            faces.Add(face);
            return faces.Count - 1;
        }

        public int AddFace(int vertex1, int vertex2, int vertex3)
        {
            return AddFace(new MeshFace(vertex1, vertex2, vertex3));
        }

        public int AddFace(int vertex1, int vertex2, int vertex3, int vertex4)
        {
            return AddFace(new MeshFace(vertex1, vertex2, vertex3, vertex4));
        }

        public bool GetFaceVertices(int faceIndex, out Point3f a, out Point3f b, out Point3f c, out Point3f d)
        {
            var f = faces[faceIndex];
            var v = owner.Vertices;
            a = v[f.A];
            b = v[f.B];
            c = v[f.C];
            d = v[f.D];
            return true;
        }

        public IEnumerator<MeshFace> GetEnumerator() => faces.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class MeshFaceNormalList : IEnumerable<Vector3f>
    {
        private readonly List<Vector3f> normals = new List<Vector3f>();

        internal MeshFaceNormalList(Mesh mesh)
        {
            foreach (var f in mesh.Faces)
            {
                Point3d a = mesh.Vertices[f.A], b = mesh.Vertices[f.B], c = mesh.Vertices[f.C], d = mesh.Vertices[f.D];
                var n = f.IsTriangle ? Vector3d.CrossProduct(b - a, c - a) : Vector3d.CrossProduct(c - a, d - b);
                n.Unitize();
                normals.Add(new Vector3f((float)n.X, (float)n.Y, (float)n.Z));
            }
        }

        public int Count => normals.Count;
        public Vector3f this[int index] => normals[index];

        public IEnumerator<Vector3f> GetEnumerator() => normals.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
