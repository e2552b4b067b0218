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

        /// <summary>
        /// The world XY plane moved by the transform.
        /// </summary>
        public static Plane ToPlane(this Transform transform)
        {
            var plane = Plane.WorldXY;
            plane.Transform(transform);
            return plane;
        }
    }
}
