// Stand-in for the MATLAB-compiled Matlab.MatlabFunctions: mass properties of a closed triangle mesh.
using Rhino.Geometry;
using Result = System.Tuple<double, double, double, double, double, double, double, System.Tuple<double, double, double>>;

namespace Matlab
{
    public static class MatlabFunctions
    {
        // v: 12 numbers per triangle (three vertices, then 3 unused); I: one flag per triangle (unused).
        // Returns Ixx, Iyy, Izz about the origin, centre of mass x, y, z, mass, and (Ixy, Ixz, Iyz) about the origin.
        public static Result MeshInfo(double[] v, double[] I, double density)
        {
            var mesh = new Mesh();
            for (int k = 0; k + 12 <= v.Length; k += 12)
            {
                mesh.Faces.AddFace(mesh.Vertices.Add(v[k], v[k + 1], v[k + 2]), mesh.Vertices.Add(v[k + 3], v[k + 4], v[k + 5]), mesh.Vertices.Add(v[k + 6], v[k + 7], v[k + 8]));
            }
            var p = VolumeMassProperties.Compute(mesh);
            if (p == null)
            {
                return new Result(0, 0, 0, 0, 0, 0, 0, System.Tuple.Create(0.0, 0.0, 0.0));
            }
            Vector3d i = p.WorldCoordinatesMomentsOfInertia * density, x = p.WorldCoordinatesProductMoments * -density;
            return new Result(i.X, i.Y, i.Z, p.Centroid.X, p.Centroid.Y, p.Centroid.Z, density * p.Volume, System.Tuple.Create(x.X, x.Z, x.Y));
        }
    }
}
