// Stand-in for the QuickHull3D library's Point3d: a plain 3D point.
namespace QuickHull3D
{
    public class Point3d
    {
        public double x;
        public double y;
        public double z;

        public Point3d()
        {
        }

        public Point3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
