/*
 * Root frame text for UR, using ZYX Euler angles in degrees under A, B and C, the same as the KUKA
 * form.
 */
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
			return FrameText("A", "B", "C", new Mat3f(wbase.WobjM).ToEulerZYX().ToDeg());
		}

	}
}
