using MyCore;
using Rhino.Geometry;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace EltaFen
{
  public class RobotABB : Robot6D
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List<double> GetInitialDefaultJointValue()
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsSingular(Angleof6Axis angleof6)
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override bool IsExtendArm(Angleof6Axis angleof6, double epsilonAngle)
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override bool IsWristOverRoot(Angleof6Axis angleof6, double epsilonAngle)
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int GetRobotStateFromAngle(RobotCmd cmd)
    {
      return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override JointCommand DefaultStartAnglePose(EAValue previousEAxisValue = null)
    {
      return null;
    }

    public override Transform WristToFlangeTransform
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return default(Transform);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List<RobotCmd> GetFinalTCP(List<RobotCmd> robotCmds, bool IsManualMode)
    {
      return null;
    }

    public override Transform A6ToFlangleTransform
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return default(Transform);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Matrix AutoTCPTransform(bool isPro)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RobotABB(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, List<Link> CPG0, List<Link> CPG1, List<Link> CPG2, List<Link> CPG3, List<Link> CPG4, List<Link> CPG5, List<Link> CPG6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RobotABB(List<Link> G0, List<Link> G1, List<Link> G2, List<Link> G3, List<Link> G4, List<Link> G5, List<Link> G6, Dictionary<string, double> robotPartLength, Dictionary<string, Interval> AngleLimit)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RobotABB()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override RobotTool GetRobotCorrectedToolParam(RobotTool t)
    {
      return null;
    }

    public override Transform FlangeInverse
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return default(Transform);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Angleof6Axis IKFromTramsform(Transform M, int? robotState)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Plane GetFlangePlaneFromAngle(Angleof6Axis angleof6, Plane finalRootPlane)
    {
      return default(Plane);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
    {
      return default(Plane);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Transform Tftool)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override RobotCmd ConvertToCmd(RobotCmd rc, Robot6D robot)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Transform GetToolTransformRawToTCP(Plane robotRoot, Angleof6Axis angleof6)
    {
      return default(Transform);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List<Link> GetCurrentRobotToolGeoForPreview(Plane robotRoot, Angleof6Axis angleof6)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected int StateConvertToStringForFile(int robotState)
    {
      return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void WriteFile(string Path, bool doFile)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void PreviewRobot(Grasshopper.Kernel.IGH_PreviewArgs args)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Robot6D DuplicatePureRobot()
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Transform TFtool)
    {
      return default(Point3d);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return null;
    }
  }
}
