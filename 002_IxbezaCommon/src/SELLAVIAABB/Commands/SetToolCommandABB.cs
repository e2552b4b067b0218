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
	this.TCP.Origin.X,
	",\n",
	"tool_data.trans.y:=",
	this.TCP.Origin.Y,
	",\n",
	"tool_data.trans.z:=",
	this.TCP.Origin.Z,
	",\n",
	"tool_data.quat.q1:=",
	this.TCP.GetTFRigid().Rotation.W,
	",\n",
	"tool_data.quat.q2:=",
	this.TCP.GetTFRigid().Rotation.X,
	",\n",
	"tool_data.quat.q3:=",
	this.TCP.GetTFRigid().Rotation.Y,
	",\n",
	"tool_data.quat.q4:=",
	this.TCP.GetTFRigid().Rotation.Z,
	",\n",
	")\n");
		}

	}
}
