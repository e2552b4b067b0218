// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.VolumeMassProperties of a closed mesh,
// computed for real by the divergence theorem (signed tetrahedra from the world origin), unit density.
namespace Rhino.Geometry
{
    public class VolumeMassProperties
    {
        private VolumeMassProperties()
        {
        }

        public double Volume { get; private set; }
        public Point3d Centroid { get; private set; }

        /// <summary>About the world axes: X = integral of (y^2 + z^2), Y = (x^2 + z^2), Z = (x^2 + y^2).</summary>
        public Vector3d WorldCoordinatesMomentsOfInertia { get; private set; }

        /// <summary>X = integral of xy, Y = integral of yz, Z = integral of zx.</summary>
        public Vector3d WorldCoordinatesProductMoments { get; private set; }

        public static VolumeMassProperties Compute(Mesh mesh)
        {
            if (mesh == null || mesh.Faces.Count == 0)
            {
                return null;
            }
            double vol = 0;
            var first = new double[3];
            var second = new double[3, 3];
            foreach (var f in mesh.Faces)
            {
                Point3d a = mesh.Vertices[f.A], b = mesh.Vertices[f.B], c = mesh.Vertices[f.C];
                AddTetrahedron(a, b, c, ref vol, first, second);
                if (f.IsQuad)
                {
                    AddTetrahedron(a, c, mesh.Vertices[f.D], ref vol, first, second);
                }
            }
            if (vol == 0)
            {
                return null;
            }
            return new VolumeMassProperties
            {
                Volume = vol,
                Centroid = new Point3d(first[0] / vol, first[1] / vol, first[2] / vol),
                WorldCoordinatesMomentsOfInertia = new Vector3d(second[1, 1] + second[2, 2], second[0, 0] + second[2, 2], second[0, 0] + second[1, 1]),
                WorldCoordinatesProductMoments = new Vector3d(second[0, 1], second[1, 2], second[2, 0])
            };
        }

        private static void AddTetrahedron(Point3d a, Point3d b, Point3d c, ref double vol, double[] first, double[,] second)
        {
            var v = (new Vector3d(a) * Vector3d.CrossProduct(new Vector3d(b), new Vector3d(c))) / 6.0;
            vol += v;
            var s = new Vector3d(a) + new Vector3d(b) + new Vector3d(c);
            for (int i = 0; i < 3; i++)
            {
                first[i] += v * s[i] / 4.0;
                for (int j = 0; j < 3; j++)
                {
                    second[i, j] += v / 20.0 * (a[i] * a[j] + b[i] * b[j] + c[i] * c[j] + s[i] * s[j]);
                }
            }
        }
    }
}
