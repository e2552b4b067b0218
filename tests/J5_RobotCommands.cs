/*
 * Checks how motion, tool, root-frame, digital-output and stop commands print, deep-copy and
 * serialize in each robot's format, and how helpers in Common parse, shorten and search command
 * lists. Shared helpers build one fixed target plane and a robot with empty geometry, so the
 * command tests share the same pose, speed and zone. Text is compared exactly where the expected
 * string is fixed, and by parsed numbers with a 1e-4 tolerance where floating-point output may
 * differ in its last digits. One test switches the thread culture to check that numbers still
 * print with a decimal point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using EltaFen;
using MyMath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J5_RobotCommands
    {
        /// <summary>
        /// Absolute tolerance of 1e-4 around the expected value, used for numbers that come out of
        /// floating-point rotation maths.
        /// </summary>
        static void Near(double expected, double actual) => Assert.InRange(actual, expected - 1e-4, expected + 1e-4);

        /// <summary>
        /// Cuts the text after the first occurrence of prefix and parses every number in it, signed
        /// and with an optional exponent, in the invariant culture. For
        /// "LineCommandUR-p[0.5,0.1,0.8,..." with prefix "p[" it yields 0.5, 0.1, 0.8 and then the
        /// three rotation values.
        /// </summary>
        static double[] Numbers(string s, string prefix) => Regex.Matches(s.Substring(s.IndexOf(prefix) + prefix.Length), "-?[0-9.]+(E-?[0-9]+)?").Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>
        /// All seven geometry slots share one empty list, the parameter dictionary holds only d1,
        /// and limits and ini set are null; this is enough for the formatting and conversion done
        /// in these tests.
        /// </summary>
        static RobotKUKA NewRobot()
        {
            var g = new List<Link>();
            return new RobotKUKA(g, g, g, g, g, g, g, new Dictionary<string, double> { { "d1", 400 } }, null, null) { Tool = new RobotTool("t", 10, 20, 150, 0, 90, 0) };
        }

        // (500, 100, 800) mm, axes of KUKA A/B/C (30, -20, 45)
        static Plane Target()
        {
            // The rotation matrix's first and second columns become the plane's X and Y axes, so
            // the plane carries exactly that Euler rotation.
            var m = new Euler_ZYX_deg(30, -20, 45).RigidTF.M;
            return new Plane(new Point3d(500, 100, 800), new Vector3d(m[0, 0], m[1, 0], m[2, 0]), new Vector3d(m[0, 1], m[1, 1], m[2, 1]));
        }

        // 0.25 m/s, zone 5
        static T Cmd<T>(Robot6D robot = null) where T : MoveCommand, new()
        {
            // Each call builds a fresh robot unless one is passed in, so tests that change robot
            // settings pass their own. Only the linear speed is set; the other three speed fields
            // stay zero, which is why the expected text shows OriVel{0} and the external-axis
            // speeds as 0.
            return new T { RawTCP = Target(), MoveVel = new MovementVel(250, 0, 0, 0), ZoneData = 5, FromRobot = robot ?? NewRobot(), ExternalAxis = new EAValue() };
        }

        [Fact]
        public void Motion_commands_print_the_target_in_each_robot_language()
        {
            const string abc = "X 500,Y 100,Z 800,A 30,B -20,C 45";
            // Doubled braces in the interpolated string print as single braces; the LIN line is
            // matched whole, the PTP line only up to its pose.
            Assert.Equal($"LIN {{POS: {abc}, TURN:}} C_DIS LineVel{{250}} OriVel{{0}} EALinVel{{0}} EAOriVel{{0}} Z_INDEX:[5]", Cmd<LineCommandKUKA>().ToString());
            Assert.StartsWith($"PTP {{POS: {abc}, TURN:}}", Cmd<PTPCommandKUKA>().ToString());

            // q = qz(30) qy(-20) qx(45) = (0.8616424, 0.4055504, -0.0574224, 0.2996729), q1 the scalar; its rotation vector
            Assert.Equal("MoveL {POS: [[500,100,800],[0.861642,0.40555,-0.057422,0.299673]]}; v250; z5;", Cmd<LineCommandABB>().ToString());
            // UR poses print in metres, so 500 mm shows as 0.5; the orientation follows as a
            // rotation vector whose three components are parsed back and compared with tolerance
            // rather than as text.
            var ur = Cmd<LineCommandUR>().ToString();
            Assert.StartsWith("LineCommandUR-p[0.5,0.1,0.8,", ur);
            var r = Numbers(ur, "p[");
            Near(0.850709, r[3]); Near(-0.120453, r[4]); Near(0.628613, r[5]);
        }

        [Fact]
        public void File_pose_leaves_out_the_external_axis_and_user_frame_and_prints_as_KRL()
        {
            // Both an external-axis value and a world offset are set so the two pose strings can
            // show which of them each one applies.
            var robot = NewRobot();
            robot.Eaxis = new EAValue(200);
            robot.WorldM = Transform.Translation(0, 0, 100);
            var lin = Cmd<LineCommandKUKA>(robot);
            lin.wbase = new UserCoordSys(Plane.WorldXY, new Plane(new Point3d(0, 50, 0), Vector3d.XAxis, Vector3d.YAxis));
            lin.ExternalAxis = robot.Eaxis;
            // PoseToString adds the world offset: Z 800 plus the translation of 100 gives 900,
            // while X and Y stay as given.
            Assert.Equal("X 500,Y 100,Z 900,A 30,B -20,C 45", lin.PoseToString());
            // The file pose is taken in the user frame and without the external axis: X 500 less
            // the axis value 200 gives 300, Y 100 less the user frame origin's 50 gives 50, and Z
            // stays 800 because the world offset is not applied. The last flag decides whether S 2
            // and T 35 follow E1 to E4.
            Assert.Equal("{X 300,Y 50,Z 800,A 30,B -20,C 45,E1 200,E2 0,E3 0,E4 0}", Common.GetXYZABCKRLForFile(lin.xYZABCForFile, lin.ExternalAxis, 2, "35", false));
            Assert.Equal("{X 300,Y 50,Z 800,A 30,B -20,C 45,E1 200,E2 0,E3 0,E4 0,S 2,T 35}", Common.GetXYZABCKRLForFile(lin.xYZABCForFile, lin.ExternalAxis, 2, "35", true));
        }

        [Fact]
        public void SetTool_prints_the_tool_frame_for_each_brand()
        {
            // The frame's X axis points along -Z, a 90 degree turn about Y; that is why KUKA
            // prints b 90 and ABB and UR print the quaternion (0.7071068, 0, 0.7071068, 0), cos 45
            // and sin 45 on the scalar and Y parts.
            var tcp = new Frame(new Vec3f(10, 20, 150), new Vec3f(0, 0, -1), new Vec3f(0, 1, 0));
            var culture = CultureInfo.CurrentCulture;
            // The checks below expect decimal points, so they fail if any number is formatted with
            // the thread's culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a decimal comma
            try
            {
                Assert.Contains("{frame{x[double]:10,y[double]:20,z[double]:150,a[double]:0,b[double]:90,c[double]:0}", new SetToolCommandKUKA(1, tcp).ToString());
                Assert.Contains("{frame{x[double]:0.5,", new SetToolCommandKUKA(1, new Frame(new Vec3f(0.5f, 0, 0), new Vec3f(1, 0, 0), new Vec3f(0, 1, 0))).ToString());
                // The ABB and UR tool commands produce the same tool_data text, so one expected
                // fragment is checked against both.
                foreach (var s in new[] { new SetToolCommandABB(1, tcp).ToString(), new SetToolCommandUR(1, tcp).ToString() })
                {
                    Assert.Contains("x:=10,\ntool_data.trans.y:=20,\ntool_data.trans.z:=150,\ntool_data.quat.q1:=0.7071068,\ntool_data.quat.q2:=0,\ntool_data.quat.q3:=0.7071068,\ntool_data.quat.q4:=0,", s);
                }
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests on this
                // thread with the changed culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void A_root_frame_command_prints_its_plane_per_brand_and_speeds_compare_by_value()
        {
            // X along world Y and Y along world Z make the plane's normal the world X axis; KUKA
            // and UR express this as A 90, B 0, C 90, ABB as per-axis angles an_x 90, an_y 90,
            // an_z 0.
            var plane = new Plane(new Point3d(700, -300, 20), Vector3d.YAxis, Vector3d.ZAxis);
            const string xyz = "ROOT_FRAME.X:=700,\nROOT_FRAME.Y:=-300,\nROOT_FRAME.Z:=20,\n";
            Assert.Contains(xyz + "ROOT_FRAME.A:=90,\nROOT_FRAME.B:=0,\nROOT_FRAME.C:=90,", new SetRootFrameCommandKUKA(plane).ToString());
            Assert.Contains(xyz + "ROOT_FRAME.A:=90,\nROOT_FRAME.B:=0,\nROOT_FRAME.C:=90,", new SetRootFrameCommandUR(plane).ToString());
            Assert.Contains(xyz + "ROOT_FRAME.an_x:=90,\nROOT_FRAME.an_y:=90,\nROOT_FRAME.an_z:=0,", new SetRootFrameCommandABB(plane).ToString());
            var robot = NewRobot();
            // ConvertToCmd turns the generic root-frame command into the robot's own form, and
            // KRLLine prints it as a $BASE assignment with the same X to C values.
            Assert.Equal("$BASE={X 700,Y -300,Z 20,A 90,B 0,C 90}", RobotKUKAConst.KRLLine(robot.ConvertToCmd(new SetRootFrameCommand(plane), robot)));
            // MovementVel equality compares by value: a difference in the fourth field alone makes
            // two speeds unequal.
            Assert.True(new MovementVel(250, 30, 0, 0).Equals(new MovementVel(250, 30, 0, 0)));
            Assert.False(new MovementVel(250, 30, 0, 0).Equals(new MovementVel(250, 30, 0, 1)));
            // Changing the speed on a deep copy must leave the original's 250, so the copy holds
            // its own speed data.
            var lin = Cmd<LineCommandKUKA>(robot);
            ((MoveCommand)lin.DeepCopy()).MoveVel.LineVel = 10;
            Assert.Equal(250, lin.MoveVel.LineVel);
        }

        [Fact]
        public void Digital_output_and_stop_print_per_brand_and_copy()
        {
            // The stop carries E1 5 so the last check can see that the KUKA stop built from it
            // keeps its external axis.
            var stop = new StopCommand { ExternalAxis = new EAValue(5) };
            // Names of the form OUT_n become $OUT[n] in KUKA text while any other name prints as
            // it is; ABB and UR use their own syntax for the same output.
            var cases = new (RobotCmd cmd, string text)[]
            {
                (new SetDigOutCommandKUKA("OUT_3", true), "$OUT[3]=TRUE"),
                (new SetDigOutCommandKUKA("Gripper", false), "Gripper=FALSE"),
                (new SetDigOutCommandABB("OUT_3", true), "SetDO OUT_3, 1;"),
                (new SetDigOutCommandUR("OUT_3", true), "while (not(socket_get_var(\"OUT_3\") == 1)):\n  sync()\nend"),
                (new StopCommandKUKA(stop), "HALT"),
                (new StopCommandABB(stop), "Stop;"),
                (new StopCommandUR(stop), "halt"),
                (new SetDigOutCommandKUKA("Gripper2", true), "Gripper2=TRUE"),
            };
            foreach (var (cmd, text) in cases)
            {
                Assert.Equal(text, cmd.ToString());
                // A deep copy must print identically, so copying keeps every field the text
                // depends on.
                Assert.Equal(text, cmd.DeepCopy().ToString());
            }
            // cases[4] is the StopCommandKUKA built from stop; the sums match when it keeps the
            // source's GUID and its E1 value of 5.
            Assert.Equal(stop.GUID + 5, cases[4].cmd.GUID + cases[4].cmd.ExternalAxis.E1);
        }

        [Fact]
        public void Commands_serialize_as_JSON_with_id_speed_zone_and_tool()
        {
            // PACKID comes from the argument to ConvetToJSONCMD, while speed and zone come from
            // the command, here 250 and 5.
            var lin = JObject.Parse(JsonConvert.SerializeObject(Cmd<LineCommandKUKA>().ConvetToJSONCMD(7)));
            Assert.Equal("7 250 5", $"{lin["Header"]["PACKID"]} {lin["Content"]["SPEED"]["LineVel"]} {lin["Content"]["Z_INDEX"]}");
            // The TOOL array starts with the tool translation 10, 20, 150 set in NewRobot.
            Assert.Equal(new[] { 10.0, 20, 150 }, lin["Content"]["TOOL"].Take(3).Select(t => (double)t));
            var dig = JObject.Parse(JsonConvert.SerializeObject(new SetDigOutCommandABB("OUT_3", true).ConvetToJSONCMD(8)));
            // For a digital output NAME and VALUE sit at the top level, not under Content, and the
            // boolean prints as True.
            Assert.Equal("8 OUT_3 True", $"{dig["Header"]["PACKID"]} {dig["NAME"]} {dig["VALUE"]}");
            Assert.Equal("Stop", (string)JObject.Parse(JsonConvert.SerializeObject(new StopCommandUR().ConvetToJSONCMD(9)))["Content"]["CMD"]);
        }

        [Fact]
        public void KRL_point_lines_are_read_back_and_shortened()
        {
            var ea = new EAValue(1200.5);
            // The point and external-axis values become a LIN line with E1 to E4, the unset axes
            // printed as 0.
            var first = new Point3d(500.25, 100, -800).PtLineCommand(ea);
            Assert.Equal("LIN {X 500.25,Y 100,Z -800,E1 1200.5,E2 0,E3 0,E4 0} C_DIS", first);
            // GetInfoFromLinComd reads the line back into values keyed by field name, giving the
            // same numbers that were printed.
            var info = first.GetInfoFromLinComd();
            Assert.Equal(new[] { 500.25, 100, -800, 1200.5, 0, 0, 0 }, new[] { "X", "Y", "Z", "E1", "E2", "E3", "E4" }.Select(k => info[k]));
            // Only X differs from the previous line (510 against 500.25), so the shortened line
            // keeps just that field.
            Assert.Equal("LIN {X 510} C_DIS", new Point3d(510, 100, -800).PtLineCommand(ea).GetNewLinComdByComparePreviousLinComd(first));
            Assert.Equal("LIN {X 500.25,Y 100,Z -800} C_DIS", Common.GetRemoveE1toE4MoveCmd(first));
        }

        /// <summary>
        /// Leading blanks and lower case still count as motion lines; a leading semicolon marks a
        /// comment line, and LINE is not the LIN keyword.
        /// </summary>
        [Theory]
        [InlineData("LIN {X 1,Y 2,Z 3} C_DIS", true)]
        [InlineData("  ptp {X 1}", true)]
        [InlineData(";LIN {X 1}", false)]
        [InlineData("LINE", false)]
        public void IsLineOrPTPCmd_KUKA_tells_motion_lines(string line, bool expected)
        {
            Assert.Equal(expected, line.IsLineOrPTPCmd_KUKA());
        }

        /// <summary>
        /// A negative zone is stored as 0 when set, while a positive one is kept.
        /// </summary>
        [Theory]
        [InlineData(-3, 0)]
        [InlineData(5, 5)]
        public void Zone_below_zero_is_stored_as_zero(double zone, double stored)
        {
            Assert.Equal(stored, new LineCommandKUKA { ZoneData = zone }.ZoneData);
        }

        [Fact]
        public void Command_lists_are_searched_for_moves_angles_and_time()
        {
            var list = new List<RobotCmd> { new KRLCommand(";x"), new JointCommand(new Angleof6Axis(0, 0, 0, 0, 0, 0), null), new StopCommand(), Cmd<LineCommandKUKA>(), Cmd<PTPCommandKUKA>() };
            // Each command's finish time equals its index, 0 to 4, so time searches can be read as
            // indices.
            for (int i = 0; i < list.Count; i++) list[i].FinishedTimeInSeconds = i;
            // As asserted, asking with 1 returns the LIN at position 3 and reports 3 through
            // found.
            Assert.Same(list[3], Common.GetMoveCommandFromCmdListByIndex(list, 1, out int found));
            Assert.Equal(3, found);
            // Searching from 0 finds the JointCommand at 1; from 2 on there is none, so the result
            // is -1.
            Assert.Equal(new[] { 1, -1 }, new[] { 0, 2 }.Select(i => Common.GetFirstAngleCmdIndexFromListCmd(list, i)));
            // BSearchMin gives the first index whose time is at least t, kept within the list: -1
            // gives 0, 1.5 gives 2, 3 gives 3, and 9, past the last time of 4, gives the last
            // index 4.
            Assert.Equal(new[] { 0, 2, 3, 4 }, new[] { -1, 1.5, 3, 9 }.Select(t => list.BSearchMin(t)));
            // Of a comment line and a PTP line, only the PTP counts as a motion command.
            Assert.Single(Common.GetMovCmdFromCmdList(new List<KRLCommand> { new KRLCommand(";c"), new KRLCommand("PTP {X 1}") }));
        }

        [Theory]
        [InlineData(ToolUsage.No_X_Axis, 1, 0)]
        [InlineData(ToolUsage.No_Z_Axis, 0, 1)]
        public void Free_tool_axis_turns_the_plane_towards_the_previous_one(ToolUsage usage, double ax, double az)
        {
            // Plane is a value type, so cmd starts as a copy and rotating it leaves prev
            // unchanged; the 0.7 rad turn is about prev's X axis for No_X_Axis and its Z axis for
            // No_Z_Axis.
            Plane prev = Target(), cmd = prev;
            cmd.Transform(Transform.Rotation(0.7, ax * prev.XAxis + az * prev.ZAxis, prev.Origin));
            var res = Common.ModifyPlaneByUsage(new ArmXD("a", null, null) { ToolUsage = usage }, cmd, prev);
            // Dot products of 1 mean the result's X and Y axes coincide with the previous plane's,
            // so the turn is removed; with the default usage the command plane comes back as it
            // was.
            Near(1, res.XAxis * prev.XAxis); Near(1, res.YAxis * prev.YAxis);
            Assert.Equal(cmd, Common.ModifyPlaneByUsage(new ArmXD("a", null, null), cmd, prev));
        }
    }
}
