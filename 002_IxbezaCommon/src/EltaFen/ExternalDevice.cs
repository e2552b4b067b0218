using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A device that moves the robot root (a track, a positioner).
    /// </summary>
    public abstract class ExternalDevice
    {
        /// <summary>
        /// The robot root plane for an external-axis value.
        /// </summary>
        internal abstract Plane GetRootPlane(EAValue e);

        public abstract void GetExternalDeviceGeoForPreview(EAValue eAxis, Robot6D robot);
    }
}
