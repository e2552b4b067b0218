using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace EltaFen
{
    public static class MeshConvexHullCal
    {
        public static Mesh Convex_Hull_Mesh(List<Link> links)
        {
            throw new NotImplementedException("J3");
        }
    }
}
