/*
 * Tests the ABB six-axis arm model built from the fixed table Dh: forward and inverse kinematics
 * across its configuration states, singularity detection, RAPID module output and the balancer
 * variant's preview geometry. Each test builds its own arm through TestArm, so only the static
 * table is shared. Angles go in through Deg, imported from J6_KukaRobot, and joint values come
 * back in radians, hence the 180/π scaling in comparisons. Module-writing tests each create a
 * fresh temporary folder, so runs never read each other's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EltaFen;
using Rhino.Geometry;
using Xunit;
using static Tests.J6_KukaRobot;

namespace Tests
{
    public class J8_ABBRobot
    {
        /// <summary>
        /// Keys double as property names: the balancer test copies them by reflection onto Robot6D,
        /// so each must match a property exactly. At zero angles the flange lies at X = a2 + a3 =
        /// 270 + 70 = 340 and Z = d1 − d4 − flange = 290 − 302 − 72 = −84, the values asserted
        /// below.
        /// </summary>
        static readonly Dictionary<string, double> Dh = new Dictionary<string, double>
        {
            ["a0"] = 0, ["alpha0"] = 0, ["d1"] = 290, ["a1"] = 0, ["alpha1"] = -90, ["d2"] = 0,
            ["a2"] = 270, ["alpha2"] = 0, ["d3"] = 0, ["a3"] = 70, ["alpha3"] = -90, ["d4"] = 302,
            ["a4"] = 0, ["alpha4"] = 90, ["d5"] = 0, ["a5"] = 0, ["alpha5"] = -90, ["d6"] = 0, ["flange"] = 72
        };

        /// <summary>
        /// The same link list fills all seven geometry slots, and every axis A1 to A6 gets the
        /// range −350 to 350.
        /// </summary>
        static RobotABB TestArm(List<Link> g = null) => new RobotABB(g, g, g, g, g, g, g, Dh, Enumerable.Range(1, 6).ToDictionary(i => "A" + i, i => new Interval(-350, 350)));

        /// <summary>
        /// Inclusive check that a lies within tol of e, 0.01 by default.
        /// </summary>
        static void Near(double e, double a, double tol = 1e-2) => Assert.InRange(a, e - tol, e + tol);

        [Fact]
        public void Flange_pose_from_angles_and_back_by_every_state()
        {
            var robot = TestArm();
            var zero = robot.GetTCPFromAngle(Angleof6Axis.Zero, Plane.WorldXY, Transform.Identity).Origin;
            Near(340, zero.X); Near(0, zero.Y); Near(-84, zero.Z);
            var q = Deg(10, -80, 100, 20, 30, 40);
            var p = robot.GetTCPFromAngle(q, Plane.WorldXY, Transform.Identity);
            Near(-45.215, p.Origin.X); Near(4.53, p.Origin.Y); Near(201.146, p.Origin.Z);
            // IK asked for q's own configuration state must return q itself, within a thousandth
            // of a degree.
            var own = robot.GetRobotStateFromAngle(new JointCommand(q, null));
            var back = robot.IKFromTramsform(p.ToMtx(), own);
            for (int i = 0; i < 6; i++) Near(q[i] * 180 / Math.PI, back[i] * 180 / Math.PI, 1e-3);
            int solved = 0;
            // A state with no solution for the pose shows up as NaN joint values and is skipped;
            // every solved state must report its own state back and reproduce the position within
            // 0.01 and the X and Z axes within 1e-4.
            for (int s = 0; s < 8; s++)
            {
                var a = robot.IKFromTramsform(p.ToMtx(), s);
                if (a.Values.Any(double.IsNaN)) continue;
                solved++;
                Assert.Equal(s, robot.GetRobotStateFromAngle(new JointCommand(a, null)));
                var f = robot.GetTCPFromAngle(a, Plane.WorldXY, Transform.Identity);
                Assert.True(f.Origin.DistanceTo(p.Origin) < 1e-2 && (f.XAxis - p.XAxis).Length < 1e-4 && (f.ZAxis - p.ZAxis).Length < 1e-4, "state " + s);
            }
            // At least half of the eight states must reach this pose.
            Assert.True(solved >= 4);
            // A target 2000 along X is far beyond the reach these link lengths allow, so every
            // joint value must be NaN.
            Assert.All(robot.IKFromTramsform(Transform.Translation(2000, 0, 300), 0).Values, v => Assert.True(double.IsNaN(v)));
        }

        /// <summary>
        /// Each row gives six angles in degrees and the expected flag; singular rows are rounded to
        /// five decimals, so passing requires IsSingular to accept poses near, not exactly on, the
        /// singular set.
        /// </summary>
        [Theory]
        [InlineData(10, -80, 100, 20, 30, 40, false)]
        [InlineData(10, -80, 100, 20, 0, 40, true)] // axis 5 at zero
        [InlineData(10, -80, -76.94997, 20, 30, 40, true)] // arm stretched: a3 = -atan(302/70)
        [InlineData(10, -60, 98.86554, 20, 30, 40, true)] // wrist centre on axis 1
        public void Singular_poses(double a1, double a2, double a3, double a4, double a5, double a6, bool singular)
        {
            Assert.Equal(singular, TestArm().IsSingular(Deg(a1, a2, a3, a4, a5, a6)));
        }

        [Fact]
        public void Rapid_module_lists_the_moves_with_quaternion_and_confdata()
        {
            var robot = TestArm();
            // The 100 offset along Z reappears as [0,0,100] in tooldata, with the identity
            // quaternion [1,0,0,0].
            robot.Tool = new RobotTool("t", 0, 0, 100, 0, 0, 0);
            var end = Deg(-10, -60, 80, -20, -30, 100);
            // Taken with the tool transform, q is the TCP pose, and every Cartesian target below
            // is an offset copy of it.
            var q = robot.GetTCPFromAngle(end, Plane.WorldXY, robot.Tool.ToolTransform);
            // Printed as speeddata [100,30,5000,1000]: the two zero fields come out as 5000 and
            // 1000.
            var vel = new MovementVel(100, 30, 0, 0);
            // Zone 0 prints as fine, while zone 5 expands to [FALSE,5,7.5,7.5,0.75,7.5,0.75], that
            // is 5, 1.5 × 5 and 0.15 × 5. The joint move is written as MoveAbsJ with tool0;
            // Cartesian moves use tool1.
            robot.RobotCommands = new List<RobotCmd> { new JointCommand(end, null), new PTPCommand(new Plane(q.Origin + new Vector3d(0, 0, 20), q.XAxis, q.YAxis), null, vel, 0, 0, null),
                new LineCommand(new Plane(q.Origin + new Vector3d(10, 0, 20), q.XAxis, q.YAxis), null, vel, 5, 0, null),
                // the target q given in a work base at x = 100 is printed in the robot base
                new LineCommand(new Plane(q.Origin - new Vector3d(100, 0, 0), q.XAxis, q.YAxis), null, vel, 0, 0, null) { wbase = new WorkBase(new Plane(new Point3d(100, 0, 0), Vector3d.XAxis, Vector3d.YAxis)) },
                new SetDigOutCommand("do1", true), new StopCommand() };
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "j8_" + Guid.NewGuid())).FullName;
            // With the flag false nothing may be written, which the empty folder check confirms.
            robot.WriteFile(Path.Combine(dir, "prog1"), false);
            Assert.Empty(Directory.GetFiles(dir));
            robot.WriteFile(Path.Combine(dir, "prog1"), true);
            // Lines are trimmed so that indentation in the module does not affect the comparisons.
            var lines = File.ReadAllLines(Path.Combine(dir, "prog1.mod")).Select(l => l.Trim()).ToList();
            Assert.Equal("MODULE prog1", lines[0]);
            Assert.Contains("PERS tooldata tool1 := [TRUE,[[0,0,100],[1,0,0,0]],[1,[0,0,1],[1,0,0,0],0,0,0]];", lines);
            // Comparing the whole tail pins the order of the instructions and that nothing follows
            // ENDMODULE.
            var main = lines.SkipWhile(l => l != "PROC main()").ToList();
            Assert.Equal(new[] { "PROC main()", "MoveAbsJ [[-10,-60,80,-20,-30,100],[9E9,9E9,9E9,9E9,9E9,9E9]], v100, fine, tool0;", "MoveJ p1, [100,30,5000,1000], fine, tool1;",
                "MoveL p2, [100,30,5000,1000], [FALSE,5,7.5,7.5,0.75,7.5,0.75], tool1;", "MoveL p3, [100,30,5000,1000], fine, tool1;", "SetDO do1, 1;", "Stop;", "ENDPROC", "ENDMODULE" }, main);
            var p3 = lines.Single(l => l.StartsWith("CONST robtarget p3 := "));
            Assert.EndsWith("],[-1,-1,1,1],[9E9,9E9,9E9,9E9,9E9,9E9]];", p3);
            // Substring(21) skips the declaration prefix, and the regex then yields x, y, z
            // followed by the quaternion w, x, y, z.
            var n = Regex.Matches(p3.Substring(21), @"-?[0-9.]+(E-?[0-9]+)?").Cast<Match>().Select(m => double.Parse(m.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            // The target was shifted back by the work base origin of 100, so matching q here shows
            // the base offset is added back.
            Near(q.Origin.X, n[0]); Near(q.Origin.Y, n[1]); Near(q.Origin.Z, n[2]);
            double w = n[3], x = n[4], y = n[5], z = n[6];
            // The first and third columns of the rotation matrix of unit quaternion (w, x, y, z)
            // must equal the tool's X and Z axes.
            Assert.True((new Vector3d(1 - 2 * (y * y + z * z), 2 * (x * y + w * z), 2 * (x * z - w * y)) - q.XAxis).Length < 1e-4);
            Assert.True((new Vector3d(2 * (x * z + w * y), 2 * (y * z - w * x), 1 - 2 * (x * x + y * y)) - q.ZAxis).Length < 1e-4);
        }

        [Fact]
        public void Rapid_module_declares_each_tool_once_and_never_tool0()
        {
            var robot = TestArm();
            // Frame at height z with identity axes, used as the tool centre point.
            MyMath.Frame Tcp(float z) => new MyMath.Frame(new MyMath.Vec3f(0, 0, z), new MyMath.Vec3f(1, 0, 0), new MyMath.Vec3f(0, 1, 0));
            // Tool 0 is set twice and tool 2 twice with different offsets; the module must declare
            // exactly two distinct tools, none named tool0, and tool2 must carry its last offset,
            // 50.
            robot.RobotCommands = new List<RobotCmd> { new SetToolCommand(0, Tcp(100)), new JointCommand(Deg(10, -60, 80, 20, 30, 40), null),
                new SetToolCommand(0, Tcp(100)), new SetToolCommand(2, Tcp(100)), new SetToolCommand(2, Tcp(50)) };
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "j8_" + Guid.NewGuid())).FullName;
            robot.WriteFile(Path.Combine(dir, "prog2"), true);
            var lines = File.ReadAllLines(Path.Combine(dir, "prog2.mod")).Select(l => l.Trim()).ToList();
            var declared = lines.Where(l => l.StartsWith("PERS tooldata ")).Select(l => l.Split(' ')[2]).ToList();
            Assert.True(declared.Count == 2 && declared.Distinct().Count() == 2 && !declared.Contains("tool0"), string.Join(" ", declared));
            Assert.Contains("tool2 := [TRUE,[[0,0,50],[1,0,0,0]],[1,[0,0,1],[1,0,0,0],0,0,0]];", lines);
        }

        [Fact]
        public void Balancer_links_move_with_their_axes_and_the_copy_keeps_them()
        {
            var box = new Mesh();
            // Bits 0, 1 and 2 of v pick each corner, giving a 20-wide box spanning −10..10 in X
            // and Y and 280..300 in Z, centred at (0, 0, 290).
            foreach (var v in Enumerable.Range(0, 8)) box.Vertices.Add(-10 + 20 * (v & 1), -10 + 20 * ((v >> 1) & 1), 280 + 20 * ((v >> 2) & 1));
            var e = new List<Link>();
            // Only the second balancer slot holds geometry; the shared empty list keeps every
            // other slot from adding meshes.
            var bal = new RobotABB_Balence { geo0 = e, geo1 = e, geo2 = e, geo3 = e, geo4 = e, geo5 = e, geo6 = e, geoBalence1 = e,
                geoBalence2 = new List<Link> { new Link(box, new Rhino.Display.DisplayMaterial(), "bal") }, Bal2DeltaX_mm = 100, Bal2DeltaZHeight_mm = 30 };
            // GetProperty returns null for a key with no matching property, and SetValue would
            // then throw.
            foreach (var kv in Dh) typeof(Robot6D).GetProperty(kv.Key).SetValue(bal, kv.Value);
            var q = Deg(10, -80, 100, 20, 30, 40);
            var root = new Plane(new Point3d(1000, 0, 0), Vector3d.YAxis, -Vector3d.XAxis);
            // Preview is taken from the duplicate, so DuplicatePureRobot must carry the balancer
            // fields and offsets along.
            var geo = bal.DuplicatePureRobot().GetCurrentRobotGeoForPreview(null, root, q);
            // The balancer adds exactly two entries to the plain arm's preview.
            Assert.Equal(TestArm(e).GetCurrentRobotGeoForPreview(null, root, q).Count + 2, geo.Count);
            // Maps the frame at index 1 from its zero-angle pose to its pose at q.
            var axis2 = Transform.PlaneToPlane(bal.GetTCPFromAngles(Angleof6Axis.Zero, root)[1], bal.GetTCPFromAngles(q, root)[1]);
            // Box centre (0, 0, 290) shifted by Bal2DeltaX_mm 100 and Bal2DeltaZHeight_mm 30 gives
            // (100, 0, 320) in the root plane.
            var expected = root.PointAt(100, 0, 320);
            expected = axis2 * expected;
            Assert.True(geo["GeoBalence2"][0].GeoMesh_mm.GetBoundingBox(true).Center.DistanceTo(expected) < 1e-2);
        }
    }
}
