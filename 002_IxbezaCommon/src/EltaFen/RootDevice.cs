/*
 * An external device that places the robot on a root plane built by Common.GetFinalRootPlane from
 * external-axis values E1 to E3 applied to WorldXY; it adds no preview geometry.
 */
using Rhino.Geometry;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    public class RootDevice : ExternalDevice
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Plane GetRootPlane(EAValue e)
        {
            return Common.GetFinalRootPlane(e.E1, e.E2, e.E3, Plane.WorldXY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetExternalDeviceGeoForPreview(EAValue eAxis, Robot6D robot)
        {

        }
    }
}
