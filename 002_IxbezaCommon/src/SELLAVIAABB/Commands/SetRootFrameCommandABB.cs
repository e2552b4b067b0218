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
			var m = wbase.WobjM;
			var e = new MyMath.Mat3f(m).ToEulerXYZ().ToDeg();
			return string.Concat("SetRootFrame\n",
	"(\n",
	$"ROOT_FRAME.X:={m.M03.MyToString()},\n",
	$"ROOT_FRAME.Y:={m.M13.MyToString()},\n",
	$"ROOT_FRAME.Z:={m.M23.MyToString()},\n",
	$"ROOT_FRAME.an_x:={e.X.MyToString()},\n",
	$"ROOT_FRAME.an_y:={e.Y.MyToString()},\n",
	$"ROOT_FRAME.an_z:={e.Z.MyToString()},\n",
	")\n");
		}

	}
}
