/*
 * Models a six-axis serial robot whose kinematics, preview and collision geometry, file output and
 * text form are all handed to static helpers in RobotKUKAConst together with this instance.
 * GetFinalTCP prepares a command list in order: each command takes its state and angles from the
 * one before it, then gets its world TCP at full progress. AutoTCPTransform builds a rotation plus
 * an offset from the base-class planes TFw0 and T0Flange. GetRobotCorrectedToolParam combines that
 * result with the TFw0 plane to rewrite a tool's position and rotations. InitSet holds a
 * RobotKUKAIniSet given at construction.
 */
using FUCore;
using FUCore.Enums;
using FUCore.FUException;
using Grasshopper.Kernel;
using MyMath;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.IO;

namespace EltaFen
{
    public class RobotKUKA : Robot6D
    {
        /// <summary>
        /// Set by the constructors that take an iniSet. DuplicatePureRobot hands this same object
        /// to the copy, so changes made through either robot show in both.
        /// </summary>
        public RobotKUKAIniSet InitSet;

        public override bool IsSingular(Angleof6Axis angleof6)
        {
            return true;
        }

        /// <summary>
        /// A new list is built on each call, so callers may change it without affecting later
        /// calls. The six entries are for joints one to six: 0, -90, 90, 0, 0, 0.
        /// </summary>
        public override List<double> GetInitialDefaultJointValue()
        {
            return new List<double> { 0, -90, 90, 0, 0, 0 };
        }


        protected internal override bool IsWristOverRoot(Angleof6Axis angleof6, double epsilonAngle)
        {
            return true;
        }

        protected internal override bool IsExtendArm(Angleof6Axis angleof6, double epsilonAngle)
        {
            return true;
        }
        /// <summary>
        /// Reads the angles already stored on the command, so the result reflects whatever
        /// SetRobotStateAndAngleof6 or a converter last put there.
        /// </summary>
        public override int GetRobotStateFromAngle(RobotCmd cmd)
        {
            return RobotKUKAConst.GetRobotStateFromAngle(cmd.Angle1To6_rad, this);
        }

        #region 是否可以到达

        #region 计算关节点顶点坐标
        /// <summary>
        /// 根据角度,计算当前末端位置
        /// 不考虑根部放置坐标系变换
        /// 不根据末端插值到根部
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="finalRootPlane"></param>
        /// <returns></returns>
        public override Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
        {
            return RobotKUKAConst.GetTCPPositionFromAngle(angleof6, finalRootPlane, this, TFtool);
        }

        /// <summary>
        /// 根据角度,计算当前末端位置
        /// 不考虑根部放置坐标系变换
        /// 不根据末端插值到根部
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="finalRootPlane"></param>
        /// <returns></returns>
        public override Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform Tftool)
        {
            return RobotKUKAConst.GetTCPFromAngle(angleof6, finalRootPlane, this, Tftool);
        }

        /// <summary>
        /// Gives the flange plane with no tool applied; RobotCmd.GetTCPOriginRobotCmd uses it to
        /// place the wrist rather than the tool tip.
        /// </summary>
        internal override Plane GetFlangePlaneFromAngle(Angleof6Axis angleof6, Plane finalRootPlane)
        {
            return RobotKUKAConst.GetFlangeFromAngle(angleof6, finalRootPlane, this);
        }

        /// <summary>
        /// 根据角度,计算当前末端位置 并根据传入的工具 转化到TCP
        /// 不考虑根部放置坐标系变换
        /// 不根据末端插值到根部
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="finalRootPlane"></param>
        /// <returns></returns>
        public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Transform Tftool)
        {
            return RobotKUKAConst.GetTCPFromAngles(angleof6, finalRootPlane, this, Tftool);
        }

        /// <summary>
        /// 根据角度,计算当前末端位置 
        /// 不考虑External Axis
        /// 不考虑根部放置坐标系变换
        /// 不根据末端插值到根部(指的是 计算顶点坐标 每个顶点的Plane位置都是末端位置-是为了可视化折线而已 实际路径的时候都是末端位置Output出来的)
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="finalRootPlane"></param>
        /// <returns></returns>
        public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane)
        {
            // Unlike the overload above, this one passes no tool transform to RobotKUKAConst.
            return RobotKUKAConst.GetTCPFromAngles(angleof6, finalRootPlane, this);
        }

        #endregion

        /// <summary>
        /// 预处理 将Robot、RobotCmd 等进行srand融合变换
        /// </summary>
        /// <returns></returns>
        public override List<RobotCmd> GetFinalTCP(List<RobotCmd> robotCmds, bool IsManualMode)
        {
            RobotCmd preCmd = null;
            int count = 0;
            // Commands are handled in list order and each depends on the previous one, so
            // reordering the list before this call changes the results. An empty list comes back
            // unchanged.
            foreach (var cmd in robotCmds)
            {
                // In automatic mode an external-axis move stops the whole pass with a
                // CoreException, and the commands before it stay updated.
                if (IsManualMode == false && cmd is RobotKUKAEAMoveCmd)
                {
                    throw new CoreException("Robot " + FUCoreEnum.环境.ParentRootDirRel + " does not accept eAxis, please set up the env before running.");
                }
                // The first command has no predecessor, so it is paired with itself and, under the
                // base SetRobotStateAndAngleof6, keeps its own state and angles.
                if (count == 0)
                {
                    preCmd = cmd;
                }
                cmd.SetRobotStateAndAngleof6(preCmd);
                // Must come after the state copy above, because the TCP is computed from the
                // command's RobotState and ExternalAxis at full progress (local percent 1).
                cmd.RealTCP = GetTCPByLocalPercent(cmd, 1, cmd.RobotState, cmd.ExternalAxis);

                Angleof6Axis angle = cmd.GetAngle(cmd.RobotState);

                // A move command whose angles equal Angleof6Axis.Zero only triggers a printed
                // warning; it stays in the list.
                if (angle.Equals(Angleof6Axis.Zero) && cmd is RobotKUKAMoveCmd)
                {
                    RhinoApp.WriteLine("warning: Robot move to zero angle! " + cmd.FromRobot.Name + " It's risk to control robot.");
                }

                preCmd = cmd;
                count++;
            }
            // The same list is returned, with its commands changed in place.
            return robotCmds;
        }
        #endregion

        public override Transform WristToFlangeTransform
        {
            get
            {
                return RobotKUKAConst.GetWristToFlanleTransform();
            }
        }

        public override Transform A6ToFlangleTransform
        {
            get
            {
                return RobotKUKAConst.GetA6ToFlangleTransform();
            }
        }

        public override Matrix AutoTCPTransform(bool isPro)
        {
            // Compares the Y axis of TFw0 with the X axis of T0Flange. When the two are parallel
            // or opposite, their dot product lies within EpsilonDegree of 1 or -1, and only a
            // message is printed before the method continues.
            Vector3d Flangexin = TFw0.YAxis;
            Vector3d FlangeX0 = T0Flange.XAxis;
            double epslion = RobotKUKAConst.EpsilonDegree;
            double dotValue = Flangexin * FlangeX0;
            if ((Math.Abs(dotValue - 1) < epslion) || (Math.Abs(dotValue + 1) < epslion))
            {
                RhinoApp.WriteLine("Plane set up not correctly");
            }
            // The angle between the two vectors in degrees, snapped to exactly 0 when Core.Maths
            // treats it as equal to 0.
            double AngleTest = RhinoMath.ToDegrees(Vector3d.VectorAngle(Flangexin, FlangeX0));
            AngleTest = Core.Maths.IsDoubleEqualTo(AngleTest, 0) ? 0 : AngleTest;
            if (isPro)
            {
                RhinoApp.Write("\nFlangexin(" + Flangexin.ToString());
                RhinoApp.Write("  Angle:" + Vector3d.VectorAngle(Flangexin, FlangeX0));
                RhinoApp.Write("-x0:(" + FlangeX0.ToString() + ")\n");
            }
            // The rotation turns by half a turn plus that angle about the vectors' common normal
            // through the origin. For perpendicular vectors, 90 degrees gives π + π/2 = 3π/2
            // radians.
            var axis = Vector3d.CrossProduct(FlangeX0, Flangexin);
            //执行空间旋转操作
            var R = Transform.Rotation(Math.PI + AngleTest * MathF.DegreeToRadian, axis,
                new Point3d(0, 0, 0));

            Transform Tool_Local = FMatrix.Identity();

            Tool_Local = R * Tool_Local;
           
            // The translation column takes the raw components of the TFw0 Y axis, so the result
            // rotates and then offsets by that vector.
            Tool_Local.M03 = Flangexin[0];
            Tool_Local.M13 = Flangexin[1];
            Tool_Local.M23 = Flangexin[2];
            Tool_Local.M33 = 1;
            if (isPro)
            {
                RhinoApp.WriteLine("-T_R:");
                RhinoApp.WriteLine(Tool_Local.ToString());
            }
            return new Matrix(Tool_Local);
        }

        public override RobotTool GetRobotCorrectedToolParam(RobotTool t)
        {
            if (t == null)
            {
                t = new RobotTool(nameof(RobotTool), 0, 0, 0, 0, 0, 0);
            }
            // Plane is a value type, so normalizing these axes changes only this local copy, not
            // TFw0.
            var TFW = TFw0;
            TFW.XAxis = TFW.XAxis * (1 / TFW.XAxis.Length);
            TFW.YAxis = TFW.YAxis * (1 / TFW.YAxis.Length);
            TFW.ZAxis = TFW.ZAxis * (1 / TFW.ZAxis.Length);

            // Maps the normalized TFw0 plane onto world XY.
            var deltaT = Transform.PlaneToPlane(TFW, Plane.WorldXY);

            nosState = t.RobotState;
            var rotM = this.AutoTCPTransform(false);
            var rotT = Transform.Identity;
            // Copies the 4x4 entries of the Matrix into a Transform so it can be multiplied with
            // deltaT below.
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    rotT[row, col] = rotM[row, col];
                }
            }

            Transform tool = rotT * deltaT;

            // The translation of the combined transform is scaled by 1000, so an offset of 0.12
            // becomes 120.
            t.TCPPosX = tool.M03 * 1000;
            t.TCPPosY = tool.M13 * 1000;
            t.TCPPosZ = tool.M23 * 1000;

            // The tool's previous rotations are read in degrees and turned into radians before
            // they are overwritten below.
            var rotZ = RhinoMath.ToRadians(t.RotZ);
            var rotY = RhinoMath.ToRadians(t.RotY);
            var rotX = RhinoMath.ToRadians(t.RotX);

            // The new rotations come from rotT alone, not from the combined transform, and each
            // has the old value subtracted. A roll of 90 degrees with an old RotX of 30 gives 60.
            rotT.GetYawPitchRoll(out double yaw, out double pitch, out double roll);
            t.RotX = RhinoMath.ToDegrees(roll - rotX);
            t.RotY = RhinoMath.ToDegrees(pitch - rotY);
            t.RotZ = RhinoMath.ToDegrees(yaw - rotZ);

            // The tool object passed in is changed and returned; a null argument yields a new tool
            // built from zeros.
            return t;
        }

        #region 和机器人指令相关的计算


        public override Transform FlangeInverse
        {
            get { return RobotKUKAConst.GetFlangeInverse(); }
        }

        /// <summary>
        /// robotState may be null and is passed on unchanged.
        /// </summary>
        public override Angleof6Axis IKFromTramsform(Transform M, int? robotState)
        {
            return RobotKUKAConst.IKFromTramsform(M, this, robotState );
        }



        public override RobotCmd ConvertToCmd(RobotCmd rc, Robot6D robot)
        {
            return RobotKUKAMoveCmd.Convert(rc, robot);
        }

        #endregion
        /// <summary>
        /// previousEAxisValue defaults to null and is passed on to RobotKUKAConst as is.
        /// </summary>
        protected override JointCommand DefaultStartAnglePose(EAValue previousEAxisValue = null)
        {
            return RobotKUKAConst.DefaultStartAnglePose(this,previousEAxisValue);
        }

        #region 显示各关节Link 供机械手定义内部各关节位置显示
        public override List<Link> GetCurrentRobotToolGeoForPreview(Plane robotRoot, Angleof6Axis angleof6)
        {
            return RobotKUKAConst.GetCurrentRobotToolGeoForPreview(this, robotRoot, angleof6);
        }

        public override Transform GetToolTransformRawToTCP(Plane robotRoot, Angleof6Axis angleof6)
        {

            return RobotKUKAConst.GetToolTransformRawToTCP(this, robotRoot, angleof6);
        }

        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return RobotKUKAConst.GetCurrentRobotGeoForCollideTest(this,toolParam, robotRoot, angleof6);
        }
        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return RobotKUKAConst.GetCurrentRobotGeoForPreview(this, toolParam,robotRoot, angleof6);
        }
        #endregion



        #region RobotKUKA相关的文件和程序的生成

        public override void WriteFile(string Path, bool doFile)
        {
            RobotKUKAConst.WriteFile(Path, this, doFile);
        }

        public override string ToString()
        {
            return RobotKUKAConst.ToString(this);
        }
        #endregion

        #region 构造方法
        public RobotKUKA()
        {
            base.Name = "KUKA";
        }

        /// <summary>
        /// This form also takes the collision lists CPG0 to CPG6, which go to the base alongside G0
        /// to G6.
        /// </summary>
        public RobotKUKA(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6,List<Link> CPG0, List<Link> CPG1, List<Link> CPG2, List<Link> CPG3, List<Link> CPG4, List<Link> CPG5, List<Link> CPG6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit, RobotKUKAIniSet iniSet)
           : base(G0, G1, G2, G3, G4, G5, G6, CPG0, CPG1, CPG2, CPG3, CPG4, CPG5, CPG6, robotPartLength, AngleLimit)
        {
            InitSet = iniSet;
            base.Name = "KUKA";
        }

        /// <summary>
        /// This form gives the base no CPG lists.
        /// </summary>
        public RobotKUKA(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3,
            List<Link> G4, List<Link> G5, List<Link> G6, 
            Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit, RobotKUKAIniSet iniSet)
            :
            base(G0, G1, G2, G3, G4, G5, G6, robotPartLength, AngleLimit)
        {
            InitSet = iniSet;
            base.Name = "KUKA";//必须有名字
        }

        #endregion

        #region 预览机器手

        public override void PreviewRobot(IGH_PreviewArgs args)
        {
            base.PreviewRobot(args);
        }
        #endregion


        /// <summary>
        /// 对克隆方法进行实现  该方法只是复制Robot中的RobotDataHelper数据信息
        /// </summary>
        /// <returns></returns>
        public override Robot6D DuplicatePureRobot()
        {
            // Geometry comes from the clone getters. RobotPartLength and AngleLimit are passed as
            // their getters return them, and InitSet is the same object.
            return new RobotKUKA(this.G0Clone, this.G1Clone, this.G2Clone, this.G3Clone, this.G4Clone, this.G5Clone
               , this.G6Clone, this.CPG0Clone, this.CPG1Clone, this.CPG2Clone, this.CPG3Clone, this.CPG4Clone, this.CPG5Clone
               , this.CPG6Clone, this.RobotPartLength, this.AngleLimit, InitSet);
        }

    }
}
