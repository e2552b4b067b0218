using Grasshopper.Kernel;
using Newtonsoft.Json;
using Rhino.Geometry;
using MyCore;
using Plane = Rhino.Geometry.Plane;
using Point3d = Rhino.Geometry.Point3d;
using Vector3d = Rhino.Geometry.Vector3d;
using System.Collections.Generic;
using System.IO;
using MathNet.Numerics;
using MyMath;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// UR机器人继承Robot6D,实现UR机器人方法
    /// </summary>
    public class RobotUR : Robot6D
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<double> GetInitialDefaultJointValue()
        {
            return default;
        }

        /// <summary>
        /// 是否是奇异角度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsSingular(Angleof6Axis angleof6)
        {
            return true;
        }

        /// <summary>
        /// 机械臂是否伸展开,快要达到边界时为伸展到末尾了
        /// </summary>
        /// <param name="angleof6"></param>是否在超出机器人所能到达范围的附近
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool IsExtendArm(Angleof6Axis angleof6, double epsilongAngleInDegree)
        {
            return true;
        }

        /// <summary>
        /// 机械臂腕部点(腕关节6点或5点位移位置,视不同机器人而定,UR类是指腕关节的腕关节5点)是否超过底部点为7点直线,判断超过为保守估计,要超过腕关节点位置,同时腕关节点的角度小于90
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool IsWristOverRoot(Angleof6Axis angleof6, double epsilonAngleInDegree)
        {
            return true;
        }

        /// <summary>
        /// 根据角度得到 Rootplane ,逆向 7轴法+G-M.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Plane GetFlangePlaneFromAngle(Angleof6Axis angleof6, Plane finalRootPlane)
        {
            return default;
        }

        /// <summary>
        /// 根据角度AngleOf6得到 Flange Plane ,正向量解UR机器人
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
        {
            return default;
        }

        //UR的逆向IK解有2组
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Transform Tftool)
        {
            return default;
        }

        //UR的逆向IK解有2组，考虑到0度角和-180度角不同，000和180-180-180是2个机构角度，
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Plane GetTestTCPFromAngle(Angleof6Axis angleof6)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Plane GetFlangePlaneFromAngle(RobotCmd robotCmd, Angleof6Axis angleof6, Plane finalRootPlane)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override JointCommand DefaultStartAnglePose(EAValue previousEAxisValue = null)
        {
            return default;
        }

        //获取从6到flange的绝对变换
        public override Transform WristToFlangeTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default; }
        }

        /// <summary>
        /// 获得机器人最终的TCP点的JointCommand数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<RobotCmd> GetFinalTCP(List<RobotCmd> robotCmds, bool IsManualMode)
        {
            return default;
        }

        //获取6到flange的相对变换,旋转6轴不影响旋转
        public override Transform A6ToFlangleTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default; }
        }

        /// <summary>
        /// 获取自动计算的TCP工具坐标,由于机器人库存在误差,TCP计算应该根据单位变换计算到达某姿态的角度1与单位姿态的角度2的差值,以此为依据调整TCP,不过官方demo没有这样精密,用了轻便的transform解决方案.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Matrix AutoTCPTransform(bool isPro)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RobotUR(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit, Matrix m01, Matrix m12, Matrix m23, Matrix m34, Matrix m45, Matrix m56, Matrix m6f, List<double> gim1, List<double> gim2, List<double> gim3, List<double> gim4, List<double> gim5, List<double> gim6)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RobotUR(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
        {
        }

        /// <summary>
        /// 输入设置当前的工具接口至选择的工具接口对应的参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RobotTool GetRobotCorrectedToolParam(RobotTool t)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Angleof6Axis GetTestAngleInRadiusElementFromTCP(Plane TCP, int? robotState)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetRobotStateFromAngle(RobotCmd cmd)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void UpdateJointFromMove(JointCommand ac, MoveCommand mc)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void UpdateMoveFromPrevious(MoveCommand oldc, MoveCommand mc)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetRobotAngState()
        {

        }

        public override Transform FlangeInverse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Angleof6Axis IKFromTramsform(Transform M, int? robotState)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RobotCmd ConvertToCmd(RobotCmd rc, Robot6D robot)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Transform GetToolTransformRawToTCP(Plane robotRoot, Angleof6Axis angleof6)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<Link> GetCurrentRobotToolGeoForPreview(Plane robotRoot, Angleof6Axis angleof6)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteFile(string Path, bool doFile)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PreviewRobot(IGH_PreviewArgs args)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Robot6D DuplicatePureRobot()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }
}
