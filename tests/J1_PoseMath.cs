/*
 * Checks the MyMath pose and rotation routines: XYZABC poses to frames and back, Euler ZYX and XYZ
 * angles through their matrices at and near gimbal lock, relative transforms between frames,
 * Mat3x3 inverse and determinant, axis-angle wrapping through a quaternion, and the Craig DH
 * matrix against one written out by hand. Near compares within an absolute tolerance, and
 * SameRotation compares the top three rows of two RigidTransforms.
 */
using System;
using MyMath;
using Xunit;

namespace Tests
{
    public class J1_PoseMath
    {
        static void Near(double expected, double actual, double tol = 1e-3) => Assert.InRange(actual, expected - tol, expected + tol);

        /// <summary>
        /// Column 3 holds the translation, with entries up to a few hundred here, so it gets 1e-2
        /// while the rotation entries, which lie in [−1, 1], use tol.
        /// </summary>
        static void SameRotation(RigidTransform a, RigidTransform b, double tol = 1e-4)
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    Near(a.M[i, j], b.M[i, j], j == 3 ? 1e-2 : tol);
        }

        [Fact]
        public void XYZABC_pose_goes_to_a_frame_and_back()
        {
            var pose = new Pos_XYZ_Euler_ZYX(100, 200, 300, new Euler_ZYX_deg(30, -20, 45));
            var frame = MathLib.XYZABCToFrame(pose);
            var back = MathLib.FrameToXYZABC(frame);
            Near(100, back.X, 1e-2); Near(200, back.Y, 1e-2); Near(300, back.Z, 1e-2);
            Near(30, back.EularAngle.A_deg); Near(-20, back.EularAngle.B_deg); Near(45, back.EularAngle.C_deg);
            // The direct pose-to-RigidTransform route must match the matrix of the frame built
            // from the same pose.
            SameRotation(MathLib.XYZABCToRigidTF(pose), frame.GetTFRigid());
        }

        [Theory]
        [InlineData(30, -20, 45)]
        [InlineData(10, 0, 20)]
        [InlineData(-120, 60, -170)]
        [InlineData(30, 90, 0)]
        [InlineData(0, 0, 90)]
        public void Euler_angles_round_trip_through_their_matrix(float a, float b, float c)
        {
            // In the case (30, 90, 0), B = 90 makes the matrix fix only a combination of A and C;
            // the expected split back is the one with C = 0.
            var zyx = new Euler_ZYX_deg(new Euler_ZYX_deg(a, b, c).RigidTF);
            Near(a, zyx.A_deg); Near(b, zyx.B_deg); Near(c, zyx.C_deg);
            var xyz = new Euler_XYZ_deg(new Euler_XYZ_deg(a, b, c).RigidTF);
            Near(a, xyz.A_deg); Near(b, xyz.B_deg); Near(c, xyz.C_deg);
            foreach (var order in new[] { EulerAngleOrder.XYZ, EulerAngleOrder.ZYX })
            {
                // The generic EulerAngle with an explicit order must reproduce the same angles as
                // the dedicated types.
                var e = new EulerAngle(new EulerAngle(a, b, c, order).RigidTF, order);
                Near(a, e.A_deg); Near(b, e.B_deg); Near(c, e.C_deg);
            }
        }

        [Fact]
        public void Near_gimbal_lock_the_rotation_is_kept()
        {
            // At B = 89.9 the recovered angles may drift, so only the rebuilt matrix is compared,
            // within 2e-3.
            var tf = new Euler_ZYX_deg(30, 89.9, 10).RigidTF;
            SameRotation(tf, new Euler_ZYX_deg(tf).RigidTF, 2e-3);
            var txyz = new Euler_XYZ_deg(30, 89.9, 10).RigidTF;
            SameRotation(txyz, new Euler_XYZ_deg(txyz).RigidTF, 2e-3);
        }

        [Fact]
        public void Euler_XYZ_is_rotation_about_x_then_y_then_z_of_the_moving_frame()
        {
            var m = new Euler_XYZ_deg(90, 0, 0).RigidTF;
            // 90 deg about x: y axis goes to z
            Near(0, m.M[0, 1], 1e-6); Near(0, m.M[1, 1], 1e-6); Near(1, m.M[2, 1], 1e-6);
            // A 90 degree turn about z sends x to y, so M[1, 0] is 1.
            var n = new Euler_XYZ_deg(0, 0, 90).RigidTF;
            Near(1, n.M[1, 0], 1e-6);
        }

        [Fact]
        public void Frame_transform_and_rigid_tf_between_frames()
        {
            var f1 = MathLib.XYZABCToFrame(new Pos_XYZ_Euler_ZYX(10, 20, 30, new Euler_ZYX_deg(10, 20, 30)));
            var f2 = MathLib.XYZABCToFrame(new Pos_XYZ_Euler_ZYX(-50, 5, 70, new Euler_ZYX_deg(-60, 15, 100)));
            // TFRigidOfFrame(f1, f2) is expected to carry f1 onto f2.
            var moved = f1.Transform(MathLib.TFRigidOfFrame(f1, f2));
            SameRotation(f2.GetTFRigid(), moved.GetTFRigid());
            // Moving the identity frame by f2's matrix puts its origin at f2's position (−50, 5,
            // 70).
            var pt = new Frame(new RigidTransform()).Transform(f2.GetTFRigid()).Origin;
            Near(-50, pt.X, 1e-3); Near(5, pt.Y, 1e-3); Near(70, pt.Z, 1e-3);
        }

        [Fact]
        public void Mat3x3_inverse_and_determinant()
        {
            var m = new Mat3x3(new float[,] { { 2, -1, 0.5f }, { 1, 3, -2 }, { 0.5f, 4, 1 } });
            var id = m.GetInverse() * m;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Near(i == j ? 1 : 0, id[i, j], 1e-5);
            // A matrix built from an axis-angle quaternion is a rotation, so its determinant is 1,
            // even though the axis (1, 2, 3) is not of unit length.
            Near(1, new Mat3x3(new Axis_Angle_rad(new Vec3f(1, 2, 3), 1.1f).GetQuat()).Det(), 1e-5);
        }

        [Fact]
        public void Axis_angle_wraps_and_goes_through_a_quaternion()
        {
            // With axis length 2 and angle 1.5π, the stored axis has Z = 1 and the angle wraps to
            // 1.5π − 2π = −π/2.
            var aa = new Axis_Angle_rad(new Vec3f(0, 0, 2), (float)(1.5 * Math.PI));
            Near(-Math.PI / 2, aa.Angle_rad, 1e-6);
            Near(1, aa.Axis.Z, 1e-6);
            // A quaternion round trip can flip the signs of both axis and angle, so the products
            // axis × angle are compared instead.
            var back = new Axis_Angle_rad(aa.GetQuat());
            // the same rotation: axis * angle agrees
            Near(aa.Axis.Z * aa.Angle_rad, back.Axis.Z * back.Angle_rad, 1e-5);
            Near(0, back.Axis.X * back.Angle_rad, 1e-6);
            // The identity quaternion gives angle 0, and axis X = 1 is expected back.
            var zero = new Axis_Angle_rad(new Quat(0, 0, 0, 1));
            Near(0, zero.Angle_rad); Near(1, zero.Axis.X);
        }

        [Fact]
        public void DH_transform_is_Craigs_modified_convention()
        {
            float a = 25, alpha = -60, d = 120, theta = 35;
            var t = MathLib.CreateDHTransformCraig(a, alpha, d, theta);
            // Craig: RotX(alpha) * TransX(a) * RotZ(theta) * TransZ(d)
            double ca = Math.Cos(alpha * Math.PI / 180), sa = Math.Sin(alpha * Math.PI / 180);
            double ct = Math.Cos(theta * Math.PI / 180), st = Math.Sin(theta * Math.PI / 180);
            // Written out as RotX(alpha)·TransX(a)·RotZ(theta)·TransZ(d); with a = 25, alpha = −60
            // and d = 120, the translation column is (25, −sin(−60°)·120 ≈ 103.92, cos(−60°)·120 =
            // 60).
            double[,] e = {
                { ct, -st, 0, a },
                { st * ca, ct * ca, -sa, -sa * d },
                { st * sa, ct * sa, ca, ca * d },
                { 0, 0, 0, 1 } };
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    Near(e[i, j], t.M[i, j], 1e-4);
        }
    }
}
