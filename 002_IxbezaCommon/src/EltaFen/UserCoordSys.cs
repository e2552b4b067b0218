using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A user coordinate system inside the work object; Mtx_inWobj maps user coordinates to work-object coordinates.
    /// </summary>
    public class UserCoordSys : WorkBase
    {
        public UserCoordSys(Plane wobjPlane, Plane userPlaneInWobj) : base(wobjPlane)
        {
            Mtx_inWobj = Transform.PlaneToPlane(Plane.WorldXY, userPlaneInWobj);
        }

        public Transform Mtx_inWobj { get; }

        public override Transform FrameM => WobjM * Mtx_inWobj;

        public Transform Mtx_inWobj_inv
        {
            get
            {
                Mtx_inWobj.TryGetInverse(out var inv);
                return inv;
            }
        }
    }
}
