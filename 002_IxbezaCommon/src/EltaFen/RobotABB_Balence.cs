using MyCore;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EltaFen
{
  public class RobotABB_Balence : RobotABB
  {
    private List<Link> _geoBalence1;

    private List<Link> _geoBalence2;

    private double _bal1DeltaX_mm;

    private double _bal1DeltaZHeight_mm;

    private double _bal2DeltaZHeight_mm;

    private double _bal2DeltaX_mm;

    public virtual List<Link> geoBalence1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    public virtual List<Link> geoBalence2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    public virtual double Bal1DeltaX_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    public virtual double Bal1DeltaZHeight_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    public virtual double Bal2DeltaZHeight_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    public virtual double Bal2DeltaX_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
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
  }
}
