using Rhino.Geometry;

namespace EltaFen
{
    public static class PlaneExtension
    {
        /// <summary>
        /// The matrix that maps the world XY plane onto the plane.
        /// </summary>
        public static Transform ToMtx(this Plane plane)
        {
            return Transform.PlaneToPlane(Plane.WorldXY, plane);
        }
    }
}
