using FUCore.Misc;
using FUCore.RhinoCommand;
using FUCore.Entity;
using FUMath;
using Grasshopper.Kernel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using System.Collections.Generic;
using Rhino.FileIO;

namespace EltaFen
{
    public abstract class Robot6D
    {
        public TrajectoryLines Traj;
        protected List<Rhino.Geometry.Point3d> trajPts;
        public SortedSet<int> IndexErrorRobotCommand;
        private static readonly object syncRoot = new object();
        protected int IndexMinForSim;

        protected double localPercent;
        #region Sim related

        #endregion


        #region private
        #region Excel Prmzh
        //Excel Param
        public abstract Transform GetToolTransformRawToTCP(Plane robotRoot, Angleof6Axis angleof6);
        public abstract List<Link> GetCurrentRobotToolGeoForPreview(Plane robotRoot, Angleof6Axis angleof6);
        public abstract Robot6D DuplicatePureRobot();
        protected internal abstract bool IsWristOverRoot(Angleof6Axis angleof6, double epsilonAngle);
        public abstract bool IsSingular(Angleof6Axis angleof6);
        protected internal abstract bool IsExtendArm(Angleof6Axis angleof6, double epsilongAngleInDegree);
        public abstract List<RobotCmd> GetFinalTCP(List<RobotCmd> robotCmds, bool IsManualMode);
        public abstract int GetRobotStateFromAngle(RobotCmd cmd);
        protected abstract JointCommand DefaultStartAnglePose(EAValue previousEAxisValue = null);
        public abstract Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool);
        public abstract Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool);
        public abstract Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool);
        public abstract Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane);
        internal abstract Plane GetFlangePlaneFromAngle(Angleof6Axis angleof6, Plane finalRootPlane);
        public abstract RobotCmd ConvertToCmd(RobotCmd rc, Robot6D robot);
        public abstract Matrix AutoTCPTransform(bool isPro);
        public abstract Transform FlangeInverse { get; }
        public abstract Angleof6Axis IKFromTramsform(Transform M, int? robotState);

        #endregion

        #region Axis base properties

        public Transform M_mm { get; set; }
        public RobotJoint S1 { get; set; }
        public RobotJoint S2 { get; set; }
        public RobotJoint S3 { get; set; }
        public RobotJoint S4 { get; set; }
        public RobotJoint S5 { get; set; }
        public RobotJoint S6 { get; set; }
        public Matrix RelativeTF_RootFrameToMassCenterFrame1_m { get; set; }
        public Matrix RelativeTF_MassCenterFrame1ToMassCenterFrame2_m { get; set; }
        public Matrix RelativeTF_MassCenterFrame2ToMassCenterFrame3_m { get; set; }
        public Matrix RelativeTF_MassCenterFrame3ToMassCenterFrame4_m { get; set; }
        public Matrix RelativeTF_MassCenterFrame4ToMassCenterFrame5_m { get; set; }
        public Matrix RelativeTF_MassCenterFrame5ToMassCenterFrame6_m { get; set; }
        public Matrix RelativeTF_MassCenterFrame6ToFlangeFrame_m { get; set; }
        public Matrix MassInertia_matrix1 { get; set; }
        public Matrix MassInertia_matrix2 { get; set; }
        public Matrix MassInertia_matrix3 { get; set; }
        public Matrix MassInertia_matrix4 { get; set; }
        public Matrix MassInertia_matrix5 { get; set; }
        public Matrix MassInertia_matrix6 { get; set; }
        #endregion
        #region Mesh Related
        #endregion
        public virtual void SetCurrentRobotGeoForPreview(Rhino.Geometry.Plane robotRoot, MyCore.Ang6ARad ang6R, ref Transform xx, ref Transform m1, ref Transform m2, ref Transform m3, ref Transform m4, ref Transform m5, ref Transform m6, ref Transform tsb)
        { }
        public virtual List<RobotCmdType> GetRobotCommandsForFileOutput()
        {
            return null;
        }

        public virtual ArmXD ConvertToArmXD()
        {
            return null;
        }

        /// <summary>
        /// Get initial default joint angle for all joints.
        /// </summary>
        public virtual List<double> GetInitialDefaultJointValue()
        {
            return null;
        }

        public virtual void SetCommandsForFile() { }
        public double SimBarNumber { get; set; } = 0;

        public virtual void SetTotalRealTCPPlaneList() { }

        public virtual void CopyCollideProxies(Robot6D sourceRobot) { }
        protected virtual Dictionary<string, double> GetPartLength()
        {
            return null;
        }
        protected virtual Dictionary<string, Interval> GetAngleLimit()
        {
            return null;
        }
        public virtual void JustPreviewTrajectory(IGH_PreviewArgs args, CoreSettingWithTrajColor coreSetting)
        { }
        public virtual void JustPreviewTrajectory(IGH_PreviewArgs args, bool isshowtraj)
        { }
        public virtual void MakeTrajectory(CoreSettingWithTrajColor coreSetting) { }
        public virtual void PreviewTrajectory(IGH_PreviewArgs args, bool isshwotraj) { }
        protected virtual int GetFirstPTPCmdIndex() { return 0; }
        public virtual void SetRobotAngState() { }
        public virtual void CalculateAll() { }

        #endregion private

        #region try
        public virtual List<RobotCmd> GetFullFillRobotState(List<RobotCmd> robotCmds) { return null; }

        #endregion


        #region Sim

        public virtual Dictionary<int, TimeAngle> GetDictionaryForAngle() { return null; }
        #endregion
        public virtual RobotSimState GetSimState(double simZero2One) { return null; }

        public virtual List<TimeAngle> GetListForAngle(List<RobotSimState> Rsss) { return null; }
        public virtual List<RobotSimState> GetSimStatesForGraph() { return null; }
        public virtual List<TimeEA> GetListForEA(List<RobotSimState> Rsss) { return null; }

        #region real total time related



        public virtual Plane GetRobotRootAffect(Plane originalRootPlane, MoveCommand rc)
        {
            return new Plane();
        }

        public virtual double GetTimeNeeded(RobotCmd previous, RobotCmd robotCmd) { return 0; }
        public virtual double TotalTime { get; private set; } = 0;
        public void SetTotalTime(double time)
        {
            this.TotalTime = time;
        }
        #endregion

        /// <summary>
        /// (2020-07/18) External mesh of this class.
        /// </summary>
        public virtual Mesh ExternalMesh { get; set; }

        /// <summary>
        /// (2020-07-18) 初始姿態的機器人狀態。
        /// </summary>
        public virtual int StartPoseRobotState { get; protected set; }
        public virtual List<RobotCmd> AddStartPoseToHead(List<RobotCmd> rc, EAValue eAxis) { return null; }
        /// <summary>
        /// (2020-07-18) 因為初始姿態命令的修改，一連串原本用Angleof6來運算機器狀態的分支都壞了(目前尚未發現其他分支有問題)，故特別將他拉出來一個方法，
        /// 要設定初始姿態的機器人狀態，請呼叫這個方法。
        /// </summary>
        public virtual void SetStartPoseRobotState() { }
        public virtual List<RobotCmd> AddSetToolAfterAngle(List<RobotCmd> rc) { return null; }
        public virtual List<RobotCmd> AddSetRootAfterSetTool(List<RobotCmd> rc, Plane rootplane) { return null; }
        public virtual List<RobotCmd> AddPTPBetweenAngAndLin(List<RobotCmd> rc) { return null; }
        public virtual List<RobotCmd> AddPTPBetweenAngAndLin(List<RobotCmd> rc, ref MoveCommand ptpCmd) { return null; }
        /// <summary>
        /// (2020-09-10) 以6軸機械手臂為基礎進行運算，其他軸的影響還沒計入，六軸到Flange的矩陣，Flange到別的軸是在SetCurrentRobotGeoForPreview方法裡計算。
        /// </summary>
        public virtual Transform WristToFlangeTransform { get { return new Transform(); } }
        public virtual List<RobotCmd> ConvertToCmdList(List<RobotCmd> rc) { return null; }

        /// <summary>
        /// (2020-08-08) This method should be accessed when each specific robot type is doing robot command conversion.
        /// </summary>
        public virtual List<RobotCmd> RobotCommands { get; set; }
        protected virtual List<RobotCmd> RobotCommandsForFile { get; set; }
        public virtual ExternalDevice ExternalAxisDevice { get; set; }
        public virtual List<EAValue> TotalEAxisValueList { get; set; }
        public virtual List<Plane> TotalRealRootPlaneList { get; set; }
        public virtual List<Plane> TotalRealTCPPlaneList { get; }
        public virtual WorkBase WorkBase { get; set; }
        public virtual Angleof6Axis GetModifiedAngleof6(Angleof6Axis rawAngleof6, Angleof6Axis previousAngleof6) { return null; }
        public virtual double GetNearestAngleForA6(Angleof6Axis nowRawAngleInRadius, Angleof6Axis previousAngleInRadius, Angleof6Axis modifiedAng, int angleIndex)
        {
            return 0;
        }
        public virtual double GetNearestAngle(double now, double pre, int angleIndex) { return 0; }

        public virtual RobotTool GetRobotCorrectedToolParam(RobotTool t)
        {
            return null;
        }
        public virtual Angleof6Axis GetAngleInRadiusElementFromTCP(Plane realRoot, Plane TCP, int? robotState)
        { return null; }
        public virtual Angleof6Axis GetFirstAngleInRadius(RobotTool toolparam, WorkBase workBase, List<Plane> robotRoots, List<RobotCmd> cmdForFile, int robotState)
        {
            return null;
        }

        public virtual Plane GetCurrentRootPlane(EAValue ea)
        {
            return new Plane();
        }
        public virtual bool IsEAOutOfLimit(EAValue eaValue) { return true; }


        public virtual List<Link> GetEAGeoForPreview() { return null; }

        public virtual List<int> GetIndexOfNanAngle() { return null; }

        public virtual List<int> GetIndexOfOutOfLimitAngle() { return null; }

        #region GetownData
        public virtual double a0 { get; set; }
        public virtual double alpha0 { get; set; }
        public virtual double d1 { get; set; }
        public virtual double a1 { get; set; }
        public virtual double alpha1 { get; set; }
        public virtual double d2 { get; set; }
        public virtual double a2 { get; set; }
        public virtual double alpha2 { get; set; }
        public virtual double d3 { get; set; }
        public virtual double a3 { get; set; }
        public virtual double alpha3 { get; set; }
        public virtual double d4 { get; set; }
        public virtual double a4 { get; set; }
        public virtual double alpha4 { get; set; }
        public virtual double d5 { get; set; }
        public virtual double a5 { get; set; }
        public virtual double alpha5 { get; set; }
        public virtual double d6 { get; set; }
        public virtual double flange { get; set; }
        #region Geomtery List
        public virtual List<Link> geo0 { get; set; }
        public virtual List<Link> geo1 { get; set; }
        public virtual List<Link> geo2 { get; set; }
        public virtual List<Link> geo3 { get; set; }
        public virtual List<Link> geo4 { get; set; }
        public virtual List<Link> geo5 { get; set; }
        public virtual List<Link> geo6 { get; set; }
        public virtual List<Link> CollideProxygeo0 { get; set; }
        public virtual List<Link> CollideProxygeo1 { get; set; }
        public virtual List<Link> CollideProxygeo2 { get; set; }
        public virtual List<Link> CollideProxygeo3 { get; set; }
        public virtual List<Link> CollideProxygeo4 { get; set; }
        public virtual List<Link> CollideProxygeo5 { get; set; }
        public virtual List<Link> CollideProxygeo6 { get; set; }


        #endregion

        #endregion

        /// <summary>
        /// {a1,a2,a3,a4,a5,t}
        /// </summary>
        public virtual MathCommon.Angleof6Limit Ang6Limit { get; set; }

        public virtual RobotSimState CurrentState { get; set; }


        public virtual LinkGroup Geo0 { get; }
        public virtual LinkGroup Geo1 { get; }
        public virtual LinkGroup Geo2 { get; }
        public virtual LinkGroup Geo3 { get; }
        public virtual LinkGroup Geo4 { get; }
        public virtual LinkGroup Geo5 { get; }
        public virtual LinkGroup Geo6 { get; }
        public virtual RobotTool Tool { get; set; }
        public abstract Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6);

        public virtual Dictionary<string, List<Link>> RobotWithToolMeshListForRender { get; set; }
        public virtual Dictionary<string, List<Link>> RobotWithToolMeshListForCollideTest { get; set; }
        public abstract Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6);
        public virtual bool IsExternalMeshCollide(Dictionary<string, List<Link>> robotmesh)
        {
            return true;
        }

        public virtual bool IsExternalMeshIntersection { get { return true; } }

        public virtual bool IsToolIntersection { get { return true; } }
        public virtual bool IsToolCollide(Dictionary<string, List<Link>> kvrobotmeshCollideProxy)
        {
            return true;
        }

        public virtual Transform A6ToFlangleTransform { get; }

        public Robot6D()
        {
        }

        ///Create Methods
        ///
        public abstract void WriteFile(string Path, bool doFile);

        public abstract void PreviewRobot(IGH_PreviewArgs args);
    }
}
