using MyMath;

namespace EltaFen
{
    /// <summary>
    /// Exponential coordinates of a rotation: unit axis Omghat and angle Theta (rad).
    /// </summary>
    public class OmghatTheta
    {
        public OmghatTheta(Vec3f omghat, float theta)
        {
            Omghat = omghat;
            Theta = theta;
        }

        public Vec3f Omghat { get; }
        public float Theta { get; }
    }
}
