using FUCore;
using MathNet.Numerics.LinearAlgebra;
using MyCore;
using MyMath;
using Newtonsoft.Json;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace EltaFen
{
    /// <summary>
    /// 每一个机器人的码垛指令都需要继承下面的类
    /// </summary>
    public abstract class RobotCmd
    {
        // robot script
        public abstract MyCore.JSON_CMD ConvetToJSONCMD(int id);

        public abstract RobotCmd DeepCopy();

        // 需要派生类复写
        public virtual Angleof6Axis GetAngle(int robotstate)
        {
            // The base returns the stored angles whatever robotstate is; commands whose angles
            // depend on the state override this.
            return Angle1To6_rad;
        }

        private int nosState;

        /// <summary>
        /// 0指机器人朝前，1指机器人将要机械臂内折
        /// </summary>
        public virtual int RobotState
        {
            get { return nosState; }
            set { nosState = value; }
        }

        /// <summary>
        /// 分隔符
        /// </summary>
        protected const string splitter = " ";

        /// <summary>
        /// 指令的工件坐标系
        /// </summary>
        public WorkBase wbase { get; set; } = new WorkBase();

        /// <summary>
        /// 指令的唯一标识
        /// </summary>
        public string GUID { get; set; } = System.Guid.NewGuid().ToString();

        protected RobotCmd()
        {
        }

        /// <summary>
        /// These assignments go through the virtual RobotState setter, so an override in a derived
        /// class already runs during construction.
        /// </summary>
        protected RobotCmd(EAValue eaxis, int state)
        {
            this.ExternalAxis = eaxis;
            this.RobotState = state;
        }

        private Robot6D fromRobot;
        private Plane realRootPlane;
        private double timeNeeded;
        private Plane realTCP;
        private EAValue jiezhouValue;
        private Angleof6Axis angle;
        private List<double> jointValues;

        /// <summary>
        /// 根据机器人data以及之前的码垛指令，设置当前码垛指令的状态量
        /// </summary>
        /// <param name="preCmd"></param>
        public virtual void SetRobotStateAndAngleof6(RobotCmd preCmd)
        {
            // Both values are copied from preCmd. When preCmd is this command itself, as for the
            // first command in RobotKUKA.GetFinalTCP, nothing changes.
            RobotState = preCmd.RobotState;
            Angle1To6_rad = preCmd.Angle1To6_rad;
        }

        // 需要派生类复写
        public virtual Robot6D FromRobot
        {
            get { return fromRobot; }
            set { fromRobot = value; }
        }

        /// <summary>
        /// 当localPercent=0, it returns the original;
        /// if localPercent=1.0, it returns current;
        /// </summary>
        /// <param name="previousCmd"></param>
        /// <param name="localPercent"></param>
        /// <param name="robot"></param>
        /// <returns></returns>
        public virtual Point3d GetTCPPosition(RobotCmd previousCmd, double localPercent, Robot6D robot)
        {
            // Time is passed as 0 because only the plane origin is used.
            return GetSimulateStateRobotCmd(previousCmd, localPercent, robot, 0).RealTCP.Origin;
        }

        /// <summary>
        /// It should similar to GetTCPPosition, the different is to rotate around J6
        /// </summary>
        /// <param name="previousCmd"></param>
        /// <param name="localPercent"></param>
        /// <param name="robot"></param>
        /// <returns></returns>
        public virtual Point3d GetTCPOriginRobotCmd(RobotCmd previousCmd, double localPercent, Robot6D robot)
        {
            var state = GetSimulateStateRobotCmd(previousCmd, localPercent, robot, 0);
            // This is the flange origin, without the tool transform, taken from the same
            // interpolated state as GetTCPPosition.
            return robot.GetFlangePlaneFromAngle(state.Angle1to6, state.RealRootPlane).Origin;
        }

        /// <summary>
        /// Return the real robot state, include robot postion and robot tool position
        /// </summary>
        /// <param name="previousCmd"></param>
        /// <param name="localPercent"></param>
        /// <param name="robot"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public virtual RobotSimState GetSimulateStateRobotCmd(RobotCmd previousCmd,double localPercent, Robot6D robot,double time)
        {
            // The external axis is interpolated once and reused, so the TCP and the root plane
            // refer to the same axis position.
            var eAxis = GetEAxisValueByLocalPercent(previousCmd, localPercent);
            return new RobotSimState(GetAngleof6AxisFromPreviousCmd(previousCmd, localPercent), GetTCPByLocalPercent(previousCmd, localPercent, eAxis),
                eAxis, robot.GetCurrentRootPlane(eAxis), this is LineCommand, time);
        }

 // 需要派生类复写
        // 返回6个角度
        public virtual Angleof6Axis GetAngleof6AxisFromPreviousCmd(RobotCmd previousCmd, double localpercent)
        {
            return GetAngle1to6ByLocalPercent(previousCmd, localpercent);
        }

        /// <summary>
        /// The angles interpolated joint by joint from the previous command's to this one's.
        /// </summary>
        protected virtual Angleof6Axis GetAngle1to6ByLocalPercent(RobotCmd previousCmd, double localPercent)
        {
            var to = GetAngle(RobotState);
            // When the previous command has no angles, from equals to, so every percent gives this
            // command's angles.
            var from = previousCmd.Angle1To6_rad ?? to;
            // Each joint is interpolated linearly, e.g. from 0 to 1 rad at 0.25 gives 0.25 rad.
            // Zip stops at the shorter list.
            return new Angleof6Axis(from.Values.Zip(to.Values, (a, b) => a + (b - a) * localPercent).ToList());
        }

        /// <summary>
        /// The external axis values interpolated from the previous command's to this one's (none counts as zero).
        /// </summary>
        protected virtual EAValue GetEAxisValueByLocalPercent(RobotCmd previousCmd, double localPercent)
        {
            EAValue a = previousCmd.ExternalAxis ?? new EAValue(), b = ExternalAxis ?? new EAValue();
            // For example, E1 going from 100 to 300 at localPercent 0.5 gives 200.
            return new EAValue(a.E1 + (b.E1 - a.E1) * localPercent, a.E2 + (b.E2 - a.E2) * localPercent, a.E3 + (b.E3 - a.E3) * localPercent, a.E4 + (b.E4 - a.E4) * localPercent);
        }

        /// <summary>
        /// The TCP (world) by forward kinematics of the interpolated angles on the root plane of eAxis.
        /// </summary>
        protected virtual Plane GetTCPByLocalPercent(RobotCmd previousCmd, double localPercent, EAValue eAxis)
        {
            // This uses FromRobot, not a robot passed in, so FromRobot must be set. Without a tool
            // the identity is used, which gives the flange.
            return FromRobot.GetTCPFromAngle(GetAngle1to6ByLocalPercent(previousCmd, localPercent), FromRobot.GetCurrentRootPlane(eAxis), FromRobot.Tool?.ToolTransform ?? Transform.Identity);
        }


        /// <summary>
        /// 码垛指令所处的根部坐标系。如果以机械手本身坐标为参考 需要参考的机械手定义
        /// </summary>
        public virtual Plane RealRootPlane
        {
            get { return realRootPlane; }
            set { realRootPlane = value; }
        }

        public double TimeNeeded
        {
            get { return timeNeeded; }
            set{ timeNeeded = value; }
        }

        /// <summary>
        /// Calculate the realneed time for this command
        /// </summary>
        /// <param name="previousCmd"></param>
        /// <returns></returns>
        public virtual double GetNeededTimeInSeconds(RobotCmd previousCmd)
        {
            // a command that does not move takes no time
            return 0;
        }

        /// <summary>
        /// The time (s) to move amount at vel (per second); no time when vel is not set.
        /// </summary>
        protected static double GetTime(double amount, double vel)
        {
            // For example, 500 at 250 per second gives 2 s. A zero, negative or NaN vel, or a NaN
            // amount, gives 0.
            return vel > 0 && !double.IsNaN(amount) ? amount / vel : 0;
        }

        /// <summary>
        ///  码垛指令的真实坐标系。如果以机械手本身自己坐标为参考 需要参考的机械手定义
        /// </summary>
        public virtual Plane RealTCP
        {
            get { return realTCP; }
            set { realTCP = value; }
        }

        // 每个指令都有EA的属性
        public EAValue ExternalAxis { get => jiezhouValue; set => jiezhouValue = value; }

        /// <summary>
        /// 角度
        /// </summary>
        public virtual Angleof6Axis Angle1To6_rad { get => angle; set => angle = value; }

        
        public virtual List<double> JointValues
        {
            get
            {
                return jointValues;
            }
            // Only derived commands assign the joint values.
            protected set { jointValues = value; }
        }

        public virtual string PoseToString()
        {
            return null;
        }

        public virtual string PoseToStringForFile()
        {
            return null;
        }

        public double FinishedTimeInSeconds { get; set; }

        public override string ToString()
        {
            return null;
        }
    }
}
