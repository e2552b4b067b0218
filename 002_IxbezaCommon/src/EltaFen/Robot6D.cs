using Grasshopper.Kernel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rhino.Display;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace EltaFen
{
    /// <summary>
    /// Base of the six-axis arms: DH parameters (mm, deg), link geometry, the command pipeline for
    /// the program file, timing, simulation and preview. Derived classes supply inverse kinematics,
    /// tool handling and file output.
    /// </summary>
    public abstract class Robot6D
    {
        public TrajectoryLines Traj;
        protected List<Rhino.Geometry.Point3d> trajPts;
        public SortedSet<int> IndexErrorRobotCommand;
        /// <summary>
        /// Static, so one lock serves every robot instance. It guards IndexMinForSim and
        /// localPercent, which GetSimState writes.
        /// </summary>
        private static readonly object syncRoot = new object();
        protected int IndexMinForSim;

        protected double localPercent;
        #region Sim related

        #endregion


        #region private
        #region Excel Param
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
        /// <summary>
        /// An unset joint is rebuilt from the current DH values on every get; the result is not
        /// stored in s.
        /// </summary>
        public RobotJoint S1 { get => s[0] ?? GetDHJoint(0); set => s[0] = value; }
        public RobotJoint S2 { get => s[1] ?? GetDHJoint(1); set => s[1] = value; }
        public RobotJoint S3 { get => s[2] ?? GetDHJoint(2); set => s[2] = value; }
        public RobotJoint S4 { get => s[3] ?? GetDHJoint(3); set => s[3] = value; }
        public RobotJoint S5 { get => s[4] ?? GetDHJoint(4); set => s[4] = value; }
        public RobotJoint S6 { get => s[5] ?? GetDHJoint(5); set => s[5] = value; }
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
        private readonly RobotJoint[] s = new RobotJoint[6];

        /// <summary>
        /// Joint i (0..5) unless set: about z of DH frame i + 1 at the zero pose, limits from AngleLimit.
        /// </summary>
        private RobotJoint GetDHJoint(int i)
        {
            // Index i of the transforms is DH frame i + 1 at zero angles. Column 2 is its z axis,
            // column 3 its origin, in mm and turned into m.
            var f = GetDHTransforms(Angleof6Axis.Zero)[i];
            // Without AngleLimit, or without the key "A" + (i + 1), both limits are NaN.
            var lim = AngleLimit != null && AngleLimit.TryGetValue("A" + (i + 1), out var l) ? l : new Interval(double.NaN, double.NaN);
            return RotationJoint.Create(new MyMath.Vec3f((float)f.M02, (float)f.M12, (float)f.M22), new MyMath.Vec3f((float)f.M03, (float)f.M13, (float)f.M23) * MyMath.MathF.MM_TO_M, (float)lim.Min, (float)lim.Max);
        }

        /// <summary>
        /// Product of exponentials at ang6R: xx the root, m1..m6 the motions of Geo1..Geo6 from the zero pose, tsb the flange (mm).
        /// </summary>
        public virtual void SetCurrentRobotGeoForPreview(Rhino.Geometry.Plane robotRoot, MyCore.Ang6ARad ang6R, ref Transform xx, ref Transform m1, ref Transform m2, ref Transform m3, ref Transform m4, ref Transform m5, ref Transform m6, ref Transform tsb)
        {
            xx = robotRoot.ToMtx();
            // ang6R is in radians while GetJointTransform takes degrees. Each m is the product of
            // the root and joints 1 to i.
            m1 = xx * S1.GetJointTransform(ang6R[0] * 180 / System.Math.PI);
            m2 = m1 * S2.GetJointTransform(ang6R[1] * 180 / System.Math.PI);
            m3 = m2 * S3.GetJointTransform(ang6R[2] * 180 / System.Math.PI);
            m4 = m3 * S4.GetJointTransform(ang6R[3] * 180 / System.Math.PI);
            m5 = m4 * S5.GetJointTransform(ang6R[4] * 180 / System.Math.PI);
            m6 = m5 * S6.GetJointTransform(ang6R[5] * 180 / System.Math.PI);
            // The joint motions are taken from the zero pose, so the flange is the zero-pose
            // flange frame moved by m6.
            tsb = m6 * GetDHTransforms(Angleof6Axis.Zero)[6];
        }
        public virtual List<RobotCmdType> GetRobotCommandsForFileOutput()
        {
            return RobotCommandsForFile?.Select(c => new RobotCmdType(c)).ToList();
        }

        public virtual ArmXD ConvertToArmXD()
        {
            return Common.ConvertPureSerialRobot6DToArmXD(this);
        }

        /// <summary>
        /// Get initial default joint angle for all joints.
        /// </summary>
        public virtual List<double> GetInitialDefaultJointValue()
        {
            return null;
        }

        /// <summary>
        /// The commands of the program file: RobotCommands in this robot's form, after the start pose, the tool and
        /// the root frame, with a PTP before a first LIN, and each command's angles and TCP.
        /// </summary>
        public virtual void SetCommandsForFile()
        {
            // The order matters. The tool goes in after the start pose, the root frame after the
            // tool because it looks up the SetToolCommand, and the PTP pass runs last so the start
            // pose counts as the move before a first LIN.
            var rc = AddStartPoseToHead(ConvertToCmdList(RobotCommands), Eaxis);
            rc = AddPTPBetweenAngAndLin(AddSetRootAfterSetTool(AddSetToolAfterAngle(rc), GetCurrentRootPlane(Eaxis)));
            // Manual mode exactly when an external axis device is set.
            RobotCommandsForFile = GetFinalTCP(rc, ExternalAxisDevice != null);
        }
        public double SimBarNumber { get; set; } = 0;

        public virtual void SetTotalRealTCPPlaneList() { }

        public virtual void CopyCollideProxies(Robot6D sourceRobot) { }
        protected virtual Dictionary<string, double> GetPartLength()
        {
            return RobotPartLength;
        }
        protected virtual Dictionary<string, Interval> GetAngleLimit()
        {
            return AngleLimit;
        }
        /// <summary>
        /// Draws the trajectory lines made last, in the setting's colour, when it shows the trajectory.
        /// </summary>
        public virtual void JustPreviewTrajectory(IGH_PreviewArgs args, CoreSettingWithTrajColor coreSetting)
        {
            if (coreSetting.IsShowTrajectory && Traj != null)
            {
                args.Pipeline.DrawLines(Traj.TrajLines, coreSetting.TrajColor);
            }
        }
        public virtual void JustPreviewTrajectory(IGH_PreviewArgs args, bool isshowtraj)
        {
            JustPreviewTrajectory(args, new CoreSettingWithTrajColor { IsShowTrajectory = isshowtraj });
        }
        /// <summary>
        /// The TCP path of the program (Traj): straight segments through points taken along each command's motion.
        /// </summary>
        public virtual void MakeTrajectory(CoreSettingWithTrajColor coreSetting)
        {
            var cmds = RobotCommandsForFile;
            trajPts = new List<Point3d>();
            if (coreSetting.IsShowTrajectory && cmds.Count > 0)
            {
                // The first command adds only its own TCP; each later command with time adds 10
                // points at 0.1 to 1.0 of its motion. Three timed moves after it give 31 points
                // and 30 lines.
                trajPts.Add(cmds[0].RealTCP.Origin);
                for (int i = 1; i < cmds.Count; i++)
                {
                    // Commands that take no time add no points.
                    if (cmds[i].TimeNeeded > 0)
                    {
                        trajPts.AddRange(Enumerable.Range(1, 10).Select(k => cmds[i].GetTCPPosition(cmds[i - 1], k / 10.0, this)));
                    }
                }
            }
            // Always replaced; with the trajectory hidden or no commands it holds no lines.
            Traj = new TrajectoryLines { TrajLines = trajPts.Zip(trajPts.Skip(1), (a, b) => new Line(a, b)).ToList() };
        }
        public virtual void PreviewTrajectory(IGH_PreviewArgs args, bool isshwotraj)
        {
            var setting = new CoreSettingWithTrajColor { IsShowTrajectory = isshwotraj };
            // The trajectory is rebuilt on every call.
            MakeTrajectory(setting);
            JustPreviewTrajectory(args, setting);
        }
        protected virtual int GetFirstPTPCmdIndex() { return 0; }
        public virtual void SetRobotAngState() { }
        /// <summary>
        /// The program's commands with their angles (SetCommandsForFile), the time each needs and finishes at, and
        /// the total time; the commands the robot cannot reach are kept in IndexErrorRobotCommand.
        /// </summary>
        public virtual void CalculateAll()
        {
            SetCommandsForFile();
            double time = 0;
            for (int i = 0; i < RobotCommandsForFile.Count; i++)
            {
                var cmd = RobotCommandsForFile[i];
                // The first command is timed against itself.
                cmd.TimeNeeded = GetTimeNeeded(RobotCommandsForFile[i > 0 ? i - 1 : 0], cmd);
                // Times accumulate: 0, 2 and 3 seconds give finish times 0, 2 and 5 and a total of
                // 5.
                cmd.FinishedTimeInSeconds = time += cmd.TimeNeeded;
            }
            SetTotalTime(time);
            // Rebuilt after the times so it matches this run.
            IndexErrorRobotCommand = new SortedSet<int>(GetIndexOfNanAngle());
        }

        #endregion private

        #region try
        public virtual List<RobotCmd> GetFullFillRobotState(List<RobotCmd> robotCmds) { return null; }

        #endregion


        #region Sim

        /// <summary>
        /// Each program command's angles at the time it finishes, by its index.
        /// </summary>
        public virtual Dictionary<int, TimeAngle> GetDictionaryForAngle()
        {
            // Keys are the command indices 0 to Count - 1.
            return Enumerable.Range(0, RobotCommandsForFile.Count).ToDictionary(i => i, i => new TimeAngle(RobotCommandsForFile[i].FinishedTimeInSeconds, RobotCommandsForFile[i].Angle1To6_rad));
        }
        #endregion
        /// <summary>
        /// The robot's state at simZero2One of the total time (after CalculateAll): that of the command running then,
        /// at the part of its motion done.
        /// </summary>
        public virtual RobotSimState GetSimState(double simZero2One)
        {
            lock (syncRoot)
            {
                // simZero2One in 0..1 maps onto 0..TotalTime, which CalculateAll must have set.
                var time = simZero2One * TotalTime;
                IndexMinForSim = RobotCommandsForFile.BSearchMin(time);
                var cmd = RobotCommandsForFile[IndexMinForSim];
                // The part of this command done at time. A command finishing at 5 s that needs 3 s
                // gives 1 - 1.5 / 3 = 0.5 at 3.5 s. A command that takes no time counts as done.
                localPercent = cmd.TimeNeeded > 0 ? 1 - (cmd.FinishedTimeInSeconds - time) / cmd.TimeNeeded : 1;
                // The first command serves as its own previous command.
                var state = cmd.GetSimulateStateRobotCmd(RobotCommandsForFile[System.Math.Max(0, IndexMinForSim - 1)], localPercent, this, time);
                state.UnreachableIndexList = IndexErrorRobotCommand?.ToList();
                return state;
            }
        }

        public virtual List<TimeAngle> GetListForAngle(List<RobotSimState> Rsss)
        {
            return Rsss.Select(s => new TimeAngle(s.CurrentTime, s.Angle1to6)).ToList();
        }
        /// <summary>
        /// The states at SimBarNumber even steps of the total time, from its start to its end.
        /// </summary>
        public virtual List<RobotSimState> GetSimStatesForGraph()
        {
            // SimBarNumber + 1 states at i / SimBarNumber: 4 gives 0, 0.25, 0.5, 0.75 and 1. At 0
            // only the start state is returned. A fraction is dropped from the count but kept in
            // the step.
            return Enumerable.Range(0, (int)SimBarNumber + 1).Select(i => GetSimState(SimBarNumber > 0 ? i / SimBarNumber : 0)).ToList();
        }
        public virtual List<TimeEA> GetListForEA(List<RobotSimState> Rsss)
        {
            return Rsss.Select(s => new TimeEA(s.CurrentTime, s.EAxisValue)).ToList();
        }

        #region real total time related



        public virtual Plane GetRobotRootAffect(Plane originalRootPlane, MoveCommand rc)
        {
            return new Plane();
        }

        public virtual double GetTimeNeeded(RobotCmd previous, RobotCmd robotCmd) { return robotCmd.GetNeededTimeInSeconds(previous); }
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
        public virtual List<RobotCmd> AddStartPoseToHead(List<RobotCmd> rc, EAValue eAxis)
        {
            var result = new List<RobotCmd>(rc);
            // An empty list, or one that starts with anything but an axis move, gets the default
            // start pose at its head.
            if (!(result.FirstOrDefault() is JointCommand))
            {
                result.Insert(0, DefaultStartAnglePose(eAxis));
            }
            // FromRobot is set on the first command itself, which may be the caller's object; only
            // the list is new.
            result[0].FromRobot = this;
            StartPoseRobotState = GetRobotStateFromAngle(result[0]);
            return result;
        }
        /// <summary>
        /// (2020-07-18) 因為初始姿態命令的修改，一連串原本用Angleof6來運算機器狀態的分支都壞了(目前尚未發現其他分支有問題)，故特別將他拉出來一個方法，
        /// 要設定初始姿態的機器人狀態，請呼叫這個方法。
        /// </summary>
        public virtual void SetStartPoseRobotState()
        {
            StartPoseRobotState = GetRobotStateFromAngle(DefaultStartAnglePose(Eaxis));
        }
        public virtual List<RobotCmd> AddSetToolAfterAngle(List<RobotCmd> rc)
        {
            var result = new List<RobotCmd>(rc);
            // Added only when there is a tool and no tool command yet.
            if (Tool != null && !result.Any(c => c is SetToolCommand))
            {
                var t = Tool.ToolTransform;
                // Origin from column 3, x axis from column 0 and y axis from column 1 of the tool
                // transform.
                var frame = new MyMath.Frame(new MyMath.Vec3f((float)t.M03, (float)t.M13, (float)t.M23), new MyMath.Vec3f((float)t.M00, (float)t.M10, (float)t.M20), new MyMath.Vec3f((float)t.M01, (float)t.M11, (float)t.M21));
                // Index 1 is right after the start pose, which AddStartPoseToHead puts in place;
                // an empty list would throw here.
                result.Insert(1, ConvertToCmd(new SetToolCommand(1, frame), this));
            }
            return result;
        }
        public virtual List<RobotCmd> AddSetRootAfterSetTool(List<RobotCmd> rc, Plane rootplane)
        {
            var result = new List<RobotCmd>(rc);
            if (!result.Any(c => c is SetRootFrameCommand))
            {
                // The root frame takes the work base of the first move, else a new one.
                var root = new SetRootFrameCommand(rootplane) { wbase = result.OfType<MoveCommand>().FirstOrDefault()?.wbase ?? new WorkBase() };
                // With a tool command at index 1 the root goes to 2. Without one, FindIndex gives
                // -1 and Max puts the root at 1.
                result.Insert(System.Math.Max(1, result.FindIndex(c => c is SetToolCommand) + 1), ConvertToCmd(root, this));
            }
            return result;
        }
        /// <summary>
        /// A PTP to the target of a LIN that follows an axis move: a LIN cannot start from axis angles.
        /// </summary>
        public virtual List<RobotCmd> AddPTPBetweenAngAndLin(List<RobotCmd> rc)
        {
            var result = new List<RobotCmd>();
            RobotCmd lastMove = null;
            foreach (var c in rc)
            {
                if (c is LineCommand lin && lastMove is JointCommand)
                {
                    // The PTP goes to the LIN's own target with its external axes, speed, zone,
                    // state and turn, so the LIN then starts from a Cartesian move.
                    result.Add(ConvertToCmd(new PTPCommand(lin.RawTCP, lin.ExternalAxis, lin.MoveVel, lin.ZoneData, lin.RobotState, lin.Turn) { wbase = lin.wbase }, this));
                }
                // Only moves update lastMove. Tool, root and other commands between an axis move
                // and a LIN do not hide the axis move.
                lastMove = c is JointCommand || c is MoveCommand ? c : lastMove;
                result.Add(c);
            }
            return result;
        }
        public virtual List<RobotCmd> AddPTPBetweenAngAndLin(List<RobotCmd> rc, ref MoveCommand ptpCmd) { return null; }
        /// <summary>
        /// (2020-09-10) 以6軸機械手臂為基礎進行運算，其他軸的影響還沒計入，六軸到Flange的矩陣，Flange到別的軸是在SetCurrentRobotGeoForPreview方法裡計算。
        /// </summary>
        public virtual Transform WristToFlangeTransform { get { return new Transform(); } }
        public virtual List<RobotCmd> ConvertToCmdList(List<RobotCmd> rc)
        {
            return rc.Select(c => ConvertToCmd(c, this)).ToList();
        }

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
        /// <summary>
        /// The angles turned by whole turns to be nearest to the previous ones, within the angle limits.
        /// </summary>
        public virtual Angleof6Axis GetModifiedAngleof6(Angleof6Axis rawAngleof6, Angleof6Axis previousAngleof6)
        {
            var modified = rawAngleof6.DeepCopy();
            // Axes 1 to 5 each go to their nearest turn. Axis 6 comes last because it may
            // overwrite axis 4.
            for (int i = 0; i < 5; i++)
            {
                modified[i] = GetNearestAngle(rawAngleof6[i], previousAngleof6[i], i);
            }
            modified[5] = GetNearestAngleForA6(rawAngleof6, previousAngleof6, modified, 5);
            return modified;
        }
        /// <summary>
        /// At the wrist singularity (axis 5 at 0) only A4 + A6 counts: A4 keeps its previous value.
        /// </summary>
        public virtual double GetNearestAngleForA6(Angleof6Axis nowRawAngleInRadius, Angleof6Axis previousAngleInRadius, Angleof6Axis modifiedAng, int angleIndex)
        {
            // Axes 4 and 6 line up when sin(A5) is under 1e-6 and a4, a5 and d5 are 0. The sine
            // test also holds near A5 = ±pi.
            if (System.Math.Abs(System.Math.Sin(nowRawAngleInRadius[4])) < 1e-6 && a4 == 0 && a5 == 0 && d5 == 0)
            {
                modifiedAng[3] = previousAngleInRadius[3];
                // With a raw A4 of 0.3, a raw A6 of 0.2 and a previous A4 of 0.1, A6 becomes 0.4
                // before being turned toward its previous value.
                return GetNearestAngle(nowRawAngleInRadius[3] + nowRawAngleInRadius[5] - previousAngleInRadius[3], previousAngleInRadius[5], angleIndex);
            }
            return GetNearestAngle(nowRawAngleInRadius[angleIndex], previousAngleInRadius[angleIndex], angleIndex);
        }
        public virtual double GetNearestAngle(double now, double pre, int angleIndex)
        {
            // A NaN angle, or a NaN previous one, is returned as it came, so unreachable poses
            // stay NaN.
            if (double.IsNaN(now) || double.IsNaN(pre))
            {
                return now;
            }
            Interval? limit = AngleLimit != null && AngleLimit.TryGetValue("A" + (angleIndex + 1), out var l) ? l : (Interval?)null;
            // There are five candidates, now + k * 2pi for k = -2..2. Those within the limit come
            // first, then the one nearest pre. With now 3.0 and pre -3.0, 3.0 - 2pi = -3.28 beats
            // 3.0. Without a limit for the axis all count as within, and when none is within the
            // nearest is taken.
            return Enumerable.Range(-2, 5).Select(k => now + k * 2 * System.Math.PI)
                .OrderBy(a => limit == null || Common.IsAngleInLimit(a, limit.Value) ? 0 : 1).ThenBy(a => System.Math.Abs(a - pre)).First();
        }

        /// <summary>
        /// A command in this robot's form: LIN, PTP, tool, root frame, output and stop commands are rebuilt by the
        /// brand's factories, others are copied; the result belongs to this robot.
        /// </summary>
        protected internal RobotCmd ConvertCommand(RobotCmd rc, System.Func<MoveCommand> line, System.Func<MoveCommand> ptp, System.Func<SetToolCommand, RobotCmd> tool,
            System.Func<RobotCmd> root, System.Func<SetDigOutCommand, RobotCmd> digOut, System.Func<StopCommand, RobotCmd> stop)
        {
            // LIN and PTP are rebuilt empty by their factory and filled by CopyMove; any command
            // kind not listed is deep-copied.
            var k = rc is LineCommand || rc is PTPCommand ? CopyMove(rc is LineCommand ? line() : ptp(), (MoveCommand)rc)
                : rc is SetToolCommand t ? tool(t)
                : rc is SetRootFrameCommand ? root()
                : rc is SetDigOutCommand d ? digOut(d)
                : rc is StopCommand s ? stop(s)
                : rc.DeepCopy();
            // Set here for every kind of command, after the factories have run.
            k.FromRobot = this;
            k.wbase = rc.wbase;
            return k;
        }

        private static MoveCommand CopyMove(MoveCommand k, MoveCommand m)
        {
            k.RawTCP = m.RawTCP;
            k.MoveVel = m.MoveVel;
            k.ZoneData = m.ZoneData;
            k.Turn = m.Turn;
            k.RobotState = m.RobotState;
            k.ExternalAxis = m.ExternalAxis;
            k.Angle1To6_rad = m.Angle1To6_rad;
            // The GUID is carried over, so the converted move keeps the identity of its source.
            k.GUID = m.GUID;
            return k;
        }

        /// <summary>
        /// Solves a move's angles and state: the flange pose of its target (world, with the root plane of its
        /// external axes and the robot's tool) by inverse kinematics; keepState keeps the previous command's state,
        /// else the state whose angles are nearest to the previous ones is taken. The angles follow the previous ones
        /// by whole turns.
        /// </summary>
        protected internal void SolveMoveAngles(MoveCommand cmd, RobotCmd preCmd, bool keepState)
        {
            // preCmd must not be null. Its angles may be, and then the raw solutions are used
            // unturned.
            var flange = GetFlangeInRoot(cmd.TargetPlaneMatrix, cmd.ExternalAxis);
            var previous = preCmd.Angle1To6_rad;
            // With keepState and previous angles, only the previous command's state is tried;
            // otherwise all eight states 0..7 are.
            var states = keepState && previous != null ? new[] { GetRobotStateFromAngle(preCmd) } : Enumerable.Range(0, 8).ToArray();
            var solutions = states.Select(s => new { State = s, Angles = IKFromTramsform(flange, s) })
                .Select(x => new { x.State, Angles = previous == null ? x.Angles : GetModifiedAngleof6(x.Angles, previous) }).ToList();
            // Solutions without NaN come first, then the one whose largest single-joint change
            // from the previous angles is least. OrderBy is stable, so with no previous angles the
            // lowest reachable state wins. If no state is reachable, NaN angles are stored and
            // GetIndexOfNanAngle lists the command later.
            var best = solutions.OrderBy(x => x.Angles.Values.Any(double.IsNaN) ? 1 : 0)
                .ThenBy(x => previous == null ? 0 : x.Angles.Values.Zip(previous.Values, (a, b) => System.Math.Abs(a - b)).Max()).First();
            cmd.RobotState = best.State;
            cmd.Angle1To6_rad = best.Angles;
        }

        /// <summary>
        /// The flange pose in the root frame of the external-axis value ea that puts the TCP (with the tool) at tcp (world).
        /// </summary>
        protected internal Transform GetFlangeInRoot(Transform tcp, EAValue ea)
        {
            // TCP = root * flange * tool, so the flange is root^-1 * TCP * tool^-1; without a tool
            // the identity is used.
            GetCurrentRootPlane(ea).ToMtx().TryGetInverse(out var rootInverse);
            (Tool?.ToolTransform ?? Transform.Identity).TryGetInverse(out var toolInverse);
            return rootInverse * tcp * toolInverse;
        }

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

        /// <summary>
        /// The root plane (world) for an external-axis value: placed by the external device, else moved by E1, E2, E3
        /// along its own axes, then by WorldM.
        /// </summary>
        public virtual Plane GetCurrentRootPlane(EAValue ea)
        {
            // A null value is replaced by a new EAValue.
            ea = ea ?? new EAValue();
            var root = ExternalAxisDevice?.GetRootPlane(ea) ?? Common.GetFinalRootPlane(ea.E1, ea.E2, ea.E3, Plane.WorldXY);
            // Plane is a struct, so only this copy moves. WorldM is applied last, outside the
            // device or E1..E3 placement.
            root.Transform(WorldM);
            return root;
        }
        /// <summary>
        /// True when an external axis value is not a number.
        /// </summary>
        public virtual bool IsEAOutOfLimit(EAValue eaValue)
        {
            // A null value counts as within limits. E4 is checked as well as E1 to E3.
            return eaValue != null && new[] { eaValue.E1, eaValue.E2, eaValue.E3, eaValue.E4 }.Any(v => double.IsNaN(v) || double.IsInfinity(v));
        }


        public virtual List<Link> GetEAGeoForPreview() { return null; }

        /// <summary>
        /// The program commands the robot cannot reach.
        /// </summary>
        public virtual List<int> GetIndexOfNanAngle()
        {
            // Commands without angles are not listed.
            return Enumerable.Range(0, RobotCommandsForFile?.Count ?? 0).Where(i => RobotCommandsForFile[i].Angle1To6_rad?.Values.Any(double.IsNaN) == true).ToList();
        }

        /// <summary>
        /// The program commands whose angles are outside the angle limits.
        /// </summary>
        public virtual List<int> GetIndexOfOutOfLimitAngle()
        {
            // Only axes with an entry in AngleLimit are checked; commands whose angles are not an
            // Angleof6Axis are skipped.
            return Enumerable.Range(0, RobotCommandsForFile?.Count ?? 0).Where(i => RobotCommandsForFile[i].Angle1To6_rad is Angleof6Axis a
                && Enumerable.Range(0, 6).Any(j => AngleLimit != null && AngleLimit.TryGetValue("A" + (j + 1), out var l) && !Common.IsAngleInLimit(a[j], l))).ToList();
        }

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

        /// <summary>
        /// The nine-argument constructor runs first; the collide proxies are set after it.
        /// </summary>
        public Robot6D(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, List<Link> CPG0, List<Link> CPG1, List<Link> CPG2, List<Link> CPG3, List<Link> CPG4, List<Link> CPG5, List<Link> CPG6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
            : this(G0, G1, G2, G3, G4, G5, G6, robotPartLength, AngleLimit)
        {
            CollideProxygeo0 = CPG0;
            CollideProxygeo1 = CPG1;
            CollideProxygeo2 = CPG2;
            CollideProxygeo3 = CPG3;
            CollideProxygeo4 = CPG4;
            CollideProxygeo5 = CPG5;
            CollideProxygeo6 = CPG6;
        }

        /// <summary>
        /// robotPartLength: the DH properties by name (a0, alpha0, d1, ..., flange; mm, deg); AngleLimit: "A1".."A6" (deg).
        /// </summary>
        public Robot6D(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
        {
            geo0 = G0;
            geo1 = G1;
            geo2 = G2;
            geo3 = G3;
            geo4 = G4;
            geo5 = G5;
            geo6 = G6;
            RobotPartLength = robotPartLength;
            this.AngleLimit = AngleLimit;
            if (robotPartLength != null)
            {
                foreach (var kv in robotPartLength)
                {
                    // Each key sets the Robot6D property of that name, so keys must name its
                    // double properties (a0, alpha0, d1, ..., flange). Keys with no such property
                    // are ignored.
                    typeof(Robot6D).GetProperty(kv.Key)?.SetValue(this, kv.Value);
                }
            }
            // Built only with exactly six entries, and then the keys must be A1 to A6.
            if (AngleLimit != null && AngleLimit.Count == 6)
            {
                Ang6Limit = new MathCommon.Angleof6Limit(new[] { AngleLimit["A1"], AngleLimit["A2"], AngleLimit["A3"], AngleLimit["A4"], AngleLimit["A5"], AngleLimit["A6"] });
            }
        }

        public virtual string Name { get; set; }
        public virtual string ClassType { get; set; }
        public virtual string ProductType { get; set; }
        public virtual string BrandType { get; set; }
        public virtual Dictionary<string, double> RobotPartLength { get; protected set; }
        public virtual Dictionary<string, Interval> AngleLimit { get; protected set; }

        public List<Link> G0Clone => geo0.ListDeepCopy();
        public List<Link> G1Clone => geo1.ListDeepCopy();
        public List<Link> G2Clone => geo2.ListDeepCopy();
        public List<Link> G3Clone => geo3.ListDeepCopy();
        public List<Link> G4Clone => geo4.ListDeepCopy();
        public List<Link> G5Clone => geo5.ListDeepCopy();
        public List<Link> G6Clone => geo6.ListDeepCopy();
        public List<Link> CPG0Clone => CollideProxygeo0.ListDeepCopy();
        public List<Link> CPG1Clone => CollideProxygeo1.ListDeepCopy();
        public List<Link> CPG2Clone => CollideProxygeo2.ListDeepCopy();
        public List<Link> CPG3Clone => CollideProxygeo3.ListDeepCopy();
        public List<Link> CPG4Clone => CollideProxygeo4.ListDeepCopy();
        public List<Link> CPG5Clone => CollideProxygeo5.ListDeepCopy();
        public List<Link> CPG6Clone => CollideProxygeo6.ListDeepCopy();

        /// <summary>
        /// 机器人状态
        /// </summary>
        protected int nosState;

        /// <summary>
        /// TCP 坐标系（世界坐标系中，零位姿态）
        /// </summary>
        public virtual Plane TFw0 { get; set; } = Plane.WorldXY;

        /// <summary>
        /// 零位姿态时的法兰坐标系
        /// </summary>
        public virtual Plane T0Flange { get; set; } = Plane.WorldXY;

        /// <summary>
        /// The TCP in the flange frame, both at the zero pose (T0Flange^-1 * TFw0): printed when isPro, written into t
        /// (position mm, RotX, RotY, RotZ deg) when given.
        /// </summary>
        protected internal Transform ZeroPoseTCPInFlange(bool isPro, RobotTool t = null)
        {
            T0Flange.ToMtx().TryGetInverse(out var flangeInverse);
            // Both planes describe the zero pose.
            var tool = flangeInverse * TFw0.ToMtx();
            if (isPro)
            {
                Rhino.RhinoApp.WriteLine("-T_R:" + System.Environment.NewLine + tool);
            }
            if (t != null)
            {
                tool.GetYawPitchRoll(out double yaw, out double pitch, out double roll);
                t.TCPPosX = tool.M03;
                t.TCPPosY = tool.M13;
                t.TCPPosZ = tool.M23;
                // Roll goes to RotX, pitch to RotY and yaw to RotZ, each turned into degrees.
                t.RotX = Rhino.RhinoMath.ToDegrees(roll);
                t.RotY = Rhino.RhinoMath.ToDegrees(pitch);
                t.RotZ = Rhino.RhinoMath.ToDegrees(yaw);
            }
            return tool;
        }

        /// <summary>
        /// 当前外部轴的值
        /// </summary>
        public virtual EAValue Eaxis { get; set; } = new EAValue();

        /// <summary>
        /// 机器人在世界坐标系中的变换
        /// </summary>
        public virtual Transform WorldM { get; set; } = Transform.Identity;

        public virtual CollisionFree MyCollisionFree { get; protected set; }

        /// <summary>
        /// 把机器人更新到给定的六轴角度
        /// </summary>
        public virtual void UpdateRobot(MyCore.Ang ang)
        {
            // ang is in degrees while the FK takes radians. The root plane comes from the current
            // Eaxis.
            var links = GetCurrentRobotGeoByFK(Tool, new Angleof6Axis(ang.Values.Select(a => a * System.Math.PI / 180).ToList()));
            // Created on first use, then updated in place with the meshes of all placed links.
            MyCollisionFree = MyCollisionFree ?? new CollisionFree();
            MyCollisionFree.Update(links.Values.SelectMany(l => l).Select(l => l.GeoMesh_mm));
            // Set after the meshes, so CurrentAng matches the last completed update.
            CurrentAng = ang;
        }

        /// <summary>
        /// 记录当前状态
        /// </summary>
        public virtual void RecordState()
        {
            RecordedAng = CurrentAng;
        }

        /// <summary>
        /// The six angles (deg) UpdateRobot last moved the robot to, and those RecordState remembered.
        /// </summary>
        public MyCore.Ang CurrentAng { get; private set; }
        public MyCore.Ang RecordedAng { get; private set; }

        /// <summary>
        /// The TCP (world) by forward kinematics when cmd (its angles solved in robotState) has run localPercent of
        /// its motion from the robot's CurrentState: 1 is at cmd's angles; the root plane is that of eAxis.
        /// </summary>
        public virtual Plane GetTCPByLocalPercent(RobotCmd cmd, double localPercent, int robotState, EAValue eAxis)
        {
            var to = cmd.GetAngle(robotState);
            // Without a current state the motion starts at the target, so any localPercent gives
            // cmd's angles.
            var from = CurrentState?.Angle1to6 ?? to;
            // Each joint is interpolated linearly: from 0 to 1 rad at 0.25 gives 0.25.
            var angles = new Angleof6Axis(from.Values.Zip(to.Values, (a, b) => a + (b - a) * localPercent).ToList());
            return GetTCPFromAngle(angles, GetCurrentRootPlane(eAxis), Tool?.ToolTransform ?? Transform.Identity);
        }

        /// <summary>
        /// Root-to-frame transforms (mm) of DH frames 1..6 and, at index 6, of the flange (flange along z6):
        /// Craig's modified DH with the six angles (rad).
        /// </summary>
        protected internal Transform[] GetDHTransforms(Angleof6Axis angleof6)
        {
            // Lengths are in mm and alpha in degrees; the joint angles are turned into degrees
            // below.
            double[] a = { a0, a1, a2, a3, a4, a5 }, alpha = { alpha0, alpha1, alpha2, alpha3, alpha4, alpha5 }, d = { d1, d2, d3, d4, d5, d6 };
            var frames = new Transform[7];
            var t = Transform.Identity;
            for (int i = 0; i < 6; i++)
            {
                // Built in float, so these transforms carry single precision.
                var m = MyMath.MathLib.CreateDHTransformCraig((float)a[i], (float)alpha[i], (float)d[i], (float)(angleof6[i] * 180 / System.Math.PI)).M;
                var ti = Transform.Identity;
                // Only the top three rows are copied; the bottom row stays 0, 0, 0, 1 from the
                // identity.
                for (int r = 0; r < 3; r++)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        ti[r, c] = m[r, c];
                    }
                }
                // Index i holds the product up to joint i + 1, which is DH frame i + 1 in the
                // root.
                frames[i] = t = t * ti;
            }
            // The flange offset runs along the z axis of frame 6.
            frames[6] = t * Transform.Translation(0, 0, flange);
            return frames;
        }

        /// <summary>
        /// Robot state bits of an arm with a spherical wrist: 1 = wrist centre behind axis 1,
        /// 2 = elbow angle (axis 3 with the forearm offset) negative, 4 = axis 5 negative.
        /// </summary>
        protected internal int GetSphericalWristState(Angleof6Axis angleof6)
        {
            // Origin of DH frame 4, the wrist centre on a spherical wrist.
            var w = GetDHTransforms(angleof6)[3];
            // The wrist centre projected on the direction axis 1 points to; negative means behind.
            var front = w.M03 * System.Math.Cos(angleof6[0]) + w.M13 * System.Math.Sin(angleof6[0]);
            // Uses the same forearm offset angle atan2(fy, fx) as the IK, so bit 2 reads back the
            // elbow sign chosen there.
            var elbow = NormalizeAngle(angleof6[2] + System.Math.Atan2(-System.Math.Sin(alpha3 * System.Math.PI / 180) * d4, a3));
            return (front < 0 ? 1 : 0) | (elbow < 0 ? 2 : 0) | (NormalizeAngle(angleof6[4]) < 0 ? 4 : 0);
        }

        /// <summary>
        /// Closed-form inverse kinematics of an arm with a spherical wrist (alpha = 0, -90, 0, -90, 90, -90):
        /// the angles (rad) that put the flange at flangeInRoot (mm, in the robot's root frame) with the given state;
        /// NaN angles when the pose cannot be reached.
        /// </summary>
        protected internal Angleof6Axis GetSphericalWristIK(Transform flangeInRoot, int robotState)
        {
            var m = flangeInRoot;
            // The wrist centre lies d6 + flange behind the flange origin, along the flange z axis
            // (column 2).
            var wd = d6 + flange;
            double px = m.M03 - wd * m.M02, py = m.M13 - wd * m.M12, pz = m.M23 - wd * m.M22;
            bool back = (robotState & 1) != 0;
            // Behind turns axis 1 by pi and makes the reach rho negative, so the same planar
            // solution applies.
            var t1 = System.Math.Atan2(py, px) + (back ? System.Math.PI : 0);
            var rho = System.Math.Sqrt(px * px + py * py) * (back ? -1 : 1);
            // u and v place the wrist centre in the arm plane relative to the shoulder: u out past
            // the offset a1, v measured down from the height d1.
            double u = rho - a1, v = d1 - pz;
            // The forearm from joint 3 to the wrist centre as a planar vector; with alpha3 = -90
            // it is (a3, d4).
            double fx = a3, fy = -System.Math.Sin(alpha3 * System.Math.PI / 180) * d4;
            var l3 = System.Math.Sqrt(fx * fx + fy * fy);
            // Law of cosines for the elbow between the sides a2 and l3.
            var c3 = (u * u + v * v - a2 * a2 - l3 * l3) / (2 * a2 * l3);
            // Rounding just past ±1 is clamped; anything further is out of reach and gives six NaN
            // angles.
            if (System.Math.Abs(c3) <= 1 + 1e-6)
            {
                c3 = System.Math.Max(-1, System.Math.Min(1, c3));
            }
            else
            {
                return new Angleof6Axis(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
            }
            // Bit 2 picks the negative elbow; acos gives 0..pi.
            var e = System.Math.Acos(c3) * ((robotState & 2) != 0 ? -1 : 1);
            var t3 = e - System.Math.Atan2(fy, fx);
            var t2 = System.Math.Atan2(v, u) - System.Math.Atan2(l3 * System.Math.Sin(e), a2 + l3 * System.Math.Cos(e));
            // Rotation of frame 3 from the first three joints alone; the wrist angles are read
            // from what remains.
            var r3 = GetDHTransforms(new Angleof6Axis(t1, t2, t3, 0, 0, 0))[2];
            // N = R3^T * R * RotX(90) = Ry(t4) * Rz(t5) * Ry(t6)
            var n = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        n[i, j] += r3[k, i] * (j == 0 ? m[k, 0] : j == 1 ? m[k, 2] : -m[k, 1]);
                    }
                }
            }
            // Bit 4 picks the negative A5. The clamp stops rounding from turning acos into NaN.
            var t5 = System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, n[1, 1]))) * ((robotState & 4) != 0 ? -1 : 1);
            double t4, t6;
            // Wrist singular: axes 4 and 6 line up, so A4 is fixed at 0 and A6 carries the whole
            // turn.
            if (System.Math.Abs(System.Math.Sin(t5)) < 1e-9)
            {
                t4 = 0;
                t6 = System.Math.Atan2(n[0, 2], n[0, 0]);
            }
            else
            {
                // Dividing out the sign of sin(t5) keeps the atan2 results consistent when A5 is
                // negative.
                var s = System.Math.Sign(System.Math.Sin(t5));
                t4 = System.Math.Atan2(s * n[2, 1], -s * n[0, 1]);
                t6 = System.Math.Atan2(s * n[1, 2], s * n[1, 0]);
            }
            // All six end in (-pi, pi]; GetModifiedAngleof6 then turns them toward the previous
            // angles.
            return new Angleof6Axis(NormalizeAngle(t1), NormalizeAngle(t2), NormalizeAngle(t3), NormalizeAngle(t4), NormalizeAngle(t5), NormalizeAngle(t6));
        }

        /// <summary>
        /// The angle (rad) in (-pi, pi].
        /// </summary>
        protected internal static double NormalizeAngle(double a)
        {
            // IEEERemainder gives -pi..pi and -pi is moved to pi; 3pi/2 gives -pi/2.
            a = System.Math.IEEERemainder(a, 2 * System.Math.PI);
            return a <= -System.Math.PI ? a + 2 * System.Math.PI : a;
        }

        /// <summary>
        /// The links of each part placed by forward kinematics.
        /// </summary>
        public virtual Dictionary<string, List<Link>> GetCurrentRobotGeoByFK(RobotTool toolParam, Angleof6Axis angleof6)
        {
            // Places the links on the root plane of the current Eaxis.
            return GetLinksByFK(GetCurrentRootPlane(Eaxis), angleof6, geo0, geo1, geo2, geo3, geo4, geo5, geo6);
        }

        /// <summary>
        /// Copies of the link lists "Geo0".."Geo6" (modelled with the robot at zero angles on the world XY plane):
        /// list i is moved by the motion of DH frame i (list 0 only by the root plane).
        /// </summary>
        protected internal Dictionary<string, List<Link>> GetLinksByFK(Plane robotRoot, Angleof6Axis angleof6, params List<Link>[] lists)
        {
            var now = GetDHTransforms(angleof6);
            var zero = GetDHTransforms(Angleof6Axis.Zero);
            var result = new Dictionary<string, List<Link>>();
            for (int i = 0; i < lists.Length; i++)
            {
                if (lists[i] == null)
                {
                    // A null list is skipped, so its key is absent from the result.
                    continue;
                }
                // Each list gets its own motion: frame i now times the inverse of frame i at zero,
                // after the root plane. List 0 gets only the root.
                var x = robotRoot.ToMtx();
                if (i > 0)
                {
                    zero[i - 1].TryGetInverse(out var inverse);
                    x = x * now[i - 1] * inverse;
                }
                // Copies are moved, so the stored geometry stays at the zero pose.
                var links = lists[i].ListDeepCopy();
                links.ListTransform(x);
                result["Geo" + i] = links;
            }
            return result;
        }

        ///Create Methods
        ///
        public abstract void WriteFile(string Path, bool doFile);

        public virtual void PreviewRobot(IGH_PreviewArgs args)
        {
            // Nothing is drawn while RobotWithToolMeshListForRender is null.
            foreach (var links in RobotWithToolMeshListForRender?.Values ?? Enumerable.Empty<List<Link>>())
            {
                foreach (var link in links)
                {
                    link.Render(args);
                }
            }
        }
    }
}
