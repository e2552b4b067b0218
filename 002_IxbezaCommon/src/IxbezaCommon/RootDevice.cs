using Rhino.Geometry;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    public class RootDevice : ExternalDevice
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Plane GetRootPlane(EAValue e)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetExternalDeviceGeoForPreview(EAValue eAxis, Robot6D robot)
        {

        }
    }
}
