/*
 * Checks mass properties of links and link groups built from closed boxes at a density of 7800
 * kg/m³: mass, centre of mass, and inertia about that centre in world-aligned axes, in metres and
 * kilograms. Group totals combine boxes by the parallel-axis shift; deep copies, transforms, the
 * zero-pose convex hull, the ResMeshPack byte round trip and failure cases follow. Box gives the
 * same solid as quads or triangles, so both face types must yield the same numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using Rhino.Display;
using Rhino.Geometry;
using Xunit;

public class J3_LinkMass
{
    // Closed box 20 x 10 x 30 mm, minimum corner (100 + dx, 50, 0), faces outward.
    static Mesh Box(bool triangles, double dx = 0)
    {
        var m = new Mesh();
        // Index bits pick the corner: bit 0 adds 20 in x, bit 1 adds 10 in y and bit 2 adds 30 in
        // z, so i = 7 gives (120 + dx, 60, 30).
        for (int i = 0; i < 8; i++)
            m.Vertices.Add(100 + dx + ((i & 1) != 0 ? 20 : 0), 50 + ((i & 2) != 0 ? 10 : 0), (i & 4) != 0 ? 30 : 0);
        // Each quad is wound with its normal outward; the triangle form splits it along q[0]–q[2]
        // with the same winding.
        int[][] quads = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
        foreach (var q in quads)
        {
            if (triangles)
            {
                m.Faces.AddFace(q[0], q[1], q[2]);
                m.Faces.AddFace(q[0], q[2], q[3]);
            }
            else
                m.Faces.AddFace(q[0], q[1], q[2], q[3]);
        }
        return m;
    }

    static Link BoxLink(string name, double dx = 0, bool triangles = false) => new Link(Box(triangles, dx), new DisplayMaterial(), name, 7800);

    static void Check(InertiaProperty p, double mass, double[] com, double[,] inertia)
    {
        // Mass is checked to 6 decimals, COM to 5, and inertia to an absolute 2e-9.
        Assert.Equal(mass, p.Mass, 6);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(com[i], p.COM[i], 5);
            for (int j = 0; j < 3; j++)
                Assert.True(Math.Abs(inertia[i, j] - p.Inertia[i, j]) < 2e-9, $"I[{i},{j}] {p.Inertia[i, j]} != {inertia[i, j]}");
        }
    }

    /// <summary>
    /// The box is 0.02 × 0.01 × 0.03 m = 6e-6 m³, so its mass is 6e-6 × 7800 = 0.0468 kg, centred
    /// at (0.100 + 0.010, 0.050 + 0.005, 0.015).
    /// </summary>
    static readonly double[] BoxCom = { 0.110, 0.055, 0.015 };
    /// <summary>
    /// m/12 = 0.0039, so Ixx = 0.0039 × (0.01² + 0.03²) = 3.9e-6, Iyy = 0.0039 × (0.02² + 0.03²) =
    /// 5.07e-6 and Izz = 0.0039 × (0.02² + 0.01²) = 1.95e-6.
    /// </summary>
    static readonly double[,] BoxI = { { 3.9e-6, 0, 0 }, { 0, 5.07e-6, 0 }, { 0, 0, 1.95e-6 } };

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Box_Link_MassCentreInertia(bool triangles)
    {
        Check(BoxLink("a", 0, triangles).Inertia_body_COM_aligned_world_m_kg, 0.0468, BoxCom, BoxI);
    }

    [Fact]
    public void GeoCommon_BoxInMetres_AgreesWithLink()
    {
        var p = Box(false).GetScale(0.001).Get_InertiaProperty_body_COM_Aligned_world_m_kg(7800);
        Check(p, 0.0468, BoxCom, BoxI);
        Assert.Equal(6e-6, p.Volume, 10);
        // Surface area is 2 × (0.02·0.01 + 0.02·0.03 + 0.01·0.03) = 2.2e-3 m².
        Assert.Equal(2.2e-3, p.SurfaceArea, 8);
    }

    [Fact]
    public void LinkGroup_TwoBoxes_TotalCopyAndHull()
    {
        var g = new LinkGroup(new List<Link> { BoxLink("a"), BoxLink("b", 100) }, "g");
        // The boxes are centred at x 0.110 and 0.210, each 0.05 m from the group centre 0.160, so
        // s = m × 0.05² is added to Iyy and Izz but not to Ixx.
        double m = 0.0468, s = m * 0.05 * 0.05;
        var total = new[,] { { 2 * 3.9e-6, 0, 0 }, { 0, 2 * (5.07e-6 + s), 0 }, { 0, 0, 2 * (1.95e-6 + s) } };
        Check(g.Total_Inertia_m_kg, 2 * m, new[] { 0.160, 0.055, 0.015 }, total);
        Check(new LinkGroup(BoxLink("a"), BoxLink("b", 100)).Total_Inertia_m_kg, 2 * m, new[] { 0.160, 0.055, 0.015 }, total);

        var copy = g.DeepCopy();
        // The copy must share neither meshes nor inertia with g, so moving g by 500 mm leaves the
        // copy at z = 0 with COM z 0.015.
        g.Transform_mm(Transform.Translation(0, 0, 500), true);
        Assert.Equal(0, copy.Links[0].GeoMesh_mm.GetBoundingBox(true).Min.Z);
        Assert.Equal(0.015, copy.Total_Inertia_m_kg.COM.Z, 6);
        g.Transform_mm(Transform.Translation(0, 0, 500));
        // After both 500 mm moves, the COM is at 0.015 + 1.0 m.
        Assert.Equal(1.015, g.Total_Inertia_m_kg.COM.Z, 6);

        copy.Update_and_Set_ZeroPose_ConvexHullMesh();
        var hull = copy.ZeroPoseConvexHullMesh_mm;
        // The boxes span x 100 to 120 and 200 to 220, so their hull is one box of 100 to 220 by 50
        // to 60 by 0 to 30, with 8 corners and volume 120 × 10 × 30 = 36000 mm³.
        var corners = new BoundingBox(new Point3d(100, 50, 0), new Point3d(220, 60, 30)).GetCorners();
        Assert.Equal(8, hull.Vertices.Count);
        Assert.All(hull.Vertices, v => Assert.Contains(corners, c => c.DistanceTo(v) < 1e-4));
        Assert.True(hull.IsClosed);
        Assert.Equal(120 * 10 * 30, VolumeMassProperties.Compute(hull).Volume, 1);
    }

    [Theory]
    [InlineData(90)]
    [InlineData(30)]
    public void LinkGroup_Rotation_MovesMeshesAndRotatesTensor(double deg)
    {
        var g = new LinkGroup(new List<Link> { BoxLink("a"), BoxLink("b", 100) });
        var before = g.Total_Inertia_m_kg;
        var x = Transform.Rotation(deg * Math.PI / 180, Vector3d.ZAxis, new Point3d(10, 20, 0));
        Point3d v0 = g.Links[1].GeoMesh_mm.Vertices[0];
        g.Transform_mm(x, true);
        Assert.True((x * v0).DistanceTo(g.Links[1].GeoMesh_mm.Vertices[0]) < 1e-3);

        var moved = g.Total_Inertia_m_kg;
        // A fresh group built from the moved links computes its inertia from the meshes, and the
        // moved group's totals must equal it.
        var recomputed = new LinkGroup(g.Links).Total_Inertia_m_kg;
        var expected = new double[3, 3];
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++)
                expected[i, j] = recomputed.Inertia[i, j];
        Check(moved, recomputed.Mass, new[] { recomputed.COM.X, recomputed.COM.Y, recomputed.COM.Z }, expected);
        if (deg == 90)
        {
            Assert.Equal(before.Inertia[1, 1], moved.Inertia[0, 0], 9);
            Assert.Equal(before.Inertia[0, 0], moved.Inertia[1, 1], 9);
            // The centre (160, 55) mm lies (150, 35) from the pivot (10, 20); turned 90 degrees
            // that becomes (−35, 150), so x = 10 − 35 = −25 mm, written as 0.010 − (0.055 − 0.020)
            // m.
            Assert.Equal(0.010 - (0.055 - 0.020), moved.COM.X, 5);
        }
        else
            Assert.True(Math.Abs(moved.Inertia[0, 1]) > 1e-5);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ResMeshPack_RoundTripsGroup(bool withMaterial)
    {
        // One triangle link and one quad link, the second at density 2700, check that face type
        // and per-link density survive packing.
        var links = new List<Link> { BoxLink("a", 0, true), BoxLink("b", 100) };
        links[1].Density_kg_m3 = 2700;
        var mat = new DisplayMaterial(System.Drawing.Color.Red);
        byte[] res = ResMeshPack.PackMeshtoRes(links);
        // Unpacked links always get a material; when one is passed, every link shares that same
        // instance.
        var back = withMaterial ? ResMeshPack.ResToLinkGroup(res, mat) : ResMeshPack.ResToLinkGroup(res);
        Assert.Equal(2, back.Count);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(links[i].Name, back[i].Name);
            Assert.Equal(links[i].Density_kg_m3, back[i].Density_kg_m3);
            Assert.Equal(links[i].GeoMesh_mm.Vertices.ToArray(), back[i].GeoMesh_mm.Vertices.ToArray());
            Assert.Equal(links[i].GeoMesh_mm.Faces.ToArray(), back[i].GeoMesh_mm.Faces.ToArray());
            Assert.NotNull(back[i].DisplayMat);
        }
        if (withMaterial)
            Assert.All(back, l => Assert.Same(mat, l.DisplayMat));
        // A Link built from a single packed mesh must keep its faces and its 7800 density mass.
        var single = new Link(ResMeshPack.PackMeshtoRes(links[0].GeoMesh_mm), mat, "s", 7800);
        Assert.Equal(links[0].GeoMesh_mm.Faces.ToArray(), single.GeoMesh_mm.Faces.ToArray());
        Check(single.Inertia_body_COM_aligned_world_m_kg, 0.0468, BoxCom, BoxI);
    }

    [Fact]
    public void ErrorPaths_NoMeshThrows_EmptyMeshAddsAsZero_EmptyHullThrows()
    {
        Assert.Throws<NullReferenceException>(() => new Link(new DisplayMaterial(), "none").Inertia_body_COM_aligned_world_m_kg);

        var empty = new Link(new Mesh(), new DisplayMaterial(), "empty", 7800);
        // An empty mesh gives zero mass, and adding it to a group leaves the box's totals as they
        // are.
        Assert.Equal(0, empty.Inertia_body_COM_aligned_world_m_kg.Mass);
        var g = new LinkGroup(new List<Link> { empty, BoxLink("a") });
        Check(g.Total_Inertia_m_kg, 0.0468, BoxCom, BoxI);

        Assert.Throws<ArgumentException>(() => new LinkGroup(new List<Link>()).Update_and_Set_ZeroPose_ConvexHullMesh());
    }
}
