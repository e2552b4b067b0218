using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A sphere of radius R (mm) around Cen.
    /// </summary>
    public class CollisionCircle
    {
        public CollisionCircle(Point3d cen, double r)
        {
            Cen = cen;
            R = r;
        }

        public Point3d Cen { get; }
        public double R { get; }
    }
}
