/*
 * Command that selects a tool by index and TCP frame. Subclasses print it as KUKA, ABB or UR text,
 * with numbers written in the invariant culture so the decimal separator is always a point.
 */
using MyCore;
using MyMath;
using System.Globalization;

namespace EltaFen
{
	public class SetToolCommand : RobotCmd
	{
		private int tool_index;
		public virtual int Id
		{
			get { return tool_index; }
			set { tool_index = value; }
		}

		private Frame tool;
		public virtual Frame TCP
		{
			get { return tool; }
			set { tool = value; }
		}

		public SetToolCommand(int id, Frame tcp)
		{
			this.tool = tcp;
			this.tool_index = id;
		}

		public override JSON_CMD ConvetToJSONCMD(int id)
		{
			return null;
		}

		public override RobotCmd DeepCopy()
		{
			// The copy is a plain SetToolCommand sharing the same Frame, so a copied subclass
			// prints as "SetTool n" instead of its brand text.
			return new SetToolCommand(this.tool_index, this.tool);
		}

		public override string ToString()
		{
			return string.Concat("SetTool ", this.tool_index);
		}
	}
	public class SetToolCommandKUKA : SetToolCommand
	{
		public SetToolCommandKUKA(int id, Frame tcp) : base(id, tcp)
		{
		}

		public override string ToString()
		{
			// Prints origin X, Y, Z and then the ZYX Euler angles of the TCP's rigid transform;
			// the fields after the frame are fixed text.
			return string.Concat("VOID SetTool()\n",
	"{tool_data[",
	this.Id,
	"]:{frame{x[double]:",
	this.TCP.Origin.X.ToString(CultureInfo.InvariantCulture),
	",y[double]:",
	this.TCP.Origin.Y.ToString(CultureInfo.InvariantCulture),
	",z[double]:",
	this.TCP.Origin.Z.ToString(CultureInfo.InvariantCulture),
	",a[double]:",
	new Euler_ZYX_deg(this.TCP.GetTFRigid()).A_deg.ToString(CultureInfo.InvariantCulture),
	",b[double]:",
	new Euler_ZYX_deg(this.TCP.GetTFRigid()).B_deg.ToString(CultureInfo.InvariantCulture),
	",c[double]:",
	new Euler_ZYX_deg(this.TCP.GetTFRigid()).C_deg.ToString(CultureInfo.InvariantCulture),
	"},x[float]:2,y[float]:3,z[float]:4,M[float]:1,JX[float]:1,JY[float]:2,JZ[float]:3}}");
		}
	}
}
