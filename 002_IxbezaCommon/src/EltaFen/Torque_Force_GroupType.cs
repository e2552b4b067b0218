/*
 * Lets a Torque_Force_Group travel through Grasshopper parameters. The wrapper always reports
 * itself valid and saves the torque and force lists as JSON strings under the keys Torques_N_m and
 * Forces_N. Read restores both through Common.Deserialize, and CastFrom accepts a bare group.
 */
using Grasshopper.Kernel.Types;
using MyCore;
using System.Runtime.CompilerServices;
using GH_IO.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EltaFen
{
	public class Torque_Force_GroupType : GH_Goo<Torque_Force_Group>
    {

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torque_Force_GroupType() : base(new Torque_Force_Group(new List<double>(), new List<double>())) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torque_Force_GroupType(Torque_Force_Group tfg) : base(tfg) { }
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torque_Force_GroupType(Torque_Force_GroupType tfgType) : base(tfgType.Value) { }

		public override bool IsValid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
		}

		public override string TypeName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return "Torque_Force_Group"; }
		}

		public override string TypeDescription
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return "关节力矩与力"; }
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IGH_Goo Duplicate()
		{
			// A new wrapper around this one's Value.
			return new Torque_Force_GroupType(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return "<[" + Value.ToString() + "]>";
		}

		#region Serialization / Deserialization
		// If you have parameters that need saving, Override these methods. 

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Write(GH_IWriter writer)
		{
			// These keys must match the ones Read looks up.
			writer.SetString("Torques_N_m", JsonConvert.SerializeObject(Value.Torques_N_m));
			writer.SetString("Forces_N", JsonConvert.SerializeObject(Value.Forces_N));
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Deserialize(System.Type type,GH_IReader reader,string key)
        {
			return Common.Deserialize(type, reader, key);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Read(GH_IReader reader)
		{
			// Both lists come back as List<double>, torques first and then forces, in the order
			// the group constructor takes them.
			Value = new Torque_Force_Group((List<double>)Deserialize(typeof(List<double>), reader, "Torques_N_m"),
				(List<double>)Deserialize(typeof(List<double>), reader, "Forces_N"));
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CastTo<Q>(ref Q target)
		{
			return base.CastTo(ref target);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CastFrom(object source)
		{
			// A raw group is wrapped directly, and anything else goes to the base class.
			if (source is Torque_Force_Group tfg)
			{
				Value = tfg;
				return true;
			}
			return base.CastFrom(source);
		}

		#endregion
	}
}
