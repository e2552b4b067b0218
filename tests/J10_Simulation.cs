/*
 * Tests the robot simulation on one small program of the test arm. Program targets a PTP to A,
 * then lines of 300 mm and 200 mm, runs CalculateAll and hands the robot to each test. The tests
 * then read times, sampled states, graph lists and a drawn trajectory from it. States are asked
 * for by a fraction of TotalTime. The last tests check the timeline search and the angle tree on
 * their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using Grasshopper.Kernel;
using Rhino.Display;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J10_Simulation
    {
        /// <summary>
        /// The tests read the first value as linear speed in mm/s (300 mm takes 3 s) and the second
        /// as angular speed in deg/s (PTP time is the largest joint change over 30); the last two
        /// are external-axis speeds, zero here.
        /// </summary>
        static readonly MovementVel Vel = new MovementVel(100, 30, 0, 0);

        // PTP A -> LIN B (300 mm) -> LIN C (200 mm) near the pose of angles (10,-60,80,20,30,40) deg
        static RobotKUKA Program(out Plane a, out Plane b, out Plane c, Func<Plane, RobotCmd[]> more = null)
        {
            var robot = J6_KukaRobot.TestArm();
            var q = robot.GetTCPFromAngle(J6_KukaRobot.Deg(10, -60, 80, 20, 30, 40), Plane.WorldXY, Transform.Identity);
            // Targets keep the reference pose's orientation and move only in world X and Y, so A-B
            // is 300 mm and B-C 200 mm; at 100 mm/s that is 3 s and 2 s, hence TotalTime = ptp +
            // 5.
            Plane P(double x, double y) => new Plane(q.Origin + new Vector3d(x, y, 0), q.XAxis, q.YAxis);
            a = P(150, -150); b = P(150, 150); c = P(350, 150);
            // Extra commands get plane C so they can be built relative to the last target, and run
            // after the three base moves.
            robot.RobotCommands = new List<RobotCmd> { new PTPCommand(a, null, Vel, 0, 0, null), new LineCommand(b, null, Vel, 0, 0, null), new LineCommand(c, null, Vel, 0, 0, null) }.Concat(more?.Invoke(c) ?? new RobotCmd[0]).ToList();
            robot.CalculateAll();
            return robot;
        }

        static void Near(Point3d e, Point3d a, double tol = 1e-2) => Assert.True(e.DistanceTo(a) < tol, $"{e} vs {a}");

        static Point3d FK(Robot6D robot, Angleof6Axis angles) => robot.GetTCPFromAngle(angles, Plane.WorldXY, Transform.Identity).Origin;

        class Args : IGH_PreviewArgs { public DisplayPipeline Pipeline { get; } = new DisplayPipeline(); }

        [Fact]
        public void Program_times_and_states_along_PTP_and_LINs()
        {
            var robot = Program(out var a, out var b, out var c);
            var start = robot.GetSimState(0);
            // The first entry with a time above zero is A, as the entries before it hold the start
            // pose at time 0.
            var atA = robot.GetDictionaryForAngle().Values.First(t => t.Time > 0);
            // PTP time is the largest joint change in degrees over 30 deg/s: a 45 deg largest
            // change would take 1.5 s.
            var ptp = Common.GetMaxmiumDeltaAngleInRadianFromAngleof6(start.Angle1to6, atA.Angle) * 180 / Math.PI / 30;
            Assert.Equal(ptp, atA.Time, 4);
            Assert.Equal(ptp + 5, robot.TotalTime, 4);
            Assert.Equal(new[] { 0, -90, 90, 0, 0, 0 }, start.Angle1to6.Values.Select(v => (int)Math.Round(v * 180 / Math.PI)));
            Near(FK(robot, start.Angle1to6), start.RealTCP.Origin);

            var end = robot.GetSimState(1);
            Near(c.Origin, end.RealTCP.Origin);
            Assert.True((end.RealTCP.ZAxis - c.ZAxis).Length < 1e-4);

            // halfway along the PTP (by time) the joints are halfway
            var halfPtp = robot.GetSimState(ptp / 2 / robot.TotalTime);
            for (int i = 0; i < 6; i++) Assert.Equal((start.Angle1to6[i] + atA.Angle[i]) / 2, halfPtp.Angle1to6[i], 6);
            Assert.False(halfPtp.IsTargetCmdLineCmd);

            // halfway along the first LIN (by time) the TCP is the midpoint of A-B, reached by the angles
            var mid = robot.GetSimState((ptp + 1.5) / robot.TotalTime);
            Near((a.Origin + b.Origin) * 0.5, mid.RealTCP.Origin);
            Near(mid.RealTCP.Origin, FK(robot, mid.Angle1to6));
            Assert.True(mid.IsTargetCmdLineCmd && Math.Abs(mid.CurrentTime - ptp - 1.5) < 1e-9);
            Assert.Equal(ptp + 3, robot.GetDictionaryForAngle()[3].Time, 4);
        }

        [Fact]
        public void Graph_lists_have_one_entry_per_step_and_the_trajectory_follows_the_TCP()
        {
            var robot = Program(out var a, out var b, out var c);
            // 20 steps give 21 evenly spaced samples from 0 to TotalTime, so sample 10 is at half
            // the time.
            robot.SimBarNumber = 20;
            var states = robot.GetSimStatesForGraph();
            var angles = robot.GetListForAngle(states);
            Assert.Equal(21, angles.Count);
            Assert.All(angles, t => Assert.Equal(6, t.Angle.Values.Length));
            Assert.Equal(0, angles[0].Time);
            Assert.Equal(robot.TotalTime, angles[20].Time, 9);
            Assert.Equal(robot.TotalTime / 2, angles[10].Time, 9);
            Assert.Equal(21, robot.GetListForEA(states).Count);

            var args = new Args();
            robot.PreviewTrajectory(args, true);
            var lines = ((IEnumerable<Line>)args.Pipeline.Drawn.Single().Value[0]).ToList();
            // Ten segments per move: segment 9 ends at A, 19 at B and 29 at C.
            Assert.Equal(30, lines.Count);
            Near(robot.GetSimState(0).RealTCP.Origin, lines[0].From);
            Near(a.Origin, lines[9].To);
            Near(b.Origin, lines[19].To);
            Near(c.Origin, lines[29].To);
            Assert.All(lines.Skip(1), l => Assert.Equal(0, l.From.DistanceTo(lines[lines.IndexOf(l) - 1].To)));
            robot.JustPreviewTrajectory(args, false);
            Assert.Single(args.Pipeline.Drawn);
        }

        [Fact]
        public void Turns_and_external_axes_take_time_and_unreachable_commands_are_listed()
        {
            // After C: a 90 deg turn in place, the same pose with external axes moved, then a LIN
            // and a PTP to a target 5000 mm away.
            var robot = Program(out _, out _, out _, c => new RobotCmd[] {
                new LineCommand(new Plane(c.Origin, c.YAxis, -c.XAxis), null, Vel, 0, 0, null),
                new LineCommand(new Plane(c.Origin, c.YAxis, -c.XAxis), new EAValue(100, 0, 0, 40), new MovementVel(100, 30, 50, 10), 0, 0, null),
                new LineCommand(new Plane(c.Origin + new Vector3d(5000, 0, 0), c.XAxis, c.YAxis), null, Vel, 0, 0, null),
                new PTPCommand(new Plane(c.Origin + new Vector3d(5000, 0, 0), c.XAxis, c.YAxis), null, Vel, 0, 0, null) });
            var t = robot.GetDictionaryForAngle().Values.Select(x => x.Time).ToList();
            Assert.Equal(3, t[5] - t[4], 4); // 90 deg at 30 deg/s
            Assert.Equal(4, t[6] - t[5], 4); // E4 40 deg at 10 deg/s (E1 100 mm at 50 mm/s: 2 s)
            // Commands 5 and 6 are the unreachable ones; entries sit two places after their
            // command, as in the time list above, where t[5] - t[4] is command 3.
            Assert.Equal(new[] { 7, 8 }, robot.GetSimState(0.5).UnreachableIndexList);
            Assert.False(double.IsNaN(robot.TotalTime)); // an unreachable move takes no time
            var prev = new JointCommand(Angleof6Axis.Zero, null);
            Assert.Equal(1, new JointCommand(J6_KukaRobot.Deg(0, 0, 90, 0, -30, 0), null, 50).GetNeededTimeInSeconds(prev), 9);
        }

        [Theory]
        [InlineData(-1, 0)]
        [InlineData(1, 0)]
        [InlineData(1.5, 1)]
        [InlineData(3, 2)]
        [InlineData(9, 2)]
        public void Timeline_search_finds_the_entry_running_at_a_time(double time, int index)
        {
            // Entries run 0-1, 1-2 and 2-4 s: a time on a boundary belongs to the entry ending
            // there (1 gives 0), and times outside clamp to the first or last entry.
            var cmds = new List<X_CMD_Computed> { new X_CMD_Computed(0, 1, null), new X_CMD_Computed(1, 2, null), new X_CMD_Computed(2, 4, null) };
            Assert.Equal(index, cmds.BSearchMin(time));
            Assert.Equal(index, cmds.Select(x => new TimeJointValueGroup(x.FinishedTime, null)).ToList().BSearchMin(time));
        }

        [Fact]
        public void Angle_tree_has_a_branch_of_six_angles_per_entry()
        {
            var tree = Common.GetAngleTreeFromTotalAngleList(new List<Angleof6Axis> { Angleof6Axis.Zero, new Angleof6Axis(1, 2, 3, 4, 5, 6) });
            Assert.Equal(2, tree.BranchCount);
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, tree.Branch(1));
        }
    }
}
