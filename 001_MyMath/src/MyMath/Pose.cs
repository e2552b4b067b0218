/*
 * Couples a Vec3f position with a System.Numerics Matrix4x4 orientation; the constructor only
 * stores both.
 */
using System.Numerics;
using System.Runtime.CompilerServices;

namespace MyMath
{
    public struct Pose
    {
        public Vec3f Position;
        public Matrix4x4 Orientation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pose(Vec3f position, Matrix4x4 orientation)
        {
            this.Position = position;
            this.Orientation = orientation;
        }
    }
}
