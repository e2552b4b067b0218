/*
 * A revolute joint: an axis direction plus a point on that axis, with optional limits. Transform
 * rotates the direction and moves the point in place, then returns the same object. DeepCopy and
 * GetTransformed give independent copies.
 */
using MyMath;
using System;
using static EltaFen.Robot6D;

namespace EltaFen
{
    public class RotationJoint : RobotJoint
    {
        private RotationJoint(MyMath.Vec3f norm_omg_rad_s, MyMath.Vec3f rot_center_pos_m, float bottomLimit, float upLimit)
            : base(norm_omg_rad_s, rot_center_pos_m, MyMath.Vec3f.Zero, bottomLimit, upLimit)
        {
        }

        /// <summary>
        /// Both limits default to NaN when not given.
        /// </summary>
        public static RotationJoint Create(MyMath.Vec3f norm_omg_rad_s, MyMath.Vec3f rot_center_pos_m,
            float bottomLimit = float.NaN, float upLimit = float.NaN)
        {
            return new RotationJoint(norm_omg_rad_s, rot_center_pos_m, bottomLimit, upLimit);
        }

        public override RobotJoint DeepCopy()
        {
            return new RotationJoint(TwistJoint.Norm_Omg_rad_s, Zero_pt_m, Bottomlimit_mm_deg, Uplimit_mm_deg);
        }

        [Obsolete]
        public override RobotJoint GetTransformed(MyMath.RigidTransform rigidTF)
        {
            return DeepCopy().Transform(rigidTF);
        }

        public override RobotJoint Transform(MyMath.RigidTransform rigidTF_m)
        {
            // Only the rotation part turns the direction, which is then renormalised; translation
            // has no effect on an axis direction.
            TwistJoint = new Twist((new Mat3x3(rigidTF_m.Rotation) * TwistJoint.Norm_Omg_rad_s).Normalized(), MyMath.Vec3f.Zero);
            Zero_pt_m = rigidTF_m * Zero_pt_m;
            // Axis is recomputed from the new direction so that it stays consistent with the
            // twist.
            Axis = MainAxis(TwistJoint.Norm_Omg_rad_s);
            return this;
        }

        public override string ToString()
        {
            return $"[RotationJoint][Axis:{Axis} {Omg_rad_s}][Point_m:{Zero_pt_m}][Limit_deg:{Bottomlimit_mm_deg}, {Uplimit_mm_deg}]";
        }

    }
}
