/*
 * Checks that one rotation, given as a pose, as Euler angles, as a Rhino transform, as a
 * RigidTransform or as a rotation vector, yields one quaternion, and that each Rotation
 * constructor rejects bad input. TwistCommon is tested by inverting MatrixLog6 with MatrixExp6, by
 * the tool-axis variant of MatrixLog6, by MatrixExp3 of AxisAng3 and by Adjoint, followed by
 * rotation joints and svd.svdcmp. Rot builds the single-axis rotations with translation that these
 * tests compose.
 */
using System;
using EltaFen;
using MyMath;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J2_RotationsTwists
    {
        static void Near(double expected, double actual, double tol = 1e-4) => Assert.InRange(actual, expected - tol, expected + tol);

        /// <summary>
        /// Compares the first twelve entries, the top three rows, walking row-major with i / 4 and
        /// i % 4.
        /// </summary>
        static void Same(RigidTransform a, RigidTransform b)
        {
            for (int i = 0; i < 12; i++)
                Near(a.M[i / 4, i % 4], b.M[i / 4, i % 4]);
        }

        static void Same(Vec3f a, Vec3f b)
        {
            Near(a.X, b.X); Near(a.Y, b.Y); Near(a.Z, b.Z);
        }

        /// <summary>
        /// Axis 0, 1, 2 means x, y, z; Euler_ZYX_deg takes the z angle first and the x angle last,
        /// so the degrees go to the matching slot, and the translation is then written straight
        /// into column 3.
        /// </summary>
        static RigidTransform Rot(int axis, float deg, float x = 0, float y = 0, float z = 0)
        {
            var tf = new Euler_ZYX_deg(axis == 2 ? deg : 0, axis == 1 ? deg : 0, axis == 0 ? deg : 0).RigidTF;
            tf.M[0, 3] = x; tf.M[1, 3] = y; tf.M[2, 3] = z;
            return tf;
        }

        [Fact]
        public void One_rotation_built_five_ways_gives_one_quaternion()
        {
            var kuka = new Rotation(new Pos_XYZ_Euler_ZYX_KUKA(100, 200, 300, 30, -20, 45));
            // q is calibrated on its own to form the rotation vector, while k keeps the quaternion
            // the pose produced.
            Quat k = kuka.Quaternion, q = k;
            q.Calibrate();
            var rv = q.Axis * q.Angle_rad;
            var o = Point3d.Origin;
            // Rz(π/6)·Ry(−π/9)·Rx(π/4) is 30, −20 and 45 degrees, the same ZYX angles as kuka's
            // pose.
            var rhino = Transform.Rotation(Math.PI / 6, Vector3d.ZAxis, o) * Transform.Rotation(-Math.PI / 9, Vector3d.YAxis, o) * Transform.Rotation(Math.PI / 4, Vector3d.XAxis, o);
            foreach (var r in new[] { new Rotation(new Euler_ZYX_deg(30, -20, 45)), new Rotation(rhino), new Rotation(new Euler_ZYX_deg(30, -20, 45).RigidTF),
                new Rotation(new RotVector_rad(rv.X, rv.Y, rv.Z)) })
            {
                var d = r.Quaternion;
                // The summed absolute component difference must stay under 1e-4, so the same
                // quaternion sign is required, not just the same rotation.
                Near(0, Math.Abs(d.X - k.X) + Math.Abs(d.Y - k.Y) + Math.Abs(d.Z - k.Z) + Math.Abs(d.W - k.W));
            }
            var e = kuka.E_ZYX;
            var step = new Rotation(new Pos_XYZ_Euler_XYZ_Step(0, 0, 0, 10, 20, 30));
            var x = step.E_XYZ;
            Assert.Equal(step.Quaternion.ToString(), new Rotation(new Euler_XYZ_deg(10, 20, 30)).Quaternion.ToString());
            foreach (var (want, got) in new[] { (30, e.A_deg), (-20, e.B_deg), (45, e.C_deg), (10, x.A_deg), (20, x.B_deg), (30, x.C_deg) })
                Near(want, got, 1e-3);
        }

        [Theory]
        [InlineData(0, "Transform不是")]
        [InlineData(1, "RigidTransform参数")]
        [InlineData(2, "Euler参数")]
        [InlineData(3, "Euler参数")]
        [InlineData(4, "Euler参数")]
        [InlineData(5, "Euler参数")]
        [InlineData(6, "Euler参数")]
        public void Each_rotation_constructor_rejects_invalid_input(int which, string message)
        {
            var nan = double.NaN;
            // Index 0 is a uniform scale by 2, index 1 a RigidTransform with 2 as its first
            // diagonal entry, and indices 2 to 6 each put a NaN into one of the other input types.
            Func<Rotation>[] make =
            {
                () => new Rotation(Transform.Scale(Point3d.Origin, 2)),
                () => new Rotation(new RigidTransform(2, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1)),
                () => new Rotation(new Pos_XYZ_Euler_ZYX_KUKA(0, 0, 0, nan, 0, 0)),
                () => new Rotation(new Euler_ZYX_deg(0, nan, 0)),
                () => new Rotation(new Euler_XYZ_deg(0, 0, nan)),
                () => new Rotation(new RotVector_rad(0, nan, 0)),
                () => new Rotation(new Pos_XYZ_Euler_XYZ_Step(0, 0, 0, 0, 0, nan)),
            };
            // Assert.Throws matches the exact type, so a plain Exception is required, and its
            // message must contain the given fragment.
            Assert.Contains(message, Assert.Throws<Exception>(() => make[which]()).Message);
        }

        [Theory]
        [InlineData(30, -20, 45)]
        [InlineData(0, 0, 0)]
        [InlineData(180, 0, 0)]
        public void MatrixExp6_undoes_MatrixLog6(float a, float b, float c)
        {
            // Rot(0, 0, …) is a pure translation (0.4, −0.2, 0.7); the 180 case puts the rotation
            // angle at π.
            var T = new Euler_ZYX_deg(a, b, c).RigidTF * Rot(0, 0, 0.4f, -0.2f, 0.7f);
            Same(T, TwistCommon.MatrixExp6(TwistCommon.MatrixLog6(T)));
        }

        [Theory]
        [InlineData(ToolUsage.No_X_Axis)]
        [InlineData(ToolUsage.No_Y_Axis)]
        [InlineData(ToolUsage.No_Z_Axis)]
        public void MatrixLog6_drops_only_the_turn_about_the_unused_tool_axis(ToolUsage usage)
        {
            // The cast expects No_X_Axis, No_Y_Axis and No_Z_Axis to convert to 1, 2 and 3, giving
            // axis k = 0, 1, 2.
            int k = (int)usage - 1;
            var tilt = Rot((k + 1) % 3, 30, 0.4f, -0.2f, 0.7f);
            // A 30 degree tilt about axis (k + 1) % 3, then a 70 degree turn about axis k in the
            // moving frame; the twist must drop that turn, so its angular part has length π/6 and
            // exponentiates back to the tilt alone.
            var tw = TwistCommon.MatrixLog6(tilt * Rot(k, 70), usage);
            Near(Math.PI / 6, tw.Omg_rad_s.ActualLength());
            Same(tilt, TwistCommon.MatrixExp6(tw));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(180)]
        public void MatrixExp3_of_AxisAng3(float deg)
        {
            var a = new Vec3f(1 / 3f, 2 / 3f, 2 / 3f);
            var R = TwistCommon.MatrixExp3(TwistCommon.AxisAng3(a * (float)(deg * Math.PI / 180))).R;
            for (int i = 0; i < 9; i++)
            {
                int r = i / 3, c = i % 3, I = r == c ? 1 : 0;
                // (1/3, 2/3, 2/3) has length 1; at 0 degrees R is the identity, and at 180 degrees
                // it is 2aaᵀ − I, so R[0, 0] = 2/9 − 1 = −7/9.
                Near(deg == 0 ? I : 2 * a[r] * a[c] - I, R[r, c]);
            }
        }

        [Fact]
        public void Adjoint_of_identity_and_of_a_translation()
        {
            var ad = TwistCommon.Adjoint(Mat4x4.Eye());
            for (int i = 0; i < 36; i++)
                Assert.Equal(i / 6 == i % 6 ? 1f : 0f, ad[i / 6, i % 6]);
            var p = TwistCommon.VecToso3(new Vec3f(1, 2, 3));
            ad = TwistCommon.Adjoint(new Mat4x4(new float[,] { { 1, 0, 0, 1 }, { 0, 1, 0, 2 }, { 0, 0, 1, 3 }, { 0, 0, 0, 1 } }));
            for (int i = 0; i < 9; i++)
                Assert.Equal(p[i / 3, i % 3], ad[3 + i / 3, i % 3]);
        }

        [Fact]
        public void A_rotation_joint_moves_with_its_transform()
        {
            var joint = Common.GetRobotJointFromVec3f(new Vec3f(0, 0, 1), new Vec3f(0, -1, 0));
            Same(new Vec3f(1, 0, 0), joint.Zero_pt_m);
            // Transform changes this joint in place and returns it; moving it by (0, 2, 0) puts
            // its point at (1, 2, 0).
            Assert.Same(joint, joint.Transform(Rot(0, 0, 0, 2, 0)));
            Same(new Vec3f(1, 2, 0), joint.Zero_pt_m);
            Same(new Vec3f(0, 0, 1), joint.Omg_rad_s);
            // GetTransformed returns a new joint: 90 degrees about x sends (1, 2, 0) to (1, 0, 2)
            // and the axis (0, 0, 1) to (0, −1, 0), while the original keeps (1, 2, 0).
            var turned = joint.GetTransformed(Rot(0, 90));
            Same(new Vec3f(1, 0, 2), turned.Zero_pt_m);
            Same(new Vec3f(0, -1, 0), turned.Omg_rad_s);
            Assert.Equal("[RotationJoint][Axis:k_y (0, -1, 0)][Point_m:(1, 0, 2)][Limit_deg:-180, 180]", turned.ToString());
            Same(new Vec3f(1, 2, 0), joint.Zero_pt_m);
            Assert.Throws<ArgumentException>(() => RotationJoint.Create(Vec3f.Zero, new Vec3f(1, 0, 0)));
        }

        [Fact]
        public void Svdcmp_of_a_4x3_matrix_rebuilds_it()
        {
            var a0 = new double[,] { { 2, -1, 0 }, { 4, 3, -2 }, { 1, 5, 7 }, { -3, 0, 6 } };
            // svdcmp overwrites its first argument with U, so a clone is passed and a0 keeps the
            // input.
            var u = (double[,])a0.Clone();
            svd.svdcmp(u, out var w, out var v);
            for (int i = 0; i < 12; i++)
            {
                int r = i / 3, c = i % 3;
                // For entry (r, c), s rebuilds Σ u[r, k]·w[k]·v[c, k], while uu and vv form (UᵀU)
                // and (VᵀV) at [r % 3, c], both expected to be the identity; r % 3 folds row 3
                // back onto column 0, since U and V have three columns.
                double s = 0, uu = 0, vv = 0;
                for (int k = 0; k < 4; k++)
                {
                    uu += u[k, r % 3] * u[k, c];
                    if (k < 3) { s += u[r, k] * w[k] * v[c, k]; vv += v[k, r % 3] * v[k, c]; }
                }
                Near(a0[r, c], s, 1e-9); Near(r % 3 == c ? 1 : 0, uu, 1e-9); Near(r % 3 == c ? 1 : 0, vv, 1e-9);
            }
        }
    }
}
