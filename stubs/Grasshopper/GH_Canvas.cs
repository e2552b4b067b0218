// Stand-in for Grasshopper (the plug-in host): the canvas and capsule types its components draw with. There is
// no canvas here; these hold only what the library's drawing helpers use.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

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

    /// <summary>The host's skin: user-settable palette colours (the defaults here are plain picks).</summary>
    public static class GH_Skin
    {
        public static GH_PaletteStyle palette_normal_standard = new GH_PaletteStyle(Color.FromArgb(200, 200, 200), Color.Black, Color.Black);
        public static GH_PaletteStyle palette_normal_selected = new GH_PaletteStyle(Color.FromArgb(150, 220, 40), Color.FromArgb(0, 60, 0), Color.Black);
        public static GH_PaletteStyle palette_hidden_standard = new GH_PaletteStyle(Color.FromArgb(140, 140, 140), Color.Black, Color.White);
        public static GH_PaletteStyle palette_hidden_selected = new GH_PaletteStyle(Color.FromArgb(100, 160, 30), Color.FromArgb(0, 60, 0), Color.White);
        public static GH_PaletteStyle palette_locked_standard = new GH_PaletteStyle(Color.FromArgb(170, 170, 170), Color.FromArgb(110, 110, 110), Color.FromArgb(90, 90, 90));
        public static GH_PaletteStyle palette_locked_selected = new GH_PaletteStyle(Color.FromArgb(160, 185, 130), Color.FromArgb(90, 120, 60), Color.FromArgb(90, 90, 90));
        public static GH_PaletteStyle palette_warning_standard = new GH_PaletteStyle(Color.FromArgb(255, 140, 20), Color.FromArgb(80, 10, 0), Color.Black);
        public static GH_PaletteStyle palette_warning_selected = new GH_PaletteStyle(Color.FromArgb(255, 200, 30), Color.FromArgb(80, 60, 0), Color.Black);
        public static GH_PaletteStyle palette_error_standard = new GH_PaletteStyle(Color.FromArgb(200, 0, 0), Color.FromArgb(60, 0, 0), Color.White);
        public static GH_PaletteStyle palette_error_selected = new GH_PaletteStyle(Color.FromArgb(255, 80, 60), Color.FromArgb(80, 0, 0), Color.White);
    }

    public class GH_Capsule
    {
        public Rectangle Box { get; private set; }
        public List<PointF> InputGrips { get; } = new List<PointF>();
        public List<PointF> OutputGrips { get; } = new List<PointF>();
        public GH_CapsuleRenderEngine RenderEngine { get; } = new GH_CapsuleRenderEngine();

        /// <summary>
        /// The palette argument is ignored and the capsule stores no palette, whereas Grasshopper's
        /// capsule is drawn in the colours of the palette it was created with.
        /// </summary>
        public static GH_Capsule CreateCapsule(RectangleF box, GH_Palette palette) => new GH_Capsule { Box = Rectangle.Round(box) };

        public void AddInputGrip(float y) => InputGrips.Add(new PointF(Box.Left, y));
        public void AddOutputGrip(float y) => OutputGrips.Add(new PointF(Box.Right, y));
    }

    /// <summary>
    /// Empty in this stub, with nothing to render with, unlike Grasshopper's engine, which draws
    /// capsules.
    /// </summary>
    public class GH_CapsuleRenderEngine
    {
    }

    public class GH_Canvas : Control
    {
    }
}

namespace Grasshopper.GUI
{
    public class GH_CanvasMouseEvent
    {
        /// <summary>The host makes it from the canvas viewport and the WinForms event.</summary>
        public GH_CanvasMouseEvent(MouseEventArgs e)
        {
            ControlLocation = e.Location;
        }

        public Point ControlLocation { get; }
    }
}

namespace Grasshopper.Kernel
{
    public static class GH_FontServer
    {
        public static Font Standard { get; } = new Font(FontFamily.GenericSansSerif, 8f);
    }
}
