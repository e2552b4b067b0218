using MyMath;

namespace EltaFen
{
	public class SetRootFrameCommandUR : SetRootFrameCommand
	{
		public SetRootFrameCommandUR(Rhino.Geometry.Plane rootframe) : base(rootframe)
		{
		}

		public override string ToString()
		{
			return string.Concat("SetRootFrame\n",
	"(\n",
	"ROOT_FRAME.X:=5111.124,\n",
	"ROOT_FRAME.Y:=2011.654,\n",
	"ROOT_FRAME.Z:=83.641,\n",
	"ROOT_FRAME.A:=120.26,\n",
	"ROOT_FRAME.B:=10.251,\n",
	"ROOT_FRAME.C:=176.14,\n",
	")\n");
		}

	}
}
