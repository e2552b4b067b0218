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
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Robot6DType(Robot6DType ct)
    {
    }

    public override Robot6D Value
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

    public override bool IsValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return true;
      }
    }

    public override string TypeName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    public override string TypeDescription
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return null;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override IGH_Goo Duplicate()
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Write(GH_IWriter writer)
    {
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
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CastTo<Q>(ref Q target)
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CastFrom(object source)
    {
      return true;
    }
  }
}
