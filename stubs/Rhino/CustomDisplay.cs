// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Display.CustomDisplay, geometry shown in the viewports
// until disposed. There is no viewport here: it shows nothing.
using System.Drawing;
using Rhino.Geometry;

namespace Rhino.Display
{
    public enum PointStyle
    {
        Simple
    }

    /// <summary>
    /// Unlike RhinoCommon's, this stub is not IDisposable.
    /// </summary>
    public class CustomDisplay
    {
        public CustomDisplay(bool enable)
        {
        }

        public void AddPoint(Point3d point, Color color, PointStyle style, int radius)
        {
        }

        public void Clear()
        {
        }
    }
}
