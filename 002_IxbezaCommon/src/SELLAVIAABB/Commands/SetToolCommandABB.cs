using EltaFen;
using MyMath;
using Newtonsoft.Json;

namespace EltaFen
{
	public class SetToolCommandABB : SetToolCommand
	{
		public SetToolCommandABB(int id, Frame tcp) : base(id, tcp)
		{
		}

		public override string ToString()
		{
			return string.Concat("SetTool\n",
	"(\n",
	"tool_data.trans.x:=",
	this.TCP.Px,
	",\n",
	"tool_data.trans.y:=",
	this.TCP.Py,
	",\n",
	"tool_data.trans.z:=",
	this.TCP.Pz,
	",\n",
	"tool_data.quat.q1:=",
	this.TCP.Rot.Quaternion.q1,
	",\n",
	"tool_data.quat.q2:=",
	this.TCP.Rot.Quaternion.q2,
	",\n",
	"tool_data.quat.q3:=",
	this.TCP.Rot.Quaternion.q3,
	",\n",
	"tool_data.quat.q4:=",
	this.TCP.Rot.Quaternion.q4,
	",\n",
	")\n");
		}

	}
}
