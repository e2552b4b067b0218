/*
 * Extends the ABB robot with two balancer geometry lists and their offsets in mm, and adds them to
 * the collision and preview geometry the base builds. Both overrides run the base query first.
 * AddBalenceGeo then places the balancer lists by forward kinematics on the same root and angles,
 * and writes them into the returned dictionary.
 */
using MyCore;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EltaFen
{
  public class RobotABB_Balence : RobotABB
  {
    /// <summary>
    /// Balancer links are set from outside and either may be null, in which case Shift passes null
    /// on to the kinematics.
    /// </summary>
    private List<Link> _geoBalence1;

    private List<Link> _geoBalence2;

    /// <summary>
    /// Offsets in mm along X and Z of the zero-pose model, applied before the forward kinematics;
    /// the Y offset is always zero.
    /// </summary>
    private double _bal1DeltaX_mm;

    private double _bal1DeltaZHeight_mm;

    private double _bal2DeltaZHeight_mm;

    private double _bal2DeltaX_mm;

    public virtual List<Link> geoBalence1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _geoBalence1;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _geoBalence1 = value;
      }
    }

    public virtual List<Link> geoBalence2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _geoBalence2;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _geoBalence2 = value;
      }
    }

    public virtual double Bal1DeltaX_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _bal1DeltaX_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _bal1DeltaX_mm = value;
      }
    }

    public virtual double Bal1DeltaZHeight_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _bal1DeltaZHeight_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _bal1DeltaZHeight_mm = value;
      }
    }

    public virtual double Bal2DeltaZHeight_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _bal2DeltaZHeight_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _bal2DeltaZHeight_mm = value;
      }
    }

    public virtual double Bal2DeltaX_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _bal2DeltaX_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _bal2DeltaX_mm = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
    {
      return AddBalenceGeo(base.GetCurrentRobotGeoForCollideTest(toolParam, robotRoot, angleof6), robotRoot, angleof6);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
    {
      return AddBalenceGeo(base.GetCurrentRobotGeoForPreview(toolParam, robotRoot, angleof6), robotRoot, angleof6);
    }

    /// <summary>
    /// Adds "GeoBalence1" (hung on axis 1) and "GeoBalence2" (hung on axis 2): each list (modelled at the zero pose) shifted
    /// by its DeltaX and DeltaZHeight (mm) and moved with the frame of its axis.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Dictionary<string, List<Link>> AddBalenceGeo(Dictionary<string, List<Link>> geo, Plane robotRoot, Angleof6Axis angleof6)
    {
      // Works on a deep copy, so the stored lists never pile up the shift or the axis motion
      // across calls; null stays null.
      List<Link> Shift(List<Link> links, double x, double z)
      {
        var shifted = links?.ListDeepCopy();
        shifted?.ListTransform(Transform.Translation(x, 0, z));
        return shifted;
      }
      var balence = GetLinksByFK(robotRoot, angleof6, null, Shift(geoBalence1, Bal1DeltaX_mm, Bal1DeltaZHeight_mm), Shift(geoBalence2, Bal2DeltaX_mm, Bal2DeltaZHeight_mm));
      foreach (var kv in balence)
      {
        // Drops the first three characters of each key from the kinematics and prefixes
        // GeoBalence. An existing entry under that key is replaced, and the base dictionary itself
        // is changed and returned.
        geo["GeoBalence" + kv.Key.Substring(3)] = kv.Value;
      }
      return geo;
    }
  }
}
