/*
 * Grasshopper data wrapper that carries a RobotJoint between components and returns a deep clone
 * on each read of Value, so duplicates never share the joint.
 */
using Grasshopper.Kernel.Types;
using System.Runtime.CompilerServices;

namespace EltaFen
{
	public class RobotJointType : GH_Goo<RobotJoint>
	{
		public RobotJointType()
		{
			this.m_value = null;
		}

		public RobotJointType(RobotJoint screw)
		{
			this.m_value = screw;
		}

		public RobotJointType(RobotJointType screwType)
		{
			// Reads through Value, so the copy holds its own clone of the joint.
			this.m_value = screwType.Value;
		}

		public override RobotJoint Value
		{
			get
			{
				if (this.m_value == null)
				{
					return null;
				}
				else
				{
					// Only reads clone. The setter and CastFrom with a raw RobotJoint keep the
					// given object itself.
					return this.m_value.DeepClone();
				}
			}

			set
			{
				this.m_value = value;
			}
		}

		public override bool IsValid => true;

		public override string TypeName => "RobotJoint";

		public override string TypeDescription => "机器人关节";

		public override IGH_Goo Duplicate()
		{
			return new RobotJointType(this);
		}

		public override string ToString()
		{
			return m_value == null ? "null" : m_value.ToString();
		}

		/// <summary>
		/// Write and Read store and restore nothing and report success.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return true;
		}

		public override bool Read(GH_IO.Serialization.GH_IReader reader)
		{
			return true;
		}


		public override bool CastFrom(object source)
		{
			if (source is RobotJoint)
			{
				this.m_value = (RobotJoint)source;
				return true;
			}
			if (source is RobotJointType)
			{
				this.m_value = ((RobotJointType)source).Value;
				return true;
			}
			return false;
		}
	}
}
