// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Display.DisplayMaterial, the colour a mesh is shaded with.
using System.Drawing;

namespace Rhino.Display
{
    public class DisplayMaterial
    {
        public DisplayMaterial()
        {
            Diffuse = Color.White;
        }

        public DisplayMaterial(Color diffuse)
        {
            Diffuse = diffuse;
        }

        public Color Diffuse { get; set; }
    }
}
