using Rhino.Geometry;

namespace MyCore
{
    /// <summary>
    /// A command that moves the TCP to a target plane.
    /// </summary>
    public interface ITransformCmd
    {
        Plane RawTCP { get; set; }
        Transform TargetPlaneMatrix { get; }
    }
}
