using System;
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J6_KukaRobot
    {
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

        internal static Angleof6Axis Deg(params double[] d) => new Angleof6Axis(d.Select(x => x * Math.PI / 180).ToList());

        static void Near(double e, double a, double tol = 1e-2) => Assert.InRange(a, e - tol, e + tol);

        [Fact]
        public void Flange_pose_from_angles_and_back()
        {
            var robot = TestArm();
            var zero = robot.GetTCPFromAngle(Angleof6Axis.Zero, Plane.WorldXY, Transform.Identity);
            Near(515, zero.Origin.X); Near(0, zero.Origin.Y); Near(-100, zero.Origin.Z);
            Near(1, zero.XAxis.X, 1e-6); Near(-1, zero.ZAxis.Z, 1e-6);
            var q = Deg(10, -80, 100, 20, 30, 40);
            var p = robot.GetTCPFromAngle(q, Plane.WorldXY, Transform.Identity);
            Near(-67.143, p.Origin.X); Near(2.053, p.Origin.Y); Near(389.198, p.Origin.Z);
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
            for (int s = 0; s < 8; s++)
            {
                var a = robot.IKFromTramsform(p.ToMtx(), s);
                if (a.Values.Any(double.IsNaN)) continue;
                solved++;
                Assert.Equal(s, robot.GetRobotStateFromAngle(new JointCommand(a, null)));
                var f = robot.GetTCPFromAngle(a, Plane.WorldXY, Transform.Identity);
                Assert.True(f.Origin.DistanceTo(p.Origin) < 1e-2 && (f.XAxis - p.XAxis).Length < 1e-4 && (f.ZAxis - p.ZAxis).Length < 1e-4, "state " + s);
            }
            Assert.True(solved >= 4);
            var far = robot.IKFromTramsform(Transform.Translation(5000, 0, 400), 0);
            Assert.All(far.Values, v => Assert.True(double.IsNaN(v)));
        }
    }
}
