/*
 * Checks the Grasshopper goo wrappers for the robot types. RoundTrip writes a value into a
 * GH_LooseChunk and reads it into a fresh wrapper, and the tests compare what returns: links,
 * groups, roots with or without geometry, torque and force lists, and wrapped arms with their
 * joint pose and moved links. Other tests cover which sources CastFrom accepts, command text and
 * duplication, deep copies that keep a shared group shared, the root preview, and the Fetch
 * helpers, which read through Host, a dictionary-backed IGH_DataAccess that also serves as
 * IGH_PreviewArgs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using EltaFen;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using MyCore;
using Rhino.Display;
using Rhino.Geometry;
using Xunit;

public class J4_GooTypes
{
    // Closed 100 mm box centred on the origin, six quads.
    static Mesh Box()
    {
        // Index bits give ±50 per axis (bit 0 for x, bit 1 for y, bit 2 for z), so i = 6 gives
        // (−50, 50, 50).
        var m = new Mesh();
        for (int i = 0; i < 8; i++)
            m.Vertices.Add((i & 1) * 100 - 50, (i >> 1 & 1) * 100 - 50, (i >> 2 & 1) * 100 - 50);
        // Each four-digit group is one quad, and subtracting '0' turns each digit character into
        // its vertex index.
        foreach (var q in "0231 4576 0154 2673 0462 1375".Split(' '))
            m.Faces.AddFace(q[0] - '0', q[1] - '0', q[2] - '0', q[3] - '0');
        return m;
    }

    static readonly Color Red = Color.FromArgb(200, 30, 40);
    /// <summary>
    /// Density 2700 and a red diffuse colour let both be checked after a round trip.
    /// </summary>
    static Link BoxLink(string name) => new Link(Box(), new DisplayMaterial(Red), name, 2700);

    static (string, double, int, int) Info(Link l) => (l.Name, l.Density_kg_m3, l.GeoMesh_mm.Vertices.Count, l.FaceCount);

    static T RoundTrip<T>(T goo, T fresh) where T : IGH_Goo
    {
        // Both the write and the read must report success; the read fills the fresh instance,
        // which is then returned.
        var chunk = new GH_LooseChunk("goo");
        Assert.True(goo.Write(chunk) && fresh.Read(chunk));
        return fresh;
    }

    [Fact]
    public void WriteRead_BringsBackWhatWasWritten()
    {
        var link = RoundTrip(new LinkType(BoxLink("Link1")), new LinkType()).Value;
        Assert.Equal(("Link1", 2700.0, 8, 6), Info(link));

        var group = RoundTrip(new LinkGroupType(new LinkGroup(new List<Link> { BoxLink("A"), BoxLink("B") }, "Base")), new LinkGroupType()).Value;
        // The group's name comes first, then its link names in order.
        Assert.Equal(new[] { "Base", "A", "B" }, group.Links.Select(l => l.Name).Prepend(group.Name));
        // Two six-face boxes give 12 faces, and a positive total mass shows the meshes came back.
        Assert.True(group.FaceCount == 12 && group.Total_Inertia_m_kg.Mass > 0);

        var plane = new Plane(new Point3d(500, 20, 3), new Vector3d(1, 1, 0), new Vector3d(-1, 1, 0.5));
        var root = RoundTrip(new RobotRootType(new RobotRoot(BoxLink("Root"), plane)), new RobotRootType()).Value;
        Assert.Equal(("Root", 2700.0, 8, 6), Info(root.RootGeo));
        Assert.Equal(Red.ToArgb(), root.RootGeo.DisplayMat.Diffuse.ToArgb());
        // Plane equality is exact, so the origin and axes must pass through the chunk unchanged.
        Assert.Equal(plane, root.RootPlane);
        var bare = RoundTrip(new RobotRootType(new RobotRoot(plane)), new RobotRootType()).Value;
        Assert.True(bare.RootGeo == null && bare.RootPlane == plane);

        var tf = RoundTrip(new Torque_Force_GroupType(new Torque_Force_Group(new List<double> { 1.5, -2 }, new List<double> { 30 })), new Torque_Force_GroupType()).Value;
        Assert.Equal("1.5 -2 | 30", string.Join(" ", tf.Torques_N_m) + " | " + string.Join(" ", tf.Forces_N));

        // Joint group ID 3 and two joint values, whose third argument, 170, reads back as
        // JointMaxAngle.
        var pose = new JointPose(new JointValueGroup(3, new JointValue(10, 0, 170, -170), new JointValue(-5, 0, 90, -90)));
        var arm = new Arm6D("KR6", new List<RobotJoint>(), new List<LinkGroup> { group });
        var robots = RoundTrip(new RobotParallelType(new ArmWrapper(arm, pose, null)), new RobotParallelType()).Value;
        var head = robots.HeadRobot;
        Assert.True(robots.List.Count == 1 && head is Arm6D && robots[0].TCPOffset == null);
        Assert.Equal(("KR6", "Base", 12), (head.Name, head.Links[0].Name, head.Links[0].FaceCount));
        var jv = robots[0].RootOffset.Joints;
        Assert.Equal((3, 10.0, -5.0, 170.0), (jv.ID, jv[0].Jvalue, jv[1].Jvalue, jv[0].JointMaxAngle));
    }

    [Fact]
    public void RobotParallel_round_trip_keeps_the_home_pose_and_the_moved_links()
    {
        var kuka = Tests.J6_KukaRobot.TestArm(new List<Link> { BoxLink("Flange") });
        var arm = Common.ConvertPureSerialRobot6DToArmXD(kuka);
        var jvg = new JointValueGroup(0, new[] { 10, -60, 80, 20, 30, 40 }.Select(a => new JointValue(a, 1, 180, -180)).ToArray());
        // Posing the arm before writing means the written links are already moved.
        arm.UpdateRobot(jvg);
        var back = RoundTrip(new RobotParallelType(new ArmWrapper(arm, null, null)), new RobotParallelType()).Value.HeadRobot;
        // For the same joint values, the flange origin must agree within 1e-6 and link 6's mesh
        // centre within 1e-3, so the posed geometry is kept.
        Assert.True(back.GetFlangeTransform(jvg).ToPlane().Origin.DistanceTo(arm.GetFlangeTransform(jvg).ToPlane().Origin) < 1e-6);
        var centre = back.Links[6].Links[0].GeoMesh_mm.GetBoundingBox(true).Center;
        Assert.True(centre.DistanceTo(arm.Links[6].Links[0].GeoMesh_mm.GetBoundingBox(true).Center) < 1e-3);
    }

    [Fact]
    public void CastFrom_TakesItsOwnSourcesOnly()
    {
        var link = new LinkType();
        Assert.True(link.CastFrom(Box()) && link.Value.GeoMesh_mm.Vertices.Count == 8);
        var lg = new LinkGroup(new List<Link> { BoxLink("A") }, "G");
        var group = new LinkGroupType();
        // The group wrapper holds the very LinkGroup passed in, not a copy.
        Assert.True(group.CastFrom(lg) && group.Value == lg);
        var wrapper = new ArmWrapper(new ArmXD("Arm", new List<RobotJoint>(), new List<LinkGroup>()), null, null);
        var robots = new RobotParallelType();
        // A single ArmWrapper becomes a list whose first entry is that wrapper.
        Assert.True(robots.CastFrom(wrapper) && robots.Value[0] == wrapper);

        var wrapped = new ArmWrapper_Type();
        ArmWrapper back = null;
        string text = null;
        // Casting back to ArmWrapper succeeds; casting to string fails.
        Assert.True(wrapped.CastFrom(wrapper) && wrapped.CastTo(ref back) && back.ArmRobot.Name == "Arm" && !wrapped.CastTo(ref text));
        var joint = new RobotJointType();
        Assert.Equal("null", joint.ToString());
        Assert.True(joint.CastFrom(RotationJoint.Create(new MyMath.Vec3f(0, 0, 1), MyMath.Vec3f.Zero)) && joint.Value is RotationJoint);

        // Each of the ten goo types refuses a plain string.
        IGH_Goo[] goos = { new LinkType(), new LinkGroupType(), new RobotParallelType(), new RobotRootType(), new Robot6DType(), new RobotCmdType(), new Torque_Force_GroupType(),
            new ArmWrapper_Type(), new RobotJointType(), new RobotStartPoseType() };
        Assert.All(goos, g => Assert.False(g.CastFrom("text")));
    }

    [Fact]
    public void RobotCmdType_ShowsTheCommand_AndDuplicatesIt()
    {
        var lin = new LineCommandKUKA { FromRobot = new RobotKUKA(), RawTCP = new Plane(new Point3d(100, 200, 300), Vector3d.XAxis, Vector3d.YAxis) };
        var goo = new RobotCmdType(lin);
        Assert.StartsWith("LIN {POS: X 100,Y 200,Z 300,", goo.ToString());
        // ScriptVariable hands out the command object itself.
        Assert.Same(lin, goo.ScriptVariable());

        // Duplicate makes a new wrapper around a new command with the same text.
        var dup = (RobotCmdType)goo.Duplicate();
        Assert.True(dup != goo && dup.Value != lin);
        Assert.Equal(goo.ToString(), dup.ToString());

        var cmds = new GH_Structure<RobotCmdType>();
        cmds.Append(dup, new GH_Path(1));
        cmds.Append(goo, new GH_Path(0));
        // dup is appended at {1} before goo at {0}, yet the result lists lin, from path {0}, ahead
        // of dup's command.
        Assert.Equal(new[] { lin, dup.Value }, Common.GetValueFromTypeListForRobotCmdDT(cmds));
    }

    [Fact]
    public void DeepClone_CopiesAll_KeepsSharing()
    {
        var g = new LinkGroup(new List<Link> { BoxLink("A") }, "G");
        var goo = new ArmWrapper_Type(new ArmWrapper(new ArmXD("Arm", new List<RobotJoint>(), new List<LinkGroup> { g, g }), null, null));
        // Two reads of goo.Value.ArmRobot.Links give different lists.
        var a = goo.Value.ArmRobot.Links;
        var b = goo.Value.ArmRobot.Links;
        // Within one copy, the group listed twice stays one object, and it is not the original g.
        Assert.True(a != b && a[0] != g && a[0] == a[1]);
        Mesh M(LinkGroup lg) => lg.Links[0].GeoMesh_mm;
        // Moving a[0]'s mesh by 10 in x also moves a[1]'s, taking its min x from −50 to −40, while
        // b keeps −50.
        M(a[0]).Transform(Transform.Translation(10, 0, 0));
        Assert.Equal((-50.0, -40.0), (M(b[0]).GetBoundingBox(true).Min.X, M(a[1]).GetBoundingBox(true).Min.X));
        var arm = new ArmXDType(goo.Value.ArmRobot);
        Assert.NotSame(arm.Value, arm.Duplicate().ScriptVariable());
    }

    [Fact]
    public void RobotRoot_PreviewIsTheBoxMovedToRootOrigin()
    {
        // The plane sits at (500, 0, 0) with x axis (√3, 1, 0), a 30 degree turn about z.
        var plane = new Plane(new Point3d(500, 0, 0), new Vector3d(Math.Sqrt(3), 1, 0), new Vector3d(-1, Math.Sqrt(3), 0));
        var root = new RobotRoot(BoxLink("Root"), plane);
        var preview = root.GeoListForPreview.Single();
        var box = preview.GeoMesh_mm.GetBoundingBox(true);
        // The preview link has no name and density 1000, not the 2700 given.
        Assert.Equal((null, 1000.0, 8, 6), Info(preview));
        // The expected box is the 100 mm cube shifted by (500, 0, 0), spanning 450 to 550 and −50
        // to 50, so the plane's 30 degree turn does not appear in it.
        Assert.True(box.Min.DistanceTo(new Point3d(450, -50, -50)) < 1e-9 && box.Max.DistanceTo(new Point3d(550, 50, 50)) < 1e-9);

        var args = new Host();
        root.PreviewRobotRoot(args);
        var drawn = args.Pipeline.Drawn.Single().Value;
        // Argument 1 of the single draw call is a white material, not the link's red.
        Assert.Equal(Color.White.ToArgb(), ((DisplayMaterial)drawn[1]).Diffuse.ToArgb());
    }

    [Fact]
    public void Fetch_ReadsThroughHostDataAccess()
    {
        var da = new Host();
        // Key "5" is absent, so Host.GetData returns false and 0 is expected.
        Assert.Equal((7, "seven", 0), (da.Fetch<int>(0), da.Fetch<string>("name"), da.Fetch<int>(5)));
        Assert.Equal(new[] { 1.0, 2.0 }, da.FetchList<double>(1));
        var tree = da.FetchTree<GH_Curve>("tree");
        var c = new PolylineCurve(new[] { Point3d.Origin, new Point3d(1, 0, 0) });
        tree.Append(new GH_Curve(c), new GH_Path(1));
        tree.Append(new GH_Curve(), new GH_Path(0, 2));
        var dt = tree.CopyToDataTree();
        Assert.Equal(tree.Paths, dt.Paths);
        // The empty GH_Curve at path {0;2} gives null and comes ahead of c at path {1}.
        Assert.Equal(new Curve[] { null, c }, dt.GetListFromDataTree());
    }

    // The host's side.
    class Host : IGH_DataAccess, IGH_PreviewArgs
    {
        public DisplayPipeline Pipeline { get; } = new DisplayPipeline();
        /// <summary>
        /// Values are keyed by string; integer indices are looked up as their decimal text, so
        /// index 0 finds "0".
        /// </summary>
        readonly Dictionary<string, object> items = new Dictionary<string, object> { ["0"] = 7, ["name"] = "seven", ["1"] = new List<double> { 1, 2 },
            ["tree"] = new GH_Structure<GH_Curve>() };

        public bool GetData<T>(int index, ref T destination) => GetData(index.ToString(), ref destination);
        public bool GetData<T>(string name, ref T destination)
        {
            // A missing key returns false and leaves destination as it was; a value of another
            // type throws InvalidCastException at the cast.
            if (!items.TryGetValue(name, out var v)) return false;
            destination = (T)v;
            return true;
        }
        public bool GetDataList<T>(int index, List<T> list) => GetDataList(index.ToString(), list);
        public bool GetDataList<T>(string name, List<T> list)
        {
            // A missing key throws KeyNotFoundException from the indexer; otherwise the stored
            // items are appended to the caller's list.
            list.AddRange((List<T>)items[name]);
            return true;
        }
        public bool GetDataTree<T>(int index, out GH_Structure<T> t) where T : IGH_Goo => GetDataTree(index.ToString(), out t);
        /// <summary>
        /// Hands out the stored structure itself and reports true when it is non-null.
        /// </summary>
        public bool GetDataTree<T>(string name, out GH_Structure<T> t) where T : IGH_Goo => (t = (GH_Structure<T>)items[name]) != null;
    }
}
