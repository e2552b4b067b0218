// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.AreaMassProperties of a mesh,
// computed for real from its triangles (a quad as two triangles).
namespace Rhino.Geometry
{
    public class AreaMassProperties
    {
        private AreaMassProperties()
        {
        }

        public double Area { get; private set; }
        public Point3d Centroid { get; private set; }

        /// <summary>
        /// Only Area and Centroid are computed here; RhinoCommon's AreaMassProperties also gives
        /// moments of inertia and error estimates.
        /// </summary>
        public static AreaMassProperties Compute(Mesh mesh)
        {
            if (mesh == null || mesh.Faces.Count == 0)
            {
                return null;
            }
            double area = 0;
            var first = new Vector3d(0, 0, 0);
            foreach (var f in mesh.Faces)
            {
                Point3d a = mesh.Vertices[f.A], b = mesh.Vertices[f.B], c = mesh.Vertices[f.C], d = mesh.Vertices[f.D];
                Add(a, b, c, ref area, ref first);
                if (f.IsQuad)
                {
                    Add(a, c, d, ref area, ref first);
                }
            }
            return area == 0 ? null : new AreaMassProperties { Area = area, Centroid = new Point3d(first * (1 / area)) };
        }

        private static void Add(Point3d a, Point3d b, Point3d c, ref double area, ref Vector3d first)
        {
            double t = Vector3d.CrossProduct(b - a, c - a).Length / 2;
            area += t;
            first += (new Vector3d(a) + new Vector3d(b) + new Vector3d(c)) * (t / 3);
        }
    }
}
