using FUCore;
using MyCore;
using MyMath;
using System;

namespace EltaFen
{
    /// <summary>
    /// 适用于串联Robot的Joint<br />
    /// </summary>
    /// <remarks>
    /// 继承时需要添加ToString();
    /// </remarks>
    public abstract class RobotJoint
    {
        private Twist m_TwistJoing;
        private Vec3f m_ZeroPt;
        /// <summary>
        /// These default to ±180. Only the constructor can replace them, and only with arguments
        /// that are not NaN.
        /// </summary>
        private readonly Single m_BottomMMDEGLimit = -180;
        private readonly Single m_UPMMDEGLimit = 180;

        public abstract RobotJoint DeepCopy();

        /// <summary>
        /// copy current RobotJoint and transform the TF_M
        /// </summary>
        /// <param name="rigidTF_m"></param>
        /// <returns></returns>
        public abstract RobotJoint GetTransformed(RigidTransform rigidTF_m);

        /// <summary>
        /// transform the current robotJoint
        /// </summary>
        /// <param name="rigidTF_m"></param>
        /// <returns></returns>
        public abstract RobotJoint Transform(RigidTransform rigidTF_m);

        /// <summary>
        /// 获取关节的螺旋运动Twist
        /// </summary>
        /// <returns></returns>
        public Twist TwistJoint
        {
            get
            {
                return m_TwistJoing;
            }
            protected set { m_TwistJoing = value; }
        }

        /// <summary>
        /// 标准角速度(rd/s)
        /// </summary>
        /// <returns>
        /// 返回角速度
        /// </returns>
        public Vec3f Omg_rad_s
        {
            get { return m_TwistJoing.Omg_rad_s; }
        }

        /// <summary>
        /// 标准线速度(m/s),(线速度)
        /// </summary>
        /// <returns>
        /// 返回线速度
        /// </returns>
        public Vec3f Vel_m_s
        {
            get { return m_TwistJoing.Vel_m_s; }
        }

        /// <summary>
        /// 零点位置(m)
        /// </summary>
        /// <value>The m_0point m.</value>
        public Vec3f Zero_pt_m
        {
            get { return m_ZeroPt; }
            protected set { m_ZeroPt = value; }
        }

        /// <summary>
        /// 关节类型：转动或移动
        /// </summary>
        public JointType Type { get; protected set; }

        /// <summary>
        /// 关节方向的主轴
        /// </summary>
        public Axis Axis { get; protected set; }

        public Single Bottomlimit_mm_deg
        {
            get { return m_BottomMMDEGLimit; }
        }

        public Single Uplimit_mm_deg
        {
            get { return m_UPMMDEGLimit; }
        }

        /// <summary>
        /// 根据关节零点，关节方向和线速度进行构造
        /// </summary>
        /// <param name="norm_omg_rad_s">标准角速度</param>
        /// <param name="zero_pt_m">零点位置</param>
        /// <param name="norm_vel_m_s">线速度</param>
        /// <param name="bottomlimit_mm_deg">(Optional) 到达限位时，显示在UI上的数据</param>
        /// <param name="uplimit_mm_deg">(Optional) 到达限位时，显示在UI上的数据</param>
        /// <remarks></remarks>
        public RobotJoint(Vec3f norm_omg_rad_s, Vec3f zero_pt_m, Vec3f norm_vel_m_s,
            Single bottomlimit_mm_deg = Single.NaN, Single uplimit_mm_deg= Single.NaN)
        {
            // Exactly one of the angular and linear vectors must be nonzero. Both zero, or both
            // nonzero, throws.
            if (norm_omg_rad_s == Vec3f.Zero && norm_vel_m_s == Vec3f.Zero)
            { throw new ArgumentException("An illegal joint setup."); }
            if (norm_omg_rad_s != Vec3f.Zero & norm_vel_m_s != Vec3f.Zero)
            { throw new ArgumentException("An illegal joint setup."); }
            m_TwistJoing = new Twist(norm_omg_rad_s, norm_vel_m_s);
            // The nonzero vector gives the direction, and a nonzero angular vector makes the joint
            // revolute.
            var dir = norm_omg_rad_s != Vec3f.Zero ? norm_omg_rad_s : norm_vel_m_s;
            this.Type = norm_omg_rad_s != Vec3f.Zero ? JointType.Revolute : JointType.Prismatic;
            this.Axis = MainAxis(dir);
            this.Zero_pt_m = zero_pt_m;
            // NaN, the default argument, keeps the ±180 limit.
            if (!Single.IsNaN(bottomlimit_mm_deg)) m_BottomMMDEGLimit = bottomlimit_mm_deg;
            if (!Single.IsNaN(uplimit_mm_deg)) m_UPMMDEGLimit = uplimit_mm_deg;
        }

        /// <summary>
        /// The main axis nearest to a direction.
        /// </summary>
        protected static Axis MainAxis(Vec3f dir)
        {
            // Sign is ignored and ties go to X, then Y. For example, (1,1,0) gives k_x and
            // (0,-2,2) gives k_y.
            return Math.Abs(dir.X) >= Math.Abs(dir.Y) && Math.Abs(dir.X) >= Math.Abs(dir.Z) ? Axis.k_x : Math.Abs(dir.Y) >= Math.Abs(dir.Z) ? Axis.k_y : Axis.k_z;
        }

        public override string ToString()
        {
            return null;
        }
    }
}
