/*
 * Tests the Jacobian and numeric IK helpers in Common on the KUKA test arm from J6_KukaRobot:
 * conversion to the generic arm model, GetJ columns against finite differences, NumIKSolver6Dof
 * convergence and failure, and the cost, error and inverse helpers. The local J wrapper hides
 * GetJ's many ref arguments and hands back the transform it leaves in tsb, which later tests also
 * use as the flange pose. Joint angles at these call sites are in degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using MyCore;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J9_Jacobians
    {
        static readonly double[] Q = { 10, -80, 100, 20, 30, 40 };
        static Transform T0 => Transform.Identity;

        static void Near(double e, double a, double tol) => Assert.InRange(a, e - tol, e + tol);

        /// <summary>
        /// Fresh identity scratch transforms on every call keep one evaluation from leaking into
        /// the next.
        /// </summary>
        static Matrix J(Robot6D r, double[] deg, Plane root, out Transform tsb)
        {
            Transform xx = T0, m1 = T0, m2 = T0, m3 = T0, m4 = T0, m5 = T0, m6 = T0, tsbi = T0;
            tsb = T0;
            var a = new Ang6AD(deg[0], deg[1], deg[2], deg[3], deg[4], deg[5]);
            return Common.GetJ(r, ref a, root, ref xx, ref m1, ref m2, ref m3, ref m4, ref m5, ref m6, ref tsb, ref tsbi);
        }

        [Fact]
        public void Arm_converted_from_KUKA_moves_its_links_to_the_RobotKUKA_flange()
        {
            var flange0 = new Point3d(515, 0, -100);
            var mesh = new Mesh();
            // The triangle's first vertex sits at flange0, so after posing at Q it must land on
            // the KUKA flange position.
            mesh.Vertices.Add(flange0); mesh.Vertices.Add(flange0 + Vector3d.XAxis); mesh.Vertices.Add(flange0 + Vector3d.YAxis);
            mesh.Faces.AddFace(0, 1, 2);
            var robot = J6_KukaRobot.TestArm(new List<Link> { new Link(mesh, null) });
            var arm = robot.ConvertToArmXD();
            Assert.IsType<Arm6D>(arm);
            var jvg = Common.Create(Q.ToList(), arm.Joints);
            var want = robot.GetTCPFromAngle(J6_KukaRobot.Deg(Q), Plane.WorldXY, Transform.Identity);
            var got = arm.GetFlangeTransform(jvg).ToPlane();
            Assert.True(got.Origin.DistanceTo(want.Origin) < 1e-2 && (got.XAxis - want.XAxis).Length < 1e-5 && (got.ZAxis - want.ZAxis).Length < 1e-5);

            // Posing at another set of angles first proves the last UpdateRobot wins; RecordState
            // must keep the very same instance, not a copy.
            var clone = new RobotXD(arm).HeadRobot;
            clone.UpdateRobot(Common.Create(new List<double> { 30, 10, 0, 0, 50, 0 }, arm.Joints));
            clone.UpdateRobot(jvg);
            clone.RecordState();
            Assert.Same(jvg, clone.RecordedState);
            var v = clone.MyCollisionFree.GetArmAllMesh().Single().Vertices[0];
            Assert.True(new Point3d(v.X, v.Y, v.Z).DistanceTo(want.Origin) < 1e-2);
            // Posing moves only the clone's meshes; the arm's own link mesh must still sit at
            // flange0.
            Assert.Equal(flange0, new Point3d(arm.Links[6].Links[0].GeoMesh_mm.Vertices[0]));
            Assert.Contains("(10, -80, 100, 20, 30, 40)", new ArmWrapper(arm, new JointPose(jvg), null).ToString());
        }

        [Fact]
        public void Each_column_of_GetJ_is_the_derivative_of_the_flange_pose()
        {
            var robot = J6_KukaRobot.TestArm();
            var root = new Plane(new Point3d(300, -200, 50), new Vector3d(0, 1, 0), new Vector3d(-1, 0, 1));
            var jb = J(robot, Q, root, out var tsb);
            tsb.TryGetInverse(out var tsbi);
            // h is a step in radians, converted to degrees for the perturbed angles.
            const double h = 1e-6;
            for (int c = 0; c < 6; c++)
            {
                double[] p = (double[])Q.Clone(), m = (double[])Q.Clone();
                p[c] += h * 180 / Math.PI; m[c] -= h * 180 / Math.PI;
                J(robot, p, root, out var tp); J(robot, m, root, out var tm);
                // Expressing both perturbed poses in the frame of the unperturbed one turns the
                // off-diagonal rotation entries [2,1], [0,2], [1,0] into angular rates about x, y,
                // z and column 3 into translation; the central difference divides by 2h.
                var d = tsbi * tp;
                var e = tsbi * tm;
                double[] fd = { d[2, 1] - e[2, 1], d[0, 2] - e[0, 2], d[1, 0] - e[1, 0], d[0, 3] - e[0, 3], d[1, 3] - e[1, 3], d[2, 3] - e[2, 3] };
                var col = jb.GetColumn(c);
                // A column comes back as a one-row matrix, hence six columns and the col[0, r]
                // indexing.
                Assert.Equal(6, col.ColumnCount);
                for (int r = 0; r < 6; r++) Near(fd[r] / (2 * h), col[0, r], 1e-4);
            }
            var arm = robot.ConvertToArmXD();
            var jvg = Common.Create(Q.ToList(), arm.Joints);
            var coeff = new List<double> { 1, 2, 3, 4, 5, 6 };
            Transform xs = T0, xsi = T0;
            // The stacked result has 12 rows: the top six must equal jb, the bottom six a diagonal
            // holding coeff.
            var jx = Common.GetJXDForRotX(arm, ref jvg, new List<Transform>(), ref xs, ref xsi, ref coeff);
            Assert.Equal(12, jx.RowCount);
            // i walks the 72 entries row by row; i / 6 − 6 == i % 6 picks the diagonal of the
            // lower block.
            for (int i = 0; i < 72; i++) Near(i < 36 ? jb[i / 6, i % 6] : i / 6 - 6 == i % 6 ? coeff[i % 6] : 0, jx[i / 6, i % 6], 1e-6);
        }

        [Theory]
        [InlineData(0, 0, 0, 10, true)]
        [InlineData(0, 0, 0, 0, false)]
        [InlineData(5000, 0, 0, 10, false)]
        public void NumIKSolver6Dof_reaches_the_pose_from_5_deg_away_or_gives_NaN(double dx, double dy, double dz, int maxiter, bool reached)
        {
            // Ten iterations reach the pose, zero iterations leave NaN, and a target moved 5000
            // along X is unreachable and also gives NaN.
            Robot6D robot = J6_KukaRobot.TestArm();
            var root = new Plane(new Point3d(100, 200, 0), new Vector3d(0, 1, 0), new Vector3d(-1, 0, 0));
            J(robot, Q, root, out var target);
            target = Transform.Translation(dx, dy, dz) * target;
            Transform xx = root.ToMtx(), m1 = T0, m2 = T0, m3 = T0, m4 = T0, m5 = T0, m6 = T0, tsb = T0, tsbi = T0;
            var cur = new Ang6AD(0, 0, 0, 0, 0, 0);
            // Starting 5 degrees off on every joint, in radians, while the result cur is read back
            // in degrees.
            var s = Q.Select(q => (q + 5) * Math.PI / 180).ToArray();
            Ang start = new Ang6ARad(s[0], s[1], s[2], s[3], s[4], s[5]);
            Common.NumIKSolver6Dof(ref robot, ref target, start, ref xx, ref m1, ref m2, ref m3, ref m4, ref m5, ref m6, ref tsb, ref tsbi, ref cur, 1e-4f, 1e-3f, maxiter);
            Assert.Equal(reached, !cur.Values.Any(double.IsNaN));
            if (!reached) return;
            // The solver must return to Q itself, not another configuration with the same pose.
            for (int i = 0; i < 6; i++) Near(Q[i], cur[i], 1e-2);
            J(robot, cur.Values, root, out var got);
            Assert.True(got.ToPlane().Origin.DistanceTo(target.ToPlane().Origin) < 1e-3);
        }

        [Fact]
        public void Costs_errors_columns_and_the_inverse_at_a_singular_pose()
        {
            var e = new Matrix(6, 1);
            Assert.Equal(0, Common.GetCost(ref e));
            e[1, 0] = 3; e[4, 0] = 4;
            // 3² + 4² = 9 + 16 = 25.
            Assert.Equal(25, Common.GetCostXD(ref e), 9);
            var coeff = new List<double> { 2, 2, 2, 2, 2, 2 };
            // Expected entries are 5 degrees on axis 1 and −2 degrees on axis 6, checked in
            // radians; the joint-value-group version with the same inputs must match every entry.
            var err = Common.GetErrorInRad(new Ang6AD(10, 0, 0, 0, 0, 0), 0.25, new Ang6AD(20, 0, 0, 0, 0, 0), new Ang6AD(15, 0, 0, 0, 0, 1), coeff);
            Near(5 * Math.PI / 180, err[0, 0], 1e-12); Near(-2 * Math.PI / 180, err[5, 0], 1e-12);
            var joints = J6_KukaRobot.TestArm().ConvertToArmXD().Joints;
            JointValueGroup G(double a1, double a6) => Common.Create(new List<double> { a1, 0, 0, 0, 0, a6 }, joints);
            var ex = Common.GetErrorInRad6DofV2(G(10, 0), 0.25, G(20, 0), G(15, 1), coeff);
            for (int i = 0; i < 6; i++) Near(err[i, 0], ex[i, 0], 1e-12);

            // Axis 5 at zero, the pose J8 also lists as singular.
            var jb = J(J6_KukaRobot.TestArm(), new double[] { 10, -80, 100, 20, 0, 40 }, Plane.WorldXY, out _);
            var inv = Common.GetJBodyInv_0colFromJBody(jb);
            // A usable inverse of a singular matrix must still satisfy J·J⁻¹·J = J, with every
            // entry bounded below 1000.
            var back = jb * inv * jb;
            for (int i = 0; i < 36; i++) Near(jb[i / 6, i % 6], back[i / 6, i % 6], 1e-6);
            Assert.All(Enumerable.Range(0, 36), i => Assert.True(Math.Abs(inv[i / 6, i % 6]) < 1e3));
        }
    }
}
