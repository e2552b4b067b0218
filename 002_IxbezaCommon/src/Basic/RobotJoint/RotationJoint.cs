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

        public static RotationJoint Create(MyMath.Vec3f norm_omg_rad_s, MyMath.Vec3f rot_center_pos_m,
            float bottomLimit = float.NaN, float upLimit = float.NaN)
        {
            return null;
        }

        public override RobotJoint DeepCopy()
        {
            return null;
        }

        [Obsolete]
        public override RobotJoint GetTransformed(MyMath.RigidTransform rigidTF)
        {
            return null;
        }

        public override RobotJoint Transform(MyMath.RigidTransform rigidTF_m)
        {
            return null;
        }

    }
}
