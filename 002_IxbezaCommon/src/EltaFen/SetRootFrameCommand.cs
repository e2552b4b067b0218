/*
 * Commands that set a robot's root frame from a Rhino plane, held as a WorkBase, and print it as
 * brand-specific text.
 */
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
			// Produces no JSON form, so callers must handle a null result.
			return null;
		}

		public override RobotCmd DeepCopy()
		{
			// MemberwiseClone is shallow, so the copy shares the same WorkBase object.
			return (RobotCmd)this.MemberwiseClone();
		}

		public override string ToString()
		{
			return "SetRootFrame";
		}

		/// <summary>
		/// The brand's text of the frame: its X, Y, Z (mm) and three angles (deg) under the brand's names.
		/// </summary>
		protected string FrameText(string a, string b, string c, Vec3d angles_deg)
		{
			var m = wbase.WobjM;
			// M03, M13 and M23 form the translation column of the frame matrix. The three angles
			// come from the subclass, e.g. the KUKA form passes ZYX Euler angles under A, B, C.
			return string.Concat("SetRootFrame\n",
	"(\n",
	$"ROOT_FRAME.X:={m.M03.MyToString()},\n",
	$"ROOT_FRAME.Y:={m.M13.MyToString()},\n",
	$"ROOT_FRAME.Z:={m.M23.MyToString()},\n",
	$"ROOT_FRAME.{a}:={angles_deg.X.MyToString()},\n",
	$"ROOT_FRAME.{b}:={angles_deg.Y.MyToString()},\n",
	$"ROOT_FRAME.{c}:={angles_deg.Z.MyToString()},\n",
	")\n");
		}
	}
	public class SetRootFrameCommandKUKA : SetRootFrameCommand
	{
		public SetRootFrameCommandKUKA(Rhino.Geometry.Plane rootframe) : base(rootframe)
		{
		}

		public override string ToString()
		{
			return FrameText("A", "B", "C", new Mat3f(wbase.WobjM).ToEulerZYX().ToDeg());
		}
	}
}
