/*
 * Checks the UR arm's forward and inverse kinematics over all eight states, its NaN reporting for
 * unreachable targets, its singularity test and the URScript file it writes. The arm comes from a
 * fixed parameter table in UR5, and Deg is borrowed from the KUKA tests. The file test builds its
 * targets from forward kinematics with a tool, writes the script to a temp directory and compares
 * its lines in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J7_URRobot
    {
        static RobotUR UR5()
        {
            var dh = new Dictionary<string, double>
            {
                ["a0"] = 0, ["alpha0"] = 0, ["d1"] = 89.159, ["a1"] = 0, ["alpha1"] = 90, ["d2"] = 0,
                ["a2"] = -425, ["alpha2"] = 0, ["d3"] = 0, ["a3"] = -392.25, ["alpha3"] = 0, ["d4"] = 109.15,
                ["a4"] = 0, ["alpha4"] = 90, ["d5"] = 94.65, ["a5"] = 0, ["alpha5"] = -90, ["d6"] = 82.3, ["flange"] = 0
            };
            // Every axis gets the range -360 to 360.
            var limits = Enumerable.Range(1, 6).ToDictionary(i => "A" + i, i => new Interval(-360, 360));
            var empty = new List<Link>();
            return new RobotUR(empty, empty, empty, empty, empty, empty, empty, dh, limits);
        }

        static Angleof6Axis Deg(params double[] d) => J6_KukaRobot.Deg(d);

        static void Near(double e, double a, double tol = 1e-2) => Assert.InRange(a, e - tol, e + tol);

        /// <summary>
        /// Same pose within 1e-2 mm in position and 1e-4 on the X and Z axes.
        /// </summary>
        static bool SamePose(Plane a, Plane b) => a.Origin.DistanceTo(b.Origin) < 1e-2 && (a.XAxis - b.XAxis).Length < 1e-4 && (a.ZAxis - b.ZAxis).Length < 1e-4;

        [Fact]
        public void Flange_pose_from_angles_and_back_in_every_state()
        {
            var robot = UR5();
            var zero = robot.GetTCPFromAngle(Angleof6Axis.Zero, Plane.WorldXY, Transform.Identity).Origin;
            Near(-817.25, zero.X); Near(-191.45, zero.Y); Near(-5.491, zero.Z);
            var q = Deg(10, -80, 100, 20, 30, 40);
            var p = robot.GetTCPFromAngle(q, Plane.WorldXY, Transform.Identity);
            Near(-375.472, p.Origin.X); Near(-249.413, p.Origin.Y); Near(274.588, p.Origin.Z);
            var own = robot.GetRobotStateFromAngle(new JointCommand(q, null));
            // The state found from q picks the matching inverse branch, so the round trip returns
            // q within 1e-3 degrees.
            var back = robot.IKFromTramsform(p.ToMtx(), own);
            for (int i = 0; i < 6; i++) Near(q[i] * 180 / Math.PI, back[i] * 180 / Math.PI, 1e-3);
            // Unlike the KUKA test, every one of the eight states must solve this pose, map back
            // to its own state and reach the same pose.
            for (int s = 0; s < 8; s++)
            {
                var a = robot.IKFromTramsform(p.ToMtx(), s);
                Assert.Equal(s, robot.GetRobotStateFromAngle(new JointCommand(a, null)));
                Assert.True(SamePose(p, robot.GetTCPFromAngle(a, Plane.WorldXY, Transform.Identity)), "state " + s);
            }
        }

        [Fact]
        public void Unreachable_targets_give_NaN_angles_and_are_reported()
        {
            var robot = UR5();
            var far = Transform.Translation(5000, 0, 400);
            // A pose near the base axis with Y -82.3, which the test expects to have no solution.
            var insideShoulder = new Plane(new Point3d(0, -82.3, 300), Vector3d.XAxis, Vector3d.ZAxis).ToMtx();
            foreach (var t in new[] { far, insideShoulder })
            {
                Assert.All(robot.IKFromTramsform(t, 0).Values, v => Assert.True(double.IsNaN(v)));
            }
            robot.RobotCommands = new List<RobotCmd> { new PTPCommand(far.ToPlane(), null, new MovementVel(100, 30, 0, 0), 0, 0, null) };
            // SetCommandsForFile builds the file command list, and the PTP with NaN angles is
            // reported at index 2 of it.
            robot.SetCommandsForFile();
            Assert.Equal(new[] { 2 }, robot.GetIndexOfNanAngle());
        }

        /// <summary>
        /// A5 0 and A3 0 are the wrist and elbow cases, the last row the shoulder case; the first
        /// row is not singular.
        /// </summary>
        [Theory]
        [InlineData(10, -80, 100, 20, 30, 40, false)]
        [InlineData(10, -80, 100, 20, 0, 40, true)]
        [InlineData(10, -80, 0, 20, 30, 40, true)]
        [InlineData(0, -62.517957, -57.482043, 120, 30, 0, true)]
        public void Singular_at_wrist_elbow_and_shoulder(double a1, double a2, double a3, double a4, double a5, double a6, bool singular)
        {
            Assert.Equal(singular, UR5().IsSingular(Deg(a1, a2, a3, a4, a5, a6)));
        }

        [Fact]
        public void The_program_file_is_a_URScript_with_the_commands_in_order()
        {
            var robot = UR5();
            robot.Tool = new RobotTool("pen", 0, 0, 100, 0, 0, 0);
            var end = new[] { 10, -80, 100, -110, -80, 40 };
            // The target is the tool point for the end angles, so the last LIN must solve back to
            // them.
            var q = robot.GetTCPFromAngle(Deg(end.Select(x => (double)x).ToArray()), Plane.WorldXY, robot.Tool.ToolTransform);
            var a = new Plane(q.Origin + new Vector3d(0, 0, 100), q.XAxis, q.YAxis);
            var b = new Plane(q.Origin + new Vector3d(50, 0, 100), q.XAxis, q.YAxis);
            var vel = new MovementVel(100, 30, 0, 0);
            robot.RobotCommands = new List<RobotCmd> { new PTPCommand(a, null, vel, 0, 0, null), new LineCommand(b, null, vel, 5, 0, null),
                new SetDigOutCommand("DO1", true), new StopCommand(), new LineCommand(q, null, vel, 0, 0, null) };
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "j7_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            // With false nothing is written; with true WriteFile writes prog1.script.
            robot.WriteFile(System.IO.Path.Combine(dir, "prog1"), false);
            Assert.Empty(System.IO.Directory.GetFiles(dir));
            robot.WriteFile(System.IO.Path.Combine(dir, "prog1"), true);
            var lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(dir, "prog1.script"));
            // Move lines holding a pose are cut to their first 10 characters; the rest are
            // compared whole: a joint move to the start angles in radians (-1.570796 is -90
            // degrees), the tool as 0.1 m, a root-frame comment, then the commands in order.
            Assert.Equal(new[] { "def prog1():", "  movej([0,-1.570796,1.570796,-1.570796,-1.570796,0])", "  set_tcp(p[0,0,0.1,0,0,0])", "  # SetRootFrameCommandUR",
                "  movej(p[", "  movel(p[", "  while (not(socket_get_var(\"DO1\") == 1)):", "    sync()", "  end", "  halt", "  movel(p[", "end" },
                lines.Select(l => l.StartsWith("  move") && l.Contains("p[") ? l.Substring(0, 10) : l));
            // Speed 100 mm/s prints as v=0.1 and zone 5 mm as r=0.005.
            Assert.EndsWith(", v=0.1, r=0.005)", lines[5]);
            // The last move has zone 0, so no r follows, and its pose prints as URPose of the
            // target.
            Assert.Equal("  movel(" + new MyMath.URPose(q.ToMtx()) + ", v=0.1)", lines[10]);
            Assert.Empty(robot.GetIndexOfNanAngle());
            // The last solved command lands on the end angles.
            var last = robot.GetRobotCommandsForFileOutput().Last().Value.Angle1To6_rad;
            for (int i = 0; i < 6; i++) Near(end[i], last[i] * 180 / Math.PI);
        }
    }
}
