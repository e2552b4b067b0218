/*
 * Models a UR-style six-axis arm on top of Robot6D. It supplies the default joint pose, the
 * singularity tests, a closed-form inverse kinematics solver and a URScript exporter, and hands
 * forward kinematics, tool transforms and preview geometry to RobotKUKAConst helpers with this
 * robot passed in. GetRobotStateFromAngle packs a pose into three bits: wrist in front of axis 1,
 * negative elbow and negative wrist. IKFromTramsform reads the same bits back to pick one of eight
 * branch combinations, falling back to nosState when no state is given; SetRobotAngState and
 * GetRobotCorrectedToolParam both set nosState. GetFinalTCP walks a command list in order, feeding
 * each command the previous one's state, and WriteFile turns the prepared file commands into one
 * URScript function.
 */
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
using System;
using System.Linq;
using Rhino;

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
            // Degrees, in joint order 1 to 6; DefaultStartAnglePose converts them to radians
            // before building the start command.
            return new List<double> { 0, -90, 90, -90, -90, 0 };
        }

        /// <summary>
        /// 是否是奇异角度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsSingular(Angleof6Axis angleof6)
        {
            // The tolerance is in degrees and each test converts it, while the joint angles arrive
            // in radians.
            var e = RobotKUKAConst.EpsilonDegree;
            // Any one of three cases is enough. The first is the wrist, with joint 5 near 0 or
            // ±180° so that |sin θ5| falls under sin ε; the others are the stretched elbow and the
            // wrist over axis 1. Example with ε = 1°: θ5 = 0.5° gives |sin| ≈ 0.0087 < 0.0175, so
            // the pose counts as singular whatever the other joints are.
            return Math.Abs(Math.Sin(angleof6[4])) < Math.Sin(RhinoMath.ToRadians(e)) || IsExtendArm(angleof6, e) || IsWristOverRoot(angleof6, e);
        }

        /// <summary>
        /// 机械臂是否伸展开,快要达到边界时为伸展到末尾了
        /// </summary>
        /// <param name="angleof6"></param>是否在超出机器人所能到达范围的附近
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool IsExtendArm(Angleof6Axis angleof6, double epsilongAngleInDegree)
        {
            // Only the distance from zero is checked: after NormalizeAngle, θ3 within ε of 0 means
            // the upper arm and forearm lie in line.
            return Math.Abs(NormalizeAngle(angleof6[2])) < RhinoMath.ToRadians(epsilongAngleInDegree);
        }

        /// <summary>
        /// 机械臂腕部点(腕关节6点或5点位移位置,视不同机器人而定,UR类是指腕关节的腕关节5点)是否超过底部点为7点直线,判断超过为保守估计,要超过腕关节点位置,同时腕关节点的角度小于90
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool IsWristOverRoot(Angleof6Axis angleof6, double epsilonAngleInDegree)
        {
            // the wrist point 5 on the cylinder of axis 1 (radius d2 + d3 + d4): both shoulder solutions meet
            return Math.Atan2(Math.Abs(GetWristFront(angleof6)), Math.Abs(d2 + d3 + d4)) < RhinoMath.ToRadians(epsilonAngleInDegree);
        }

        /// <summary>
        /// How far the wrist point 5 is in front of axis 1 (along x1, mm).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetWristFront(Angleof6Axis angleof6)
        {
            // Element 4 of the DH chain is taken as the frame of joint 5, whose origin is the
            // wrist point.
            var w = GetDHTransforms(angleof6)[4];
            // Dot product of the wrist point's x and y with the direction (cos θ1, sin θ1). Its
            // sign is bit 1 of GetRobotStateFromAngle, and IsWristOverRoot compares its size with
            // the offset d2 + d3 + d4.
            return w.M03 * Math.Cos(angleof6[0]) + w.M13 * Math.Sin(angleof6[0]);
        }

        /// <summary>
        /// 根据角度得到 Rootplane ,逆向 7轴法+G-M.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Plane GetFlangePlaneFromAngle(Angleof6Axis angleof6, Plane finalRootPlane)
        {
            // The shared helper receives this robot, so it works with this UR's own parameters.
            return RobotKUKAConst.GetFlangeFromAngle(angleof6, finalRootPlane, this);
        }

        /// <summary>
        /// 根据角度AngleOf6得到 Flange Plane ,正向量解UR机器人
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
        {
            return RobotKUKAConst.GetTCPFromAngle(angleof6, finalRootPlane, this, TFtool);
        }

        //UR的逆向IK解有2组
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Transform Tftool)
        {
            return RobotKUKAConst.GetTCPFromAngles(angleof6, finalRootPlane, this, Tftool);
        }

        //UR的逆向IK解有2组，考虑到0度角和-180度角不同，000和180-180-180是2个机构角度，
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane)
        {
            return RobotKUKAConst.GetTCPFromAngles(angleof6, finalRootPlane, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Plane GetTestTCPFromAngle(Angleof6Axis angleof6)
        {
            // The root comes from the current external-axis value, and the tool transform falls
            // back to identity when no tool is set. GetTestAngleInRadiusElementFromTCP removes the
            // same two transforms, so the pair forms a round trip for checking the solver.
            return GetTCPFromAngle(angleof6, GetCurrentRootPlane(Eaxis), Tool?.ToolTransform ?? Transform.Identity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Plane GetFlangePlaneFromAngle(RobotCmd robotCmd, Angleof6Axis angleof6, Plane finalRootPlane)
        {
            // A null angle argument falls back to the angles the command holds for its own robot
            // state.
            return GetFlangePlaneFromAngle(angleof6 ?? robotCmd.GetAngle(robotCmd.RobotState), finalRootPlane);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override JointCommand DefaultStartAnglePose(EAValue previousEAxisValue = null)
        {
            var angles = new Angleof6Axis(GetInitialDefaultJointValue().Select(RhinoMath.ToRadians).ToList());
            // Keeps the previous command's external-axis values when given, else a new default
            // EAValue; FromRobot ties the command to this robot.
            return new JointCommand(angles, previousEAxisValue ?? new EAValue()) { FromRobot = this };
        }

        //获取从6到flange的绝对变换
        public override Transform WristToFlangeTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return A6ToFlangleTransform; }
        }

        /// <summary>
        /// 获得机器人最终的TCP点的JointCommand数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<RobotCmd> GetFinalTCP(List<RobotCmd> robotCmds, bool IsManualMode)
        {
            // The first command is paired with itself, so it keeps its own state; an empty list
            // skips the loop and is returned as it is.
            var preCmd = robotCmds.FirstOrDefault();
            foreach (var cmd in robotCmds)
            {
                // State and angles must be settled before RealTCP is computed, because the TCP
                // comes from the angles of cmd.RobotState.
                cmd.SetRobotStateAndAngleof6(preCmd);
                cmd.RealTCP = GetTCPByLocalPercent(cmd, 1, cmd.RobotState, cmd.ExternalAxis);
                // Only move commands are checked, so a joint command can pass a singular pose
                // without a warning.
                if (cmd is MoveCommand && IsSingular(cmd.GetAngle(cmd.RobotState)))
                {
                    RhinoApp.WriteLine("warning: Robot " + Name + " moves through a singular pose! It's risk to control robot.");
                }
                // The list is changed in place, and the same list is returned.
                preCmd = cmd;
            }
            return robotCmds;
        }

        //获取6到flange的相对变换,旋转6轴不影响旋转
        public override Transform A6ToFlangleTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Transform.Translation(0, 0, flange); }
        }

        /// <summary>
        /// 获取自动计算的TCP工具坐标,由于机器人库存在误差,TCP计算应该根据单位变换计算到达某姿态的角度1与单位姿态的角度2的差值,以此为依据调整TCP,不过官方demo没有这样精密,用了轻便的transform解决方案.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Matrix AutoTCPTransform(bool isPro)
        {
            // Wraps the zero-pose TCP transform from ZeroPoseTCPInFlange in a Matrix.
            return new Matrix(ZeroPoseTCPInFlange(isPro));
        }

        /// <summary>
        /// Builds the kinematic robot through the nine-argument constructor first. It then stores
        /// the dynamic data: the chain of mass-centre frames and one inertia matrix per link.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RobotUR(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit, Matrix m01, Matrix m12, Matrix m23, Matrix m34, Matrix m45, Matrix m56, Matrix m6f, List<double> gim1, List<double> gim2, List<double> gim3, List<double> gim4, List<double> gim5, List<double> gim6)
            : this(G0, G1, G2, G3, G4, G5, G6, robotPartLength, AngleLimit)
        {
            RelativeTF_RootFrameToMassCenterFrame1_m = m01;
            RelativeTF_MassCenterFrame1ToMassCenterFrame2_m = m12;
            RelativeTF_MassCenterFrame2ToMassCenterFrame3_m = m23;
            RelativeTF_MassCenterFrame3ToMassCenterFrame4_m = m34;
            RelativeTF_MassCenterFrame4ToMassCenterFrame5_m = m45;
            RelativeTF_MassCenterFrame5ToMassCenterFrame6_m = m56;
            RelativeTF_MassCenterFrame6ToFlangeFrame_m = m6f;
            MassInertia_matrix1 = Diagonal(gim1);
            MassInertia_matrix2 = Diagonal(gim2);
            MassInertia_matrix3 = Diagonal(gim3);
            MassInertia_matrix4 = Diagonal(gim4);
            MassInertia_matrix5 = Diagonal(gim5);
            MassInertia_matrix6 = Diagonal(gim6);
        }

        /// <summary>
        /// A link's spatial inertia matrix from its diagonal (Ixx, Iyy, Izz, m, m, m).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Matrix Diagonal(List<double> gim)
        {
            // The matrix is the square of the list's length and only its diagonal is written; six
            // values give a 6×6 matrix, and an empty list gives a 0×0 one.
            var m = new Matrix(gim.Count, gim.Count);
            for (int i = 0; i < gim.Count; i++)
            {
                m[i, i] = gim[i];
            }
            return m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RobotUR(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
            : base(G0, G1, G2, G3, G4, G5, G6, robotPartLength, AngleLimit)
        {
            // Each UR built here is named "UR" until a caller renames it, as DuplicatePureRobot
            // does.
            base.Name = "UR";
        }

        /// <summary>
        /// 输入设置当前的工具接口至选择的工具接口对应的参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RobotTool GetRobotCorrectedToolParam(RobotTool t)
        {
            // A null tool becomes a zero-offset tool named RobotTool.
            t = t ?? new RobotTool(nameof(RobotTool), 0, 0, 0, 0, 0, 0);
            // The tool's robot state becomes the default for IK calls made without a state.
            nosState = t.RobotState;
            // Its return value is dropped, so only its effect on t or on this robot matters.
            ZeroPoseTCPInFlange(false, t);
            return t;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Angleof6Axis GetTestAngleInRadiusElementFromTCP(Plane TCP, int? robotState)
        {
            // TCP = root · chain · tool, so the chain to solve is root⁻¹ · TCP · tool⁻¹; the tool
            // falls back to identity, as in GetTestTCPFromAngle.
            GetCurrentRootPlane(Eaxis).ToMtx().TryGetInverse(out var rootInverse);
            (Tool?.ToolTransform ?? Transform.Identity).TryGetInverse(out var toolInverse);
            return IKFromTramsform(rootInverse * TCP.ToMtx() * toolInverse, robotState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetRobotStateFromAngle(RobotCmd cmd)
        {
            var a = cmd.Angle1To6_rad;
            // Bit 1 means the wrist point is in front of axis 1, bit 2 means θ3 is negative and
            // bit 4 means θ5 is negative. Example: wrist in front, θ3 = -30° and θ5 = 45° give 1 |
            // 2 | 0 = 3. IKFromTramsform decodes the same bits, so a pose's state selects its own
            // solution branch.
            return (GetWristFront(a) > 0 ? 1 : 0) | (NormalizeAngle(a[2]) < 0 ? 2 : 0) | (NormalizeAngle(a[4]) < 0 ? 4 : 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void UpdateJointFromMove(JointCommand ac, MoveCommand mc)
        {
            // A deep copy, so later edits of the move command's angles do not reach the joint
            // command; a null stays null.
            ac.Angle1To6_rad = mc.Angle1To6_rad?.DeepCopy();
            ac.RobotState = mc.RobotState;
            ac.ExternalAxis = mc.ExternalAxis;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void UpdateMoveFromPrevious(MoveCommand oldc, MoveCommand mc)
        {
            mc.SetRobotStateAndAngleof6(oldc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetRobotAngState()
        {
            // The start pose's state becomes the default state for IK calls made without one.
            SetStartPoseRobotState();
            nosState = StartPoseRobotState;
        }

        public override Transform FlangeInverse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A pure translation always has an inverse, so the Boolean result is not needed.
                A6ToFlangleTransform.TryGetInverse(out var inverse);
                return inverse;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Angleof6Axis IKFromTramsform(Transform M, int? robotState)
        {
            // closed form for alpha = 0, 90, 0, 0, 90, -90 (axes 2, 3, 4 parallel); state bits as GetRobotStateFromAngle
            var s = robotState ?? nosState;
            // All-NaN angles mark a target that cannot be reached, so callers must test for NaN
            // rather than expect an exception.
            var unreachable = new Angleof6Axis(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
            // Strips the flange offset, so m6 is frame 6 in the robot base.
            var m6 = M * FlangeInverse;
            // Wrist point 5 seen along base z: frame 6's origin moved back by d6 along its z axis
            // (column 2). Only x and y matter, because θ1 turns about base z.
            double px = m6.M03 - d6 * m6.M02, py = m6.M13 - d6 * m6.M12;
            // q is the lateral offset d2 + d3 + d4 divided by the wrist's distance from axis 1,
            // the sine of the angle between the wrist direction and the arm's plane. A wrist
            // closer to axis 1 than the offset gives |q| > 1.
            var q = (d2 + d3 + d4) / Math.Sqrt(px * px + py * py);
            // Example: q = 1.0000004 becomes 1, while q = 1.01 is kept and fails the next test.
            q = Math.Abs(q) <= 1 + 1e-6 ? Math.Max(-1, Math.Min(1, q)) : q; // float FK can pass 1 by a hair
            // Written as !(x <= 1) so that a NaN q also counts as unreachable. A wrist on axis 1
            // gives an infinite q with a nonzero offset, or NaN with a zero offset.
            if (!(Math.Abs(q) <= 1))
            {
                return unreachable;
            }
            // Bit 1 picks asin(q) or π − asin(q), the two shoulder solutions, which meet when q =
            // ±1.
            var t1 = Math.Atan2(py, px) + ((s & 1) != 0 ? Math.Asin(q) : Math.PI - Math.Asin(q));
            double s1 = Math.Sin(t1), c1 = Math.Cos(t1);
            // z4 = (s1, -c1, 0) is (s5 c6, -s5 s6, c5) in frame 6
            double vx = m6.M00 * s1 - m6.M10 * c1, vy = m6.M01 * s1 - m6.M11 * c1, vz = m6.M02 * s1 - m6.M12 * c1;
            // Acos gives θ5 in [0, π], and bit 4 takes the negative branch; the clamp keeps
            // rounding from sending Acos to NaN.
            var t5 = Math.Acos(Math.Max(-1, Math.Min(1, vz))) * ((s & 4) != 0 ? -1 : 1);
            // When sin θ5 is near zero, axes 4 and 6 line up and only their combined turn is
            // fixed. θ6 is then set to 0 and θ4 takes up the rest.
            var t6 = Math.Abs(Math.Sin(t5)) < 1e-9 ? 0 : Math.Atan2(-vy / Math.Sin(t5), vx / Math.Sin(t5));
            // A chain with only θ5 and θ6 set: the transform between frames 4 and 6 depends on no
            // other joint, so t64 maps frame 6 back to frame 4.
            var w = GetDHTransforms(new Angleof6Axis(0, 0, 0, 0, t5, t6));
            w[3].TryGetInverse(out var w3);
            (w3 * w[5]).TryGetInverse(out var t64);
            // Base to frame 2 with θ1 applied and θ2 at zero, so the remaining planar problem is
            // measured from axis 2's zero position.
            GetDHTransforms(new Angleof6Axis(t1, 0, 0, 0, 0, 0))[1].TryGetInverse(out var t20);
            // frame 4 in frame 2 at axis 2 zero: turned by t2 + t3 + t4, origin at Rz(t2)(a2, 0) + Rz(t2 + t3)(a3, 0)
            var m = t20 * m6 * t64;
            // Law of cosines on the planar two-link arm: |r|² = a2² + a3² + 2·a2·a3·cos θ3.
            // Example: a2 = 400, a3 = 300 and |r| = 500 give c3 = (250000 − 160000 − 90000) /
            // 240000 = 0, so θ3 = ±90°.
            var c3 = (m.M03 * m.M03 + m.M13 * m.M13 - a2 * a2 - a3 * a3) / (2 * a2 * a3);
            // Same tolerance as for q: a value slightly over 1 is clamped, and one clearly over 1
            // is out of reach.
            c3 = Math.Abs(c3) <= 1 + 1e-6 ? Math.Max(-1, Math.Min(1, c3)) : c3;
            if (!(Math.Abs(c3) <= 1))
            {
                return unreachable;
            }
            // Bit 2 chooses the negative elbow.
            var t3 = Math.Acos(c3) * ((s & 2) != 0 ? -1 : 1);
            // θ2 is the direction of frame 4's origin minus the angle that the forearm adds at θ3.
            var t2 = Math.Atan2(m.M13, m.M03) - Math.Atan2(a3 * Math.Sin(t3), a2 + a3 * Math.Cos(t3));
            // Frame 4's x axis in frame 2 is turned by θ2 + θ3 + θ4, so θ4 is whatever remains.
            var t4 = Math.Atan2(m.M10, m.M00) - t2 - t3;
            // Each angle passes through NormalizeAngle before returning, the same normalization
            // the state tests apply.
            return new Angleof6Axis(new[] { t1, t2, t3, t4, t5, t6 }.Select(NormalizeAngle).ToList());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RobotCmd ConvertToCmd(RobotCmd rc, Robot6D robot)
        {
            // Each factory makes the UR form of one command kind. Tool commands keep Id and TCP,
            // digital outputs keep name and value, stops wrap the original, and a root-frame
            // command is rebuilt on WorldXY.
            return robot.ConvertCommand(rc, () => new LineCommandUR(), () => new PTPCommandUR(), t => new SetToolCommandUR(t.Id, t.TCP),
                () => new SetRootFrameCommandUR(Plane.WorldXY), d => new SetDigOutCommandUR(d.DigName, d.DigBool), x => new StopCommandUR(x));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Transform GetToolTransformRawToTCP(Plane robotRoot, Angleof6Axis angleof6)
        {
            return RobotKUKAConst.GetToolTransformRawToTCP(this, robotRoot, angleof6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<Link> GetCurrentRobotToolGeoForPreview(Plane robotRoot, Angleof6Axis angleof6)
        {
            return RobotKUKAConst.GetCurrentRobotToolGeoForPreview(this, robotRoot, angleof6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            // a UR has no collision proxies: its links are tested
            return GetCurrentRobotGeoForPreview(toolParam, robotRoot, angleof6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return RobotKUKAConst.GetCurrentRobotGeoForPreview(this, toolParam, robotRoot, angleof6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteFile(string Path, bool doFile)
        {
            // When doFile is false nothing is written, not even an empty file.
            if (!doFile)
            {
                return;
            }
            // Must run first, because it prepares the commands that GetRobotCommandsForFileOutput
            // then returns.
            SetCommandsForFile();
            // The function is named after the file: a Path of job1.txt gives def job1():.
            var lines = new List<string> { $"def {System.IO.Path.GetFileNameWithoutExtension(Path)}():" };
            // Each statement is indented two spaces, and multi-line statements such as the UR
            // digital-output wait get their inner lines indented as well.
            lines.AddRange(GetRobotCommandsForFileOutput().Select(t => "  " + URScriptLine(t.Value).Replace("\n", "\n  ")));
            lines.Add("end");
            // The extension is replaced by .script, so job1.txt is written as job1.script, with \n
            // line ends and a final newline.
            Common.WriteFile(System.IO.Path.ChangeExtension(Path, ".script"), string.Join("\n", lines) + "\n");
        }

        /// <summary>
        /// The URScript statement of a command: poses p[...] in m and rad, joints in rad, speeds in m/s, blend radius in m.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string URScriptLine(RobotCmd cmd)
        {
            switch (cmd)
            {
                case JointCommand j:
                    // Joint targets in radians, six decimals each.
                    return "movej([" + string.Join(",", j.Angle1To6_rad.Values.Select(a => a.MyToString(6))) + "])";
                case MoveCommand m:
                    // the pose in the robot base: the work base's frame times the target in it
                    var v = m is LineCommand && m.MoveVel?.LineVel > 0 ? ", v=" + (m.MoveVel.LineVel / MathF.M_TO_MM).MyToString(6) : "";
                    // movel for line commands and movej with a pose otherwise; the blend radius
                    // appears only when ZoneData is positive and is converted like the speed.
                    return $"{(m is LineCommand ? "movel" : "movej")}({new URPose(m.wbase.FrameM * m.TargetPlaneMatrixForFile)}{v}{(m.ZoneData > 0 ? ", r=" + (m.ZoneData / MathF.M_TO_MM).MyToString(6) : "")})";
                case SetToolCommand t:
                    var o = t.TCP.Origin;
                    // Rebuilds the TCP from its origin and axes as a Rhino Plane, so that its
                    // matrix can be written as a URPose.
                    var tcp = new Plane(new Point3d(o.X, o.Y, o.Z), new Vector3d(t.TCP.XAxis.X, t.TCP.XAxis.Y, t.TCP.XAxis.Z), new Vector3d(t.TCP.YAxis.X, t.TCP.YAxis.Y, t.TCP.YAxis.Z));
                    return $"set_tcp({new URPose(tcp.ToMtx())})";
                case SetDigOutCommand _:
                case StopCommand _:
                    // These use the command's own ToString, so the UR subclasses made by
                    // ConvertToCmd give the socket wait loop and halt.
                    return cmd.ToString();
                default:
                    // Any other command becomes a URScript comment naming its type, so it shows in
                    // the file without acting.
                    return "# " + cmd.GetType().Name;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PreviewRobot(IGH_PreviewArgs args)
        {
            base.PreviewRobot(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Robot6D DuplicatePureRobot()
        {
            // Link geometry comes from the clone properties, while lengths, limits and name are
            // passed over.
            var robot = new RobotUR(G0Clone, G1Clone, G2Clone, G3Clone, G4Clone, G5Clone, G6Clone, RobotPartLength, AngleLimit) { Name = Name };
            // Reflection copies each public Matrix-typed property of Robot6D from this robot onto
            // the new one.
            foreach (var p in typeof(Robot6D).GetProperties().Where(p => p.PropertyType == typeof(Matrix)))
            {
                p.SetValue(robot, p.GetValue(this));
            }
            return robot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
        {
            return RobotKUKAConst.GetTCPPositionFromAngle(angleof6, finalRootPlane, this, TFtool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // With the default name this gives "UR (UR 6-axis robot)".
            return $"{Name} (UR 6-axis robot)";
        }
    }
}
