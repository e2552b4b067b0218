using System.Collections.Generic;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// An arm's collision model in its current pose: spheres along the arm and all its meshes.
    /// </summary>
    public class CollisionFree
    {
        public List<CollisionCircle> ArmCollisionCircles { get; } = new List<CollisionCircle>();
        public List<Mesh> ArmAllMesh { get; } = new List<Mesh>();

        public List<Mesh> GetArmAllMesh()
        {
            return ArmAllMesh;
        }
    }
}
