/*
 * Wraps a Robot6D in Grasshopper's GH_Goo so a robot can pass between components. The
 * constructors, Duplicate and CastFrom set the wrapped value, and ToString, TypeName and
 * ScriptVariable expose it. The persistence hooks store and read nothing.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System.Runtime.CompilerServices;

namespace EltaFen
{
  public class Robot6DType : GH_Goo<Robot6D>
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Robot6DType()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Robot6DType(Robot6D c)
    {
      m_value = c;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Robot6DType(Robot6DType ct)
    {
      // Copies the reference, so Duplicate yields a second wrapper around the same robot, not a
      // new robot.
      m_value = ct.Value;
    }

    public override Robot6D Value
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return m_value;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        m_value = value;
      }
    }

    public override bool IsValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Reports valid even when the wrapped value is null.
        return true;
      }
    }

    public override string TypeName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return "Robot6D";
      }
    }

    public override string TypeDescription
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return "六轴机器人";
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override IGH_Goo Duplicate()
    {
      return new Robot6DType(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return m_value == null ? "null" : "<[" + m_value.ToString() + "]>";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Write(GH_IWriter writer)
    {
      // Writes nothing yet reports success, and Read likewise restores nothing, so no robot data
      // passes through this pair.
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Read(GH_IReader reader)
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override object ScriptVariable()
    {
      return m_value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CastTo<Q>(ref Q target)
    {
      return base.CastTo(ref target);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CastFrom(object source)
    {
      // A Robot6D, or any subclass such as RobotABB, is taken as is; anything else falls through
      // to the base cast.
      if (source is Robot6D robot)
      {
        m_value = robot;
        return true;
      }
      return base.CastFrom(source);
    }
  }
}
