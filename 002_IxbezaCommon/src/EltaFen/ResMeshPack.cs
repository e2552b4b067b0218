/*
 * Serialises meshes, or links with their name, density and mesh, into a byte array with
 * BinaryWriter, and reads them back with BinaryReader. Reading must take the fields in the exact
 * order writing put them. A mesh is stored as its vertex count, three floats per vertex, its face
 * count and four ints per face, so normals, colours and texture data are not kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rhino.Display;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// Packs meshes and links into bytes and back.
    /// </summary>
    public static class ResMeshPack
    {
        public static byte[] PackMeshtoRes(Mesh mesh)
        {
            return Pack(w => WriteMesh(w, mesh));
        }

        public static byte[] PackMeshtoRes(List<Link> links)
        {
            return Pack(w =>
            {
                w.Write(links.Count);
                foreach (Link link in links)
                {
                    // A null name is written as empty text and reads back as an empty string, not
                    // null.
                    w.Write(link.Name ?? "");
                    w.Write(link.Density_kg_m3);
                    WriteMesh(w, link.GeoMesh_mm);
                }
            });
        }

        public static Mesh ResToMesh(byte[] res)
        {
            using (var r = new BinaryReader(new MemoryStream(res)))
                return ReadMesh(r);
        }

        public static List<Link> ResToLinkGroup(byte[] res)
        {
            return ResToLinkGroup(res, null);
        }

        public static List<Link> ResToLinkGroup(byte[] res, DisplayMaterial disMat)
        {
            var links = new List<Link>();
            using (var r = new BinaryReader(new MemoryStream(res)))
            {
                for (int n = r.ReadInt32(); n > 0; n--)
                {
                    string name = r.ReadString();
                    double density = r.ReadDouble();
                    // Without a material, each link gets its own new DisplayMaterial.
                    links.Add(new Link(ReadMesh(r), disMat ?? new DisplayMaterial(), name, density));
                }
            }
            return links;
        }

        private static byte[] Pack(Action<BinaryWriter> write)
        {
            var s = new MemoryStream();
            using (var w = new BinaryWriter(s))
                write(w);
            // Closing the writer first flushes every write into the stream, and
            // MemoryStream.ToArray still works after the stream is closed.
            return s.ToArray();
        }

        private static void WriteMesh(BinaryWriter w, Mesh mesh)
        {
            w.Write(mesh.Vertices.Count);
            foreach (Point3f p in mesh.Vertices)
            {
                w.Write(p.X);
                w.Write(p.Y);
                w.Write(p.Z);
            }
            w.Write(mesh.Faces.Count);
            foreach (MeshFace f in mesh.Faces)
            {
                w.Write(f.A);
                w.Write(f.B);
                w.Write(f.C);
                // Rhino stores a triangle with D equal to C, so triangles and quads share this
                // four-int layout and AddFace rebuilds either kind.
                w.Write(f.D);
            }
        }

        private static Mesh ReadMesh(BinaryReader r)
        {
            var mesh = new Mesh();
            // A zero or negative count reads no vertices.
            for (int n = r.ReadInt32(); n > 0; n--)
                mesh.Vertices.Add(new Point3f(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
            for (int n = r.ReadInt32(); n > 0; n--)
                mesh.Faces.AddFace(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
            return mesh;
        }
    }
}
