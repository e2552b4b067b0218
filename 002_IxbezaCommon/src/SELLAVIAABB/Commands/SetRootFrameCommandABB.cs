using EltaFen;
using Newtonsoft.Json;

namespace EltaFen
{
	public class SetRootFrameCommandABB : SetRootFrameCommand
	{
		public SetRootFrameCommandABB(Rhino.Geometry.Plane rootframe) : base(rootframe)
		{
		}

		public override string ToString()
		{
			return string.Concat("SetRootFrame\n",
	"(\n",
	"ROOT_FRAME.X:=5111.124,\n",
	"ROOT_FRAME.Y:=2011.654,\n",
	"ROOT_FRAME.Z:=83.641,\n",
	"ROOT_FRAME.an_x:=120.26,\n",
	"ROOT_FRAME.an_y:=10.251,\n",
	"ROOT_FRAME.an_z:=176.14,\n",
	")\n");
		}

	}
}
