/*
 * Checks forward and inverse kinematics of a six-axis arm built from a fixed parameter table, then
 * how a command list is solved and written as a program file. Program builds three moves around a
 * pose reached by forward kinematics, so every target is reachable, and Deg is reused by the UR
 * tests. The file tests write into the temp directory and read the file back: one compares the
 * motion lines, the other re-applies each $BASE frame to the printed poses and checks them against
 * forward kinematics of the solved angles. A last test places mesh geometry by the same kinematics
 * and checks robot duplication.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EltaFen;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J6_KukaRobot
    {
        /// <summary>
        /// The seventh geometry list, the optional g6, is the only one that can hold meshes; every
        /// axis gets the same range of -350 to 350.
        /// </summary>
        internal static RobotKUKA TestArm(List<Link> g6 = null)
        {
            var dh = new Dictionary<string, double>
            {
                ["a0"] = 0, ["alpha0"] = 0, ["d1"] = 400, ["a1"] = 25, ["alpha1"] = -90, ["d2"] = 0,
                ["a2"] = 455, ["alpha2"] = 0, ["d3"] = 0, ["a3"] = 35, ["alpha3"] = -90, ["d4"] = 420,
                ["a4"] = 0, ["alpha4"] = 90, ["d5"] = 0, ["a5"] = 0, ["alpha5"] = -90, ["d6"] = 0, ["flange"] = 80
            };
            var limits = Enumerable.Range(1, 6).ToDictionary(i => "A" + i, i => new Interval(-350, 350));
            var empty = new List<Link>();
            return new RobotKUKA(empty, empty, empty, empty, empty, empty, g6 ?? empty, dh, limits, new RobotKUKAIniSet());
        }

        /// <summary>
        /// Degrees to radians, in order A1 to A6.
        /// </summary>
        internal static Angleof6Axis Deg(params double[] d) => new Angleof6Axis(d.Select(x => x * Math.PI / 180).ToList());

        /// <summary>
        /// The default tolerance of 1e-2 suits positions in mm; callers pass tighter ones for unit
        /// axes and angles.
        /// </summary>
        static void Near(double e, double a, double tol = 1e-2) => Assert.InRange(a, e - tol, e + tol);

        [Fact]
        public void Flange_pose_from_angles_and_back()
        {
            var robot = TestArm();
            // At zero angles the flange sits at X 515 = a1 25 + a2 455 + a3 35 and Z -100 = d1 400
            // - d4 420 - flange 80, facing down with its X axis along world X.
            var zero = robot.GetTCPFromAngle(Angleof6Axis.Zero, Plane.WorldXY, Transform.Identity);
            Near(515, zero.Origin.X); Near(0, zero.Origin.Y); Near(-100, zero.Origin.Z);
            Near(1, zero.XAxis.X, 1e-6); Near(-1, zero.ZAxis.Z, 1e-6);
            var q = Deg(10, -80, 100, 20, 30, 40);
            var p = robot.GetTCPFromAngle(q, Plane.WorldXY, Transform.Identity);
            Near(-67.143, p.Origin.X); Near(2.053, p.Origin.Y); Near(389.198, p.Origin.Z);
            // The state found from the angles selects which inverse solution IKFromTramsform
            // returns, so the round trip must give the original angles within 1e-3 degrees.
            var state = robot.GetRobotStateFromAngle(new JointCommand(q, null));
            var back = robot.IKFromTramsform(p.ToMtx(), state);
            for (int i = 0; i < 6; i++) Near(q[i] * 180 / Math.PI, back[i] * 180 / Math.PI, 1e-3);
        }

        [Fact]
        public void Every_robot_state_reaches_the_same_pose_or_none()
        {
            var robot = TestArm();
            var p = robot.GetTCPFromAngle(Deg(10, -80, 100, 20, 30, 40), Plane.WorldXY, Transform.Identity);
            int solved = 0;
            // Each of the eight states asks for a different branch of the inverse solution;
            // branches that cannot reach the pose come back as NaN and are skipped.
            for (int s = 0; s < 8; s++)
            {
                var a = robot.IKFromTramsform(p.ToMtx(), s);
                if (a.Values.Any(double.IsNaN)) continue;
                solved++;
                // A solved branch must report its own state back and reach the same pose within
                // the position and axis tolerances.
                Assert.Equal(s, robot.GetRobotStateFromAngle(new JointCommand(a, null)));
                var f = robot.GetTCPFromAngle(a, Plane.WorldXY, Transform.Identity);
                Assert.True(f.Origin.DistanceTo(p.Origin) < 1e-2 && (f.XAxis - p.XAxis).Length < 1e-4 && (f.ZAxis - p.ZAxis).Length < 1e-4, "state " + s);
            }
            // At least four of the eight branches must reach this pose.
            Assert.True(solved >= 4);
            // A target 5000 mm away is out of reach, so every angle is NaN.
            var far = robot.IKFromTramsform(Transform.Translation(5000, 0, 400), 0);
            Assert.All(far.Values, v => Assert.True(double.IsNaN(v)));
        }
    
        static List<RobotCmd> Program(RobotKUKA robot)
        {
            // a is 100 mm above the flange pose of known angles, b a further 50 mm along X, and
            // the last LIN returns to the pose itself, all with the same orientation.
            var q = robot.GetTCPFromAngle(Deg(10, -60, 80, 20, 30, 40), Plane.WorldXY, Transform.Identity);
            var a = new Plane(q.Origin + new Vector3d(0, 0, 100), q.XAxis, q.YAxis);
            var b = new Plane(q.Origin + new Vector3d(50, 0, 100), q.XAxis, q.YAxis);
            var vel = new MovementVel(100, 30, 0, 0);
            return new List<RobotCmd> { new PTPCommand(a, null, vel, 0, 0, null), new LineCommand(b, null, vel, 5, 0, null), new LineCommand(q, null, vel, 0, 0, null) };
        }

        [Fact]
        public void Final_TCP_solves_each_command_and_the_program_file_lists_them_in_order()
        {
            var robot = TestArm();
            // ConvertToCmdList maps the generic commands to KUKA types, as the next asserts check.
            var cmds = robot.ConvertToCmdList(Program(robot));
            Assert.IsType<PTPCommandKUKA>(cmds[0]);
            Assert.IsType<LineCommandKUKA>(cmds[1]);
            // GetFinalTCP solves angles on the list with a start pose added at its head; the
            // checks below read the solved values from cmds itself.
            robot.GetFinalTCP(robot.AddStartPoseToHead(cmds, null), false);
            foreach (MoveCommand c in cmds)
            {
                var target = c.TargetPlaneMatrix.ToPlane();
                Assert.True(c.RealTCP.Origin.DistanceTo(target.Origin) < 1e-2);
                Assert.True(robot.GetTCPFromAngle(c.Angle1To6_rad, Plane.WorldXY, Transform.Identity).Origin.DistanceTo(target.Origin) < 1e-2);
            }
            // Both LIN moves must come out in the same robot state, and the last one on the angles
            // its pose was built from.
            Assert.Equal(cmds[1].RobotState, cmds[2].RobotState);
            var end = new[] { 10, -60, 80, 20, 30, 40 };
            for (int i = 0; i < 6; i++) Near(end[i], cmds[2].Angle1To6_rad[i] * 180 / Math.PI);

            // A unique temp directory keeps runs apart and lets the first write be checked as
            // producing no file.
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "j6_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            robot.RobotCommands = Program(robot);
            var wbase = new WorkBase(new Plane(new Point3d(100, 0, 0), Vector3d.XAxis, Vector3d.YAxis));
            robot.RobotCommands.ForEach(c => c.wbase = wbase);
            // With false WriteFile leaves the directory empty; with true it writes prog1.src.
            robot.WriteFile(System.IO.Path.Combine(dir, "prog1"), false);
            Assert.Empty(System.IO.Directory.GetFiles(dir));
            robot.WriteFile(System.IO.Path.Combine(dir, "prog1"), true);
            var file = System.IO.File.ReadAllLines(System.IO.Path.Combine(dir, "prog1.src"));
            // The WorkBase origin (100, 0, 0) with world axes prints as this $BASE line.
            Assert.Contains("$BASE={X 100,Y 0,Z 0,A 0,B 0,C 0}", file);
            var lines = file.Where(l => l.StartsWith("PTP") || l.StartsWith("LIN")).ToList();
            // The motion lines are an axis-angle PTP to the start pose A1 0, A2 -90, A3 90 with
            // zero wrist, then the PTP and the two LIN moves, each reduced to its keyword.
            Assert.Equal(new[] { "PTP {A1 0,A2 -90,A3 90,A4 0,A5 0,A6 0}", "PTP", "LIN", "LIN" }, lines.Select(l => l.StartsWith("PTP {A") ? l : l.Substring(0, 3)));
            Assert.StartsWith("LIN {X 79.092,Y 27.838,Z 335.152", lines[3]);
            // An empty result means every command in the file has solved angles.
            Assert.Empty(robot.GetIndexOfNanAngle());
        }

        // a KRL frame {X .., Y .., Z .., A .., B .., C ..} as a transform
        static Transform KRLFrame(string line)
        {
            // Reads X, Y, Z and A, B, C in that order; words such as A1 or E1 do not match because
            // the letter must be followed by a space.
            var v = Regex.Matches(line, @"[XYZABC] (-?[0-9.]+(E-?[0-9]+)?)").Cast<Match>().Select(m => double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            var r = new MyMath.Euler_ZYX_deg((float)v[3], (float)v[4], (float)v[5]).RigidTF.M;
            var t = Transform.Translation(v[0], v[1], v[2]);
            // The rotation fills the upper-left 3x3 of the translation, giving one rigid
            // transform.
            for (int i = 0; i < 9; i++) t[i / 3, i % 3] = r[i / 3, i % 3];
            return t;
        }

        [Fact]
        public void Each_move_in_the_file_lands_on_its_solved_TCP_through_the_base_in_force_and_the_header_holds_the_ini_set()
        {
            var robot = TestArm();
            // The ten values reach the header as listed in the subset below, for example 0.4 as
            // $VEL.CP, 7 as $APO.CDIS, and 30 and 80 per axis, checked for axes 1 and 6.
            robot.InitSet = new RobotKUKAIniSet(30, 0.4, 2, 2.5, 80, 7, 60, 50, 12, 150);
            robot.RobotCommands = Program(robot);
            robot.RobotCommands[0].wbase = new WorkBase(new Plane(new Point3d(100, 0, 0), Vector3d.XAxis, Vector3d.YAxis));
            // The first move uses a WorkBase and the next two share one UserCoordSys, so the base
            // changes once between them.
            robot.RobotCommands[1].wbase = robot.RobotCommands[2].wbase = new UserCoordSys(new Plane(new Point3d(0, 50, 0), Vector3d.XAxis, Vector3d.YAxis), new Plane(new Point3d(30, -40, 10), Vector3d.YAxis, -Vector3d.XAxis));
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "j6_" + Guid.NewGuid().ToString("N"));
            robot.WriteFile(path, true);
            var file = System.IO.File.ReadAllLines(path + ".src");
            Assert.Subset(new HashSet<string>(file), new HashSet<string> { "$ADVANCE=2", "$VEL.CP=0.4", "$VEL.ORI1=150", "$VEL.ORI2=150", "$APO.CDIS=7",
                "$APO.CPTP=60", "$APO.CVEL=50", "$APO.CORI=12", "$VEL_AXIS[1]=30", "$VEL_AXIS[6]=30", "$ACC_AXIS[1]=80", "$ACC_AXIS[6]=80", "$ACC.CP=2.5" });
            // The solved moves in file order, against which the printed lines are compared.
            var moves = robot.GetRobotCommandsForFileOutput().Select(t => t.Value).OfType<MoveCommand>().ToList();
            Transform frame = Transform.Identity;
            int k = 0;
            // The axis-angle PTP starts with "PTP {A" and is left out, so each matched move line
            // pairs with the next solved move.
            foreach (var line in file.Where(l => l.StartsWith("$BASE") || l.StartsWith("PTP {X") || l.StartsWith("LIN")))
            {
                if (line.StartsWith("$BASE"))
                {
                    // Each $BASE line replaces the frame used for the move lines after it.
                    frame = KRLFrame(line);
                    continue;
                }
                // The printed pose, taken through the base in force, must equal forward kinematics
                // of that move's solved angles.
                Plane printed = (frame * KRLFrame(line)).ToPlane(), solved = robot.GetTCPFromAngle(moves[k++].Angle1To6_rad, Plane.WorldXY, Transform.Identity);
                Assert.True(printed.Origin.DistanceTo(solved.Origin) < 1e-2 && (printed.XAxis - solved.XAxis).Length < 1e-4 && (printed.ZAxis - solved.ZAxis).Length < 1e-4, line);
            }
            // Three moves and two $BASE lines: the shared user frame is written once for the last
            // two moves.
            Assert.Equal(new[] { 3, 2 }, new[] { moves.Count, file.Count(l => l.StartsWith("$BASE")) });
            // With a default ini set no $ACC lines are written.
            robot.InitSet = new RobotKUKAIniSet();
            robot.WriteFile(path, true);
            Assert.DoesNotContain(System.IO.File.ReadAllLines(path + ".src"), l => l.StartsWith("$ACC"));
        }

        [Fact]
        public void Geometry_is_placed_by_forward_kinematics_and_the_balancer_robot_copies_its_settings()
        {
            var box = new Mesh();
            // Bits 0, 1 and 2 of v pick the x, y and z corner, so the box spans 505 to 525, -10 to
            // 10 and -110 to -90, centred on the zero-angle flange point (515, 0, -100).
            foreach (var v in new[] { 0, 1, 2, 3, 4, 5, 6, 7 }) box.Vertices.Add(505 + 20 * (v & 1), -10 + 20 * ((v >> 1) & 1), -110 + 20 * ((v >> 2) & 1));
            box.Faces.AddFace(0, 2, 3, 1); box.Faces.AddFace(4, 5, 7, 6);
            var robot = TestArm(new List<Link> { new Link(box, new Rhino.Display.DisplayMaterial(), "flange") });
            var q = Deg(10, -80, 100, 20, 30, 40);
            // GetCurrentRobotGeoForPreview places the flange geometry by forward kinematics, so
            // the box centre follows the flange to the pose of q.
            var geo = robot.GetCurrentRobotGeoForPreview(null, Plane.WorldXY, q);
            var centre = geo["Geo6"][0].GeoMesh_mm.GetBoundingBox(true).Center;
            var flange = robot.GetTCPFromAngle(q, Plane.WorldXY, Transform.Identity);
            Assert.True(centre.DistanceTo(flange.Origin) < 1e-2);
            // Moving the base plane must move geometry and flange together.
            var moved = new Plane(new Point3d(1000, 0, 0), Vector3d.YAxis, -Vector3d.XAxis);
            Assert.True(robot.GetCurrentRobotGeoForPreview(null, moved, q)["Geo6"][0].GeoMesh_mm.GetBoundingBox(true).Center.DistanceTo(robot.GetTCPFromAngle(q, moved, Transform.Identity).Origin) < 1e-2);
            // A duplicate must compute the same flange pose.
            Assert.True(robot.DuplicatePureRobot().GetTCPFromAngle(q, moved, Transform.Identity).Origin.DistanceTo(robot.GetTCPFromAngle(q, moved, Transform.Identity).Origin) < 1e-6);

            var bal = new RobotKUKA_Balence { geoBalence1 = new List<Link>(), Bal1DeltaX_mm = 12, Bal2DeltaZHeight_mm = 34, Name = "KR-B" };
            var copy = (RobotKUKA_Balence)bal.DuplicatePureRobot();
            Assert.Equal(("KR-B", 12.0, 34.0), (copy.Name, copy.Bal1DeltaX_mm, copy.Bal2DeltaZHeight_mm));
            // Duplication keeps the balancer settings and shares the same geometry list object
            // rather than a copy.
            Assert.Same(bal.geoBalence1, copy.geoBalence1);
        }
    }
}
