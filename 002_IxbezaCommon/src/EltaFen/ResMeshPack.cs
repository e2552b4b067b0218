using System;
using System.Collections.Generic;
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
            throw new NotImplementedException("J3");
        }

        public static byte[] PackMeshtoRes(List<Link> links)
        {
            throw new NotImplementedException("J3");
        }

        public static Mesh ResToMesh(byte[] res)
        {
            throw new NotImplementedException("J3");
        }

        public static List<Link> ResToLinkGroup(byte[] res)
        {
            throw new NotImplementedException("J3");
        }

        public static List<Link> ResToLinkGroup(byte[] res, DisplayMaterial disMat)
        {
            throw new NotImplementedException("J3");
        }
    }
}
