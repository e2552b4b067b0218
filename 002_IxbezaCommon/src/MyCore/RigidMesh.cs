using System.Collections.Generic;
using MyMath;

namespace MyCore
{
    /// <summary>
    /// A rigid body: its mass, its inertia and its mesh as faces and vertices.
    /// </summary>
    public class RigidMesh
    {
        public RigidMesh(double mass)
        {
            Mass = mass;
        }

        public double Mass { get; }
        public Mat3x3 RefInert { get; set; }
        public List<Face> LocalFaces { get; } = new List<Face>();
        public List<Vec3f> Vertex { get; set; } = new List<Vec3f>();
    }
}
