using Grasshopper.Kernel.Types;
using MyCore;
using System.Runtime.CompilerServices;
using GH_IO.Serialization;

namespace EltaFen
{
	public class Torque_Force_GroupType : GH_Goo<Torque_Force_Group>
    {

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torque_Force_GroupType() : base() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torque_Force_GroupType(Torque_Force_Group tfg) : base() { }
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torque_Force_GroupType(Torque_Force_GroupType tfgType) : base() { }

		public override bool IsValid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
		}

		public override string TypeName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return default; }
		}

		public override string TypeDescription
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return default; }
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IGH_Goo Duplicate()
		{
			return default;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return default;
		}

		#region Serialization / Deserialization
		// If you have parameters that need saving, Override these methods. 

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Write(GH_IWriter writer)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Deserialize(System.Type type,GH_IReader reader,string key)
        {
			return default;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Read(GH_IReader reader)
		{
			return true;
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

		#endregion
	}
}
