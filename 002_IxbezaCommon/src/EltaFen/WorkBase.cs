using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// The work object base: WobjM maps work-object coordinates to world coordinates.
    /// </summary>
    public class WorkBase
    {
        public WorkBase()
        {
            WobjM = Transform.Identity;
        }

        public WorkBase(Plane wobjPlane)
        {
            WobjM = Transform.PlaneToPlane(Plane.WorldXY, wobjPlane);
        }

        public Transform WobjM { get; set; }

        /// <summary>
        /// The frame (world) that the poses of its moves are printed in.
        /// </summary>
        public virtual Transform FrameM => WobjM;
    }
}
