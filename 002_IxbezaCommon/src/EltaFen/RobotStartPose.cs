/*
 * Stores a robot's start pose as six axis values plus an external axis value. RobotStartPoseType
 * carries it through Grasshopper; its Value hands out deep clones and its text form is a fixed
 * label.
 */
using Grasshopper.Kernel.Types;

namespace EltaFen
{
	public class RobotStartPose
	{
		public double A1;
		public double A2;
		public double A3;
		public double A4;
		public double A5;
		public double A6;
		public EAValue eax;

		/// <summary>
		/// Values are stored as given, with no range check or unit conversion.
		/// </summary>
		public RobotStartPose(double a1, double a2, double a3, double a4, double a5, double a6,EAValue eax)
		{
			this.A1 = a1;
			this.A2 = a2;
			this.A3 = a3;
			this.A4 = a4;
			this.A5 = a5;
			this.A6 = a6;
			this.eax = eax;
		}

		public string GotoStart()
		{
			return "";
		}
	}

	public class RobotStartPoseType : GH_Goo<RobotStartPose>
	{
		public RobotStartPoseType()
		{
			this.m_value = null;
		}
		public RobotStartPoseType(RobotStartPose rsp)
		{
			this.m_value = rsp;
		}

		public RobotStartPoseType(RobotStartPoseType rspT)
		{
			// Reads through Value, so the copy holds its own clone.
			this.m_value = rspT.Value;
		}

		public override RobotStartPose Value
		{
			get
			{
				if (this.m_value == null)
				{
					return null;
				}
				else
				{
					// Each read clones the pose, while the setter and CastFrom with a raw
					// RobotStartPose keep the given object.
					return this.m_value.DeepClone();
				}
			}

			set
			{
				this.m_value = value;
			}
		}

		public override bool IsValid => true;

		public override string TypeName => "RobotStartPose";

		public override string TypeDescription => "机器人初始姿态";

		public override IGH_Goo Duplicate()
		{
			return new RobotStartPoseType(this);
		}

		public override string ToString()
		{
			// The same label whatever the pose values, and ScriptVariable passes this label to
			// scripts rather than the pose.
			return "机器人初始姿态";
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

		public override object ScriptVariable()
		{
			return this.ToString();
		}

		public override bool CastTo<Q>(ref Q target)
		{
			return base.CastTo(ref target);
		}

		public override bool CastFrom(object source)
		{
			if (source is RobotStartPose)
			{
				this.m_value = (RobotStartPose)source;
				return true;
			}
			if (source is RobotStartPoseType)
			{
				this.m_value = ((RobotStartPoseType)source).Value;
				return true;
			}
			return false;
		}
	}
}
