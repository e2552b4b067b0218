using MyCore;
using MyMath;

namespace EltaFen
{
	public class SetRootFrameCommand : RobotCmd
	{
		public SetRootFrameCommand(Rhino.Geometry.Plane rootframe)
		{
			wbase = new WorkBase(rootframe);
		}

		public override JSON_CMD ConvetToJSONCMD(int id)
		{
			return null;
		}

		public override RobotCmd DeepCopy()
		{
			return (RobotCmd)this.MemberwiseClone();
		}

		public override string ToString()
		{
			return "SetRootFrame";
		}
	}
	public class SetRootFrameCommandKUKA : SetRootFrameCommand
	{
		public SetRootFrameCommandKUKA(Rhino.Geometry.Plane rootframe) : base(rootframe)
		{
		}

		public override string ToString()
		{
			var p = new Pos_XYZ_Euler_ZYX_KUKA(wbase.WobjM);
			return string.Concat("SetRootFrame\n",
	"(\n",
	$"ROOT_FRAME.X:={p.X.MyToString()},\n",
	$"ROOT_FRAME.Y:={p.Y.MyToString()},\n",
	$"ROOT_FRAME.Z:={p.Z.MyToString()},\n",
	$"ROOT_FRAME.A:={p.A.MyToString()},\n",
	$"ROOT_FRAME.B:={p.B.MyToString()},\n",
	$"ROOT_FRAME.C:={p.C.MyToString()},\n",
	")\n");
		}
	}
}
