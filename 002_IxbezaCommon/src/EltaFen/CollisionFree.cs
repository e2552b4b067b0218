using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// Takes the meshes of the arm's new pose, and a sphere around each: its bounding box's centre and half diagonal.
        /// </summary>
        public void Update(IEnumerable<Mesh> meshes)
        {
            ArmAllMesh.Clear();
            ArmAllMesh.AddRange(meshes);
            ArmCollisionCircles.Clear();
            ArmCollisionCircles.AddRange(ArmAllMesh.Select(m => m.GetBoundingBox(true)).Where(b => b.IsValid).Select(b => new CollisionCircle(b.Center, b.Diagonal.Length / 2)));
        }
    }
}
