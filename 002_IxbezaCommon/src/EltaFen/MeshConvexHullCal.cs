/*
 * Wraps the geometry of a list of links in one convex hull mesh computed by QuickHull3D.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace EltaFen
{
    public static class MeshConvexHullCal
    {
        public static Mesh Convex_Hull_Mesh(List<Link> links)
        {
            return new QuickHull3D.Hull(links.ConvertoMeshList().GetHull_Point3d_list()).ConvertToMesh();
        }
    }
}
