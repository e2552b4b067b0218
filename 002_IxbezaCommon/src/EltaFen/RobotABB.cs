/*
 * Specializes Robot6D for ABB controllers: default pose, singularity tests, spherical-wrist
 * inverse kinematics, flange offsets, command conversion and RAPID module export. Most
 * forward-kinematic and geometry queries pass straight to RobotKUKAConst helpers, with this robot
 * as the argument. nosState is shared state: GetRobotCorrectedToolParam records the tool's robot
 * state there, and IKFromTramsform falls back to it. The tool should therefore be corrected before
 * any inverse kinematics call that passes no state. WriteFile sorts the file command list into
 * data declarations and main-routine lines of one module.
 */
using MyCore;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EltaFen
{
  public class RobotABB : Robot6D
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List<double> GetInitialDefaultJointValue()
    {
      // These values are degrees; DefaultStartAnglePose converts them to radians. Axis 5 at 30
      // keeps the start pose clear of the axis-5 test in IsSingular, because sin 30° = 0.5 and
      // that only trips when the tolerance is 30 degrees or more.
      return new List<double> { 0, 0, 0, 0, 30, 0 };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsSingular(Angleof6Axis angleof6)
    {
      // The pose is singular when any test holds: axis 5 (index 4) is straight, the arm is
      // stretched or folded, or the wrist centre lies on axis 1. The tolerance is the shared KUKA
      // constant, in degrees.
      var e = RobotKUKAConst.EpsilonDegree;
      return IsNearLine(angleof6[4], e) || IsExtendArm(angleof6, e) || IsWristOverRoot(angleof6, e);
    }

    /// <summary>
    /// True when the angle (rad) is within epsilonAngle (deg) of 0 or 180.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsNearLine(double angle, double epsilonAngle)
    {
      // Comparing the absolute sine covers 0 and 180 at once. With a 1 degree tolerance the bound
      // is about 0.01745, so 0.01 rad (sine 0.0100) counts as near, while 0.1 rad (sine 0.0998)
      // does not.
      return Math.Abs(Math.Sin(angle)) < Math.Sin(RhinoMath.ToRadians(epsilonAngle));
    }

    /// <summary>
    /// Origins of DH frames 1..6 and of the flange (mm, root frame).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Point3d[] GetFrameOrigins(Angleof6Axis angleof6)
    {
      // The translation column (M03, M13, M23) of each transform is its frame origin. Index 0 is
      // frame 1 and index 3 is frame 4, which the tests below treat as the wrist centre.
      return GetDHTransforms(angleof6).Select(t => new Point3d(t.M03, t.M13, t.M23)).ToArray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override bool IsExtendArm(Angleof6Axis angleof6, double epsilonAngle)
    {
      // shoulder (axis 2), elbow (axis 3) and wrist centre in line
      var o = GetFrameOrigins(angleof6);
      // Compares the upper arm o[1]→o[2] with the forearm o[2]→o[3]. An angle near 0 (stretched)
      // or near 180 (folded back) both count.
      return IsNearLine(Vector3d.VectorAngle(o[2] - o[1], o[3] - o[2]), epsilonAngle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override bool IsWristOverRoot(Angleof6Axis angleof6, double epsilonAngle)
    {
      // the wrist centre on axis 1
      var f1 = GetDHTransforms(angleof6)[0];
      var o = GetFrameOrigins(angleof6);
      // The third column of the first DH transform gives the direction, which is compared with the
      // line from frame 1's origin to the wrist centre. Parallel and antiparallel both count.
      return IsNearLine(Vector3d.VectorAngle(new Vector3d(f1.M02, f1.M12, f1.M22), o[3] - o[0]), epsilonAngle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int GetRobotStateFromAngle(RobotCmd cmd)
    {
      return GetSphericalWristState(cmd.Angle1To6_rad);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override JointCommand DefaultStartAnglePose(EAValue previousEAxisValue = null)
    {
      return new JointCommand(new Angleof6Axis(GetInitialDefaultJointValue().Select(RhinoMath.ToRadians).ToList()), previousEAxisValue ?? new EAValue()) { FromRobot = this };
    }

    public override Transform WristToFlangeTransform
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Wrist centre to flange is d6 plus flange along local Z. A6ToFlangleTransform below adds
        // only flange, and FlangeInverse undoes that last offset.
        return Transform.Translation(0, 0, d6 + flange);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List<RobotCmd> GetFinalTCP(List<RobotCmd> robotCmds, bool IsManualMode)
    {
      // The first command is paired with itself; after that, each command takes its state and
      // angles from the one before, so list order matters. Commands are changed in place and the
      // same list is returned, so an empty list comes back unchanged.
      var preCmd = robotCmds.FirstOrDefault();
      foreach (var cmd in robotCmds)
      {
        cmd.SetRobotStateAndAngleof6(preCmd);
        cmd.RealTCP = Common.GetTCPFromAngleForABB(this, cmd);
        preCmd = cmd;
      }
      return robotCmds;
    }

    public override Transform A6ToFlangleTransform
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return Transform.Translation(0, 0, flange);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Matrix AutoTCPTransform(bool isPro)
    {
      return new Matrix(ZeroPoseTCPInFlange(isPro));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RobotABB(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, List<Link> CPG0, List<Link> CPG1, List<Link> CPG2, List<Link> CPG3, List<Link> CPG4, List<Link> CPG5, List<Link> CPG6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
      : base(G0, G1, G2, G3, G4, G5, G6, CPG0, CPG1, CPG2, CPG3, CPG4, CPG5, CPG6, robotPartLength, AngleLimit)
    {
      Name = "ABB";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RobotABB(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
      : base(G0, G1, G2, G3, G4, G5, G6, robotPartLength, AngleLimit)
    {
      Name = "ABB";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RobotABB()
    {
      Name = "ABB";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override RobotTool GetRobotCorrectedToolParam(RobotTool t)
    {
      // A null tool becomes a zero-offset tool named "RobotTool". Its RobotState is kept in
      // nosState, which IKFromTramsform uses when no state is passed.
      t = t ?? new RobotTool(nameof(RobotTool), 0, 0, 0, 0, 0, 0);
      nosState = t.RobotState;
      ZeroPoseTCPInFlange(false, t);
      return t;
    }

    public override Transform FlangeInverse
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return Transform.Translation(0, 0, -flange);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Angleof6Axis IKFromTramsform(Transform M, int? robotState)
    {
      // An explicit state wins; null falls back to the state recorded by the last
      // GetRobotCorrectedToolParam call.
      return GetSphericalWristIK(M, robotState ?? nosState);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Plane GetFlangePlaneFromAngle(Angleof6Axis angleof6, Plane finalRootPlane)
    {
      return RobotKUKAConst.GetFlangeFromAngle(angleof6, finalRootPlane, this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
    {
      return RobotKUKAConst.GetTCPFromAngle(angleof6, finalRootPlane, this, TFtool);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Transform Tftool)
    {
      return RobotKUKAConst.GetTCPFromAngles(angleof6, finalRootPlane, this, Tftool);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane)
    {
      return RobotKUKAConst.GetTCPFromAngles(angleof6, finalRootPlane, this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override RobotCmd ConvertToCmd(RobotCmd rc, Robot6D robot)
    {
      return robot.ConvertCommand(rc, () => new LineCommandABB(), () => new PTPCommandABB(), t => new SetToolCommandABB(t.Id, t.TCP),
        () => new SetRootFrameCommandABB(Plane.WorldXY), d => new SetDigOutCommandABB(d.DigName, d.DigBool), s => new StopCommandABB(s));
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
      return RobotKUKAConst.GetCurrentRobotGeoForCollideTest(this, toolParam, robotRoot, angleof6);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
    {
      return RobotKUKAConst.GetCurrentRobotGeoForPreview(this, toolParam, robotRoot, angleof6);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected int StateConvertToStringForFile(int robotState)
    {
      // cfx: 4 = wrist centre behind axis 1, 2 = behind the lower arm, 1 = axis 5 negative
      return (robotState & 1) << 2 | robotState & 2 | (robotState & 4) >> 2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void WriteFile(string Path, bool doFile)
    {
      if (!doFile)
      {
        return;
      }
      SetCommandsForFile();
      // Six 9E9 entries, RAPID's mark for unused external axes, fill the extax part of every joint
      // and Cartesian target.
      const string noEax = "[9E9,9E9,9E9,9E9,9E9,9E9]";
      var data = new List<string>();
      var main = new List<string>();
      // Moves before any tool command use tool0, and n numbers the targets p1, p2 and so on, in
      // order.
      var tool = "tool0";
      int n = 0;
      foreach (var cmd in GetRobotCommandsForFileOutput().Select(t => t.Value))
      {
        switch (cmd)
        {
          case JointCommand j:
            // Joint moves go out as MoveAbsJ in degrees, always at v100 with fine.
            main.Add($"MoveAbsJ [[{string.Join(",", j.Angle1To6_rad.Values.Select(a => RhinoMath.ToDegrees(a).MyToString()))}],{noEax}], v100, fine, {tool};");
            break;
          case SetToolCommand t:
            var q = t.TCP.GetTFRigid().Rotation;
            // tool0 is the controller's own; a name is declared once and given its new data where it is set again
            tool = t.Id == 0 ? "tool_0" : "tool" + t.Id;
            var tooldata = $"{tool} := [TRUE,{new MyMath.ABBPose { X = t.TCP.Origin.X, Y = t.TCP.Origin.Y, Z = t.TCP.Origin.Z, q1 = q.W, q2 = q.X, q3 = q.Y, q4 = q.Z }},[1,[0,0,1],[1,0,0,0],0,0,0]];";
            // The trailing space in the prefix keeps tool1 from matching tool12. For example, Id 3
            // set twice declares PERS tooldata tool3 in data the first time, then adds a plain
            // tool3 assignment to main the second time.
            if (data.Any(l => l.StartsWith($"PERS tooldata {tool} ")))
              main.Add(tooldata);
            else
              data.Add("PERS tooldata " + tooldata);
            break;
          case MoveCommand m:
            var pose = new MyMath.ABBPose(m.wbase.FrameM * m.TargetPlaneMatrixForFile).ToString();
            // cf1, cf4 and cf6 are the quadrants floor(degrees / 90) of axes 1, 4 and 6, so -30
            // gives -1 and 135 gives 1. cfx comes from the state bits.
            var cf = new[] { 0, 3, 5 }.Select(i => Math.Floor(RhinoMath.ToDegrees(m.Angle1To6_rad[i]) / 90)).Append(StateConvertToStringForFile(m.RobotState));
            // Each target is declared as a constant in data, and the last character of the pose
            // text is cut before confdata and extax are appended.
            data.Add($"CONST robtarget p{++n} := {pose.Substring(0, pose.Length - 1)},[{string.Join(",", cf)}],{noEax}];");
            // literal speeddata [v_tcp, v_ori, v_leax, v_reax] (a value not above 0 takes that of v100) and zonedata
            var v = m.MoveVel;
            // For example, LineVel 0, OriVel_deg_s 200, EALineVel -1 and EAOriVel 0 give
            // [100,200,5000,1000].
            var speed = new[] { v.LineVel, v.OriVel_deg_s, v.EALineVel, v.EAOriVel }.Zip(new[] { 100.0, 500, 5000, 1000 }, (x, d) => x > 0 ? x : d);
            // The zone entries scale ZoneData by fixed factors, so ZoneData 10 gives
            // [FALSE,10,15,15,1.5,15,1.5].
            var z = new[] { 1, 1.5, 1.5, 0.15, 1.5, 0.15 }.Select(k => (k * m.ZoneData).MyToString());
            // Line commands become MoveL and every other move becomes MoveJ. A ZoneData of 0 or
            // less gives fine instead of a zone.
            main.Add($"{(m is LineCommand ? "MoveL" : "MoveJ")} p{n}, [{string.Join(",", speed.Select(x => x.MyToString()))}], {(m.ZoneData > 0 ? $"[FALSE,{string.Join(",", z)}]" : "fine")}, {tool};");
            break;
          case SetDigOutCommand _:
          case StopCommand _:
            // These two print their own ToString text. Command types matched by no case are left
            // out of the file.
            main.Add(cmd.ToString());
            break;
        }
      }
      // The module takes the file's base name; data lines are indented two spaces and main lines
      // four.
      var lines = new[] { "MODULE " + System.IO.Path.GetFileNameWithoutExtension(Path) }.Concat(data.Select(l => "  " + l)).Concat(new[] { "  PROC main()" })
        .Concat(main.Select(l => "    " + l)).Concat(new[] { "  ENDPROC", "ENDMODULE" });
      // The .mod extension replaces whatever extension Path had, and the text ends with a newline.
      Common.WriteFile(System.IO.Path.ChangeExtension(Path, ".mod"), string.Join(Environment.NewLine, lines) + Environment.NewLine);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void PreviewRobot(Grasshopper.Kernel.IGH_PreviewArgs args)
    {
      base.PreviewRobot(args);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Robot6D DuplicatePureRobot()
    {
      // the same kind of robot (a balancer robot keeps its balancers) with its settings, without its program
      var robot = (RobotABB)MemberwiseClone();
      // MemberwiseClone is shallow, so the copy shares every reference-type field with this robot;
      // only the two command lists are cut.
      robot.RobotCommands = null;
      robot.RobotCommandsForFile = null;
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
      return $"{Name} (ABB 6-axis robot)";
    }
  }
}
