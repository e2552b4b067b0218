using MyMath;

namespace EltaFen
{
    /// <summary>
    /// A rotation matrix (SO(3)).
    /// </summary>
    public class RotationTransform
    {
        public RotationTransform(Mat3x3 r)
        {
            R = r;
        }

        public Mat3x3 R { get; }
    }
}
