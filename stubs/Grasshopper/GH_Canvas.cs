// Stand-in for Grasshopper (the plug-in host): the canvas and capsule types its components draw with. There is
// no canvas here; these hold only what the library's drawing helpers use.
using System.Drawing;

namespace Grasshopper.GUI.Canvas
{
    public enum GH_Palette
    {
        Normal,
        Hidden,
        Locked,
        Warning,
        Error,
        Black,
        White,
        Grey,
        Blue,
        Pink,
        Brown,
        Transparent
    }

    public class GH_PaletteStyle
    {
        public GH_PaletteStyle(Color fill, Color edge, Color text)
        {
            Fill = fill;
            Edge = edge;
            Text = text;
        }

        public Color Fill { get; set; }
        public Color Edge { get; set; }
        public Color Text { get; set; }
    }

    public class GH_Capsule
    {
    }

    public class GH_CapsuleRenderEngine
    {
    }

    public class GH_Canvas
    {
    }
}

namespace Grasshopper.GUI
{
    public class GH_CanvasMouseEvent
    {
    }
}
