// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.GeometryBase, the base of Rhino's geometry.
namespace Rhino.Geometry
{
    public abstract class GeometryBase
    {
        public abstract GeometryBase Duplicate();

        public abstract bool Transform(Transform xform);

        public abstract BoundingBox GetBoundingBox(bool accurate);

        public bool Translate(Vector3d translationVector)
        {
            return Transform(Geometry.Transform.Translation(translationVector));
        }

        public bool Translate(double x, double y, double z)
        {
            return Transform(Geometry.Transform.Translation(x, y, z));
        }

        public bool Scale(double scaleFactor)
        {
            return Transform(Geometry.Transform.Scale(Point3d.Origin, scaleFactor));
        }
    }
}
