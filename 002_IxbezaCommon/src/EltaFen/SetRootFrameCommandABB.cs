/*
 * Root frame text for ABB, giving the frame's XYZ Euler angles in degrees under an_x, an_y and
 * an_z.
 */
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
			return FrameText("an_x", "an_y", "an_z", new MyMath.Mat3f(wbase.WobjM).ToEulerXYZ().ToDeg());
		}

	}
}
