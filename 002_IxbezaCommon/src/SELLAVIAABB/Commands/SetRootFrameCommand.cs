using MyCore;
using MyMath;

namespace EltaFen
{
	public class SetRootFrameCommand : RobotCmd
	{
		public SetRootFrameCommand(Rhino.Geometry.Plane rootframe)
		{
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
