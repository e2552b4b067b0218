using MyMath;

namespace MyCore
{
    /// <summary>
    /// A mesh face as its vertices and its normal.
    /// </summary>
    public class Face
    {
        public Face(Vec3f[] vertices)
        {
            Vertices = vertices;
        }

        public Vec3f[] Vertices { get; }
        public Vec3f Normal { get; set; }
    }
}
