/*
 * Declares the contract for a seven-joint arm built on Arm. It covers numerical inverse kinematics
 * that can update a current joint group in place, body- and space-frame Jacobians from seven
 * angles, mesh placement and drawing for preview, and turning a plain list of values into a joint
 * group. Each kinematic call takes the same chain of transforms by reference (xx, m1 to m7 and
 * Tsb), so a caller keeps one set and passes it to all of them. Joints S1 to S7 and link groups
 * Geo0 to Geo7 are null here unless a subclass overrides them.
 */
using Grasshopper.Kernel;
using MyCore;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EltaFen
{
  public abstract class Arm7D : Arm
  {
    /// <summary>
    /// Takes the target as a plane, while the overload below takes it as a transform. Callers that
    /// omit the last three arguments get 0.01, 1.5 and 10. CurtAng is passed by reference, so the
    /// solution can come back through it.
    /// </summary>
    public abstract void NumIKSolverV3(ref Plane Tcp, ref Transform xx, ref Transform m1, ref Transform m2, ref Transform m3, ref Transform m4, ref Transform m5, ref Transform m6, ref Transform m7, ref Transform Tsb, ref Transform Tsbi, ref JointValueGroup CurtAng, float eomg = 0.01f, float ev = 1.5f, int maxiter = 10);

    public abstract void NumIKSolverV3(ref Transform TfTcp, ref Transform xx, ref Transform m1, ref Transform m2, ref Transform m3, ref Transform m4, ref Transform m5, ref Transform m6, ref Transform m7, ref Transform Tsb, ref Transform TsbInv, ref JointValueGroup CurtAng, float eomg = 0.01f, float ev = 1.5f, int maxiter = 10);

    /// <summary>
    /// Takes tsbi as well as tsb, while the space version below takes only tsb.
    /// </summary>
    public abstract Matrix GetRobot7DJacobianBody(float t1r, float t2r, float t3r, float t4r, float t5r, float t6r, float t7r, ref Transform xx, ref Transform m1, ref Transform m2, ref Transform m3, ref Transform m4, ref Transform m5, ref Transform m6, ref Transform m7, ref Transform tsb, ref Transform tsbi);

    public abstract Matrix GetRobot7DJacobianSpace(float t1, float t2, float t3, float t4, float t5, float t6, float t7, ref Transform xx, ref Transform Mgeo1, ref Transform Mgeo2, ref Transform Mgeo3, ref Transform Mgeo4, ref Transform Mgeo5, ref Transform Mgeo6, ref Transform Mgeo7, ref Transform tsb);

    public abstract void PreviewRobot(IGH_PreviewArgs args);

    /// <summary>
    /// Takes the transform chain alone, with no joint angles, unlike the Jacobian methods.
    /// </summary>
    public abstract void SetRobotMeshListForPreview(ref Transform xx, ref Transform m1, ref Transform m2, ref Transform m3, ref Transform m4, ref Transform m5, ref Transform m6, ref Transform m7, ref Transform tsb);

    public abstract JointValueGroup GetJointValueGroup(List<double> jointValueList);

    /// <summary>
    /// Returns null in this base class, as do S2 to S7 and every Geo group, so code reading them
    /// must handle null for any subclass that does not override them.
    /// </summary>
    public virtual RobotJoint S1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual RobotJoint S2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual RobotJoint S3
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual RobotJoint S4
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual RobotJoint S5
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual RobotJoint S6
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual RobotJoint S7
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Link groups run from Geo0 to Geo7, eight in all, which is one more than the seven joints.
    /// </summary>
    public virtual LinkGroup Geo0
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo3
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo4
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo5
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo6
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public virtual LinkGroup Geo7
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Protected, so only subclasses can build an arm.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected Arm7D()
    {
    }
  }
}
