using System;
using System.Collections.Generic;
using System.Linq;
using MyMath;
using Rhino.Geometry;

namespace EltaFen
{
    public static class MeshExtension
    {
        public static Vec3f ToVec3f(this Point3f p)
        {
            return new Vec3f(p.X, p.Y, p.Z);
        }

        public static Vec3f[] ToVec3f(this MeshFaceNormalList normals)
        {
            return normals.Select(n => new Vec3f(n.X, n.Y, n.Z)).ToArray();
        }

        public static List<Point3d> ToPoint3dList(this MeshVertexList vertices)
        {
            return vertices.ToPoint3dArray().ToList();
        }

        public static List<Vec3f> ToVec3fList(this List<Point3d> points)
        {
            return points.Select(p => new Vec3f((float)p.X, (float)p.Y, (float)p.Z)).ToList();
        }

        /// <summary>
        /// Enclosed volume and its centroid.
        /// </summary>
        public static void Get_VolumeProperType_VAndCOM(this Mesh mesh, out double volume, out Point3d com)
        {
            VolumeMassProperties p = VolumeMassProperties.Compute(mesh);
            volume = p?.Volume ?? 0;
            com = p?.Centroid ?? Point3d.Origin;
        }

        /// <summary>
        /// Surface area and its centroid.
        /// </summary>
        public static void Get_SurfaceProperType_AndCOM(this Mesh mesh, out double area, out Point3d com)
        {
            AreaMassProperties p = AreaMassProperties.Compute(mesh);
            area = p?.Area ?? 0;
            com = p?.Centroid ?? Point3d.Origin;
        }

        /// <summary>
        /// The smallest distance between any mesh of the list and any of the others: 0 where two collide
        /// (Common.IsCollide), else the least from a vertex of one to the other or from an edge of one to an edge of the other.
        /// </summary>
        public static double MinDistanceToMeshes(this List<Mesh> meshes, List<Mesh> others)
        {
            double min = double.MaxValue;
            foreach (var a in meshes)
            {
                foreach (var b in others)
                {
                    if (Common.IsCollide(a, b))
                    {
                        return 0;
                    }
                    min = Math.Min(min, a.Vertices.Select(v => b.ClosestPoint(v).DistanceTo(v)).Concat(b.Vertices.Select(v => a.ClosestPoint(v).DistanceTo(v))).Min());
                    min = Math.Min(min, Edges(a).SelectMany(e => Edges(b).Select(e.MinimumDistanceTo)).DefaultIfEmpty(min).Min());
                }
            }
            return min;
        }

        /// <summary>
        /// The edges of a mesh's faces.
        /// </summary>
        private static IEnumerable<Line> Edges(Mesh mesh)
        {
            foreach (var f in mesh.Faces)
            {
                var c = f.IsQuad ? new[] { f.A, f.B, f.C, f.D } : new[] { f.A, f.B, f.C };
                for (int i = 0; i < c.Length; i++)
                {
                    yield return new Line(mesh.Vertices[c[i]], mesh.Vertices[c[(i + 1) % c.Length]]);
                }
            }
        }
    }
}
