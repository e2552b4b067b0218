/*
 * UR text form of the tool command, written exactly like the ABB form: TCP origin as trans x, y, z
 * and the rigid transform's rotation as quaternion q1 to q4 with W first. The tool index is not
 * printed.
 */
using MyMath;
using System.Globalization;

namespace EltaFen
{
	public class SetToolCommandUR : SetToolCommand
	{
		public SetToolCommandUR(int id, Frame tcp) : base(id, tcp)
		{
		}

		public override string ToString()
		{
			return string.Concat("SetTool\n",
	"(\n",
	"tool_data.trans.x:=",
	this.TCP.Origin.X.ToString(CultureInfo.InvariantCulture),
	",\n",
	"tool_data.trans.y:=",
	this.TCP.Origin.Y.ToString(CultureInfo.InvariantCulture),
	",\n",
	"tool_data.trans.z:=",
	this.TCP.Origin.Z.ToString(CultureInfo.InvariantCulture),
	",\n",
	"tool_data.quat.q1:=",
	this.TCP.GetTFRigid().Rotation.W.ToString(CultureInfo.InvariantCulture),
	",\n",
	"tool_data.quat.q2:=",
	this.TCP.GetTFRigid().Rotation.X.ToString(CultureInfo.InvariantCulture),
	",\n",
	"tool_data.quat.q3:=",
	this.TCP.GetTFRigid().Rotation.Y.ToString(CultureInfo.InvariantCulture),
	",\n",
	"tool_data.quat.q4:=",
	this.TCP.GetTFRigid().Rotation.Z.ToString(CultureInfo.InvariantCulture),
	",\n",
	")\n");
		}

	}
}
