/*
 * Exercises the canvas and UI helpers: icon greying and overlays, a message box under a capsule,
 * implied palette styles, capsule grip painting, form placement at the mouse, user object files,
 * preview drawing, and the command and view model types. Pixel checks use Filled for solid bitmaps
 * and Is for single ARGB comparisons. The user object test swaps Folders.DefaultUserObjectFolder
 * and restores it in a finally block, and the form test replaces Instances.ActiveCanvas, so both
 * change global state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EltaFen;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Rhino.Display;
using Xunit;

namespace Tests
{
    public class J14_CanvasHelpers
    {
        /// <summary>
        /// Returns a w by h bitmap cleared to c; the Graphics is disposed before returning, and the
        /// bitmap goes to the caller.
        /// </summary>
        static Bitmap Filled(int w, int h, Color c)
        {
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp)) g.Clear(c);
            return bmp;
        }

        /// <summary>
        /// Yellow fill with black edge and text, so pixel checks can tell fill apart from border
        /// and text.
        /// </summary>
        static readonly GH_PaletteStyle Yellow = new GH_PaletteStyle(Color.Yellow, Color.Black, Color.Black);

        /// <summary>
        /// Compares ToArgb values because Color equality also weighs whether a colour is named, so
        /// Color.Blue would not equal the same pixel read back by GetPixel.
        /// </summary>
        static void Is(Color expected, Bitmap bmp, int x, int y) => Assert.Equal(expected.ToArgb(), bmp.GetPixel(x, y).ToArgb());

        [Fact]
        public void Grey_invalid_look_locker_and_ornament()
        {
            var icon = Filled(24, 24, Color.FromArgb(200, 30, 30));
            var grey = Common.ReturnBmpByIsValid(icon);
            // The icon is one colour, so any interior pixel such as (5, 5) shows the single grey
            // made from it.
            Is(Color.FromArgb(81, 81, 81), grey, 5, 5);

            var locker = new Bitmap(24, 24);
            locker.SetPixel(20, 20, Color.Blue);
            // The locker is transparent except for one blue pixel at (20, 20); drawn over the
            // greyed icon, only that pixel turns blue and (5, 5) keeps the grey.
            var locked = Common.ReturnBmpByIsValid(icon, locker);
            Is(Color.Blue, locked, 20, 20);
            Is(grey.GetPixel(5, 5), locked, 5, 5);

            // An 8×8 ornament on a 24×24 icon lands in the bottom-right corner: (16, 16), where 16
            // = 24 − 8, is lime, while (15, 15) still matches the icon.
            var marked = Common.AddOrnament(icon, Filled(8, 8, Color.Lime));
            Is(Color.Lime, marked, 16, 16);
            Is(icon.GetPixel(15, 15), marked, 15, 15);
        }

        [Theory]
        [InlineData("Hi")]
        [InlineData("A message wider than the box")]
        public void RenderMessage_draws_under_the_capsule(string message)
        {
            var bmp = new Bitmap(400, 100);
            // The capsule box spans x 170 to 230 and y 10 to 40, so its centre is x = 200 and its
            // bottom is y = 40.
            var capsule = GH_Capsule.CreateCapsule(new RectangleF(170, 10, 60, 30), GH_Palette.Normal);
            Rectangle rect;
            using (var g = Graphics.FromImage(bmp)) rect = Common.RenderMessage(g, message, Yellow, capsule);
            Assert.Equal(capsule.Box.Bottom, rect.Top);
            Assert.InRange(rect.Left + rect.Width / 2, 199, 201);
            // A two-letter message keeps the capsule's width of 60; the longer text widens the box
            // beyond it.
            Assert.True(message.Length > 2 ? rect.Width > capsule.Box.Width : rect.Width == capsule.Box.Width);
            Is(Color.Yellow, bmp, rect.Left + 1, rect.Top + 1);
            Is(Color.Black, bmp, rect.Left, rect.Top + 2);
            // Scans the middle row inside the border for a green channel below 128; the yellow
            // fill has green 255, so such a pixel comes from the black text.
            Assert.Contains(Enumerable.Range(rect.Left + 1, rect.Width - 2), x => bmp.GetPixel(x, rect.Top + rect.Height / 2).G < 128);
        }

        [Fact]
        public void Implied_styles_differ()
        {
            // Five flag combinations, namely none, each flag alone, and the first with the third,
            // must each give a distinct fill.
            Func<GH_Palette, bool, bool, bool, GH_PaletteStyle> style = Common.GeneralAttributesGetImpliedStyle;
            var n = GH_Palette.Normal;
            var styles = new[] { style(n, false, false, false), style(n, true, false, false), style(n, false, true, false), style(n, false, false, true), style(n, true, false, true) };
            Assert.Equal(styles.Length, styles.Select(s => s.Fill).Distinct().Count());
            // Styles are shared instances: with the second flag set, an Error palette plus the
            // third flag gives exactly the object that Normal with only the second flag gives, so
            // that flag takes precedence over both.
            Assert.Same(styles[2], style(GH_Palette.Error, false, true, true));
            Assert.Same(GH_Skin.palette_warning_standard, style(GH_Palette.Warning, false, false, true));
        }

        [Fact]
        public void NewRender_body_and_grip_colours()
        {
            // The box spans x 20 to 80 and y 10 to 50, with input grips at y 20 and 40 and an
            // output grip at y 30.
            var capsule = GH_Capsule.CreateCapsule(new RectangleF(20, 10, 60, 40), GH_Palette.Normal);
            capsule.AddInputGrip(20); capsule.AddInputGrip(40); capsule.AddOutputGrip(30);
            var bmp = new Bitmap(100, 60);
            // Key 1 picks the second input grip, at y 40, and paints it blue; grips without an
            // entry come out white, drawn two pixels outside the box at x 18 and x 82.
            using (var g = Graphics.FromImage(bmp)) capsule.NewRender(g, Yellow, false, new Dictionary<int, Color> { { 1, Color.Blue } });
            Is(Color.Yellow, bmp, 50, 30);
            Is(Color.White, bmp, 18, 20);
            Is(Color.Blue, bmp, 18, 40);
            Is(Color.White, bmp, 82, 30);
            // Repainting with the selected flag gives the grip at (18, 40) the selected normal
            // palette's edge colour in place of the blue.
            using (var g = Graphics.FromImage(bmp)) capsule.RenderEngine.NewRenderGrips_Alternative(g, capsule, true);
            Is(GH_Skin.palette_normal_selected.Edge, bmp, 18, 40);
        }

        [Fact]
        public void SetFormByMouseCenter_centres_the_form()
        {
            // The expected screen point below is computed from this same canvas.
            Instances.ActiveCanvas = new GH_Canvas();
            var form = new Form { Size = new Size(200, 100) };
            form.SetFormByMouseCenter(new GH_CanvasMouseEvent(new MouseEventArgs(MouseButtons.Left, 1, 300, 250, 0)));
            var mouse = Instances.ActiveCanvas.PointToScreen(new Point(300, 250));
            // Manual start position makes the assigned Location count when the form is shown.
            Assert.Equal(FormStartPosition.Manual, form.StartPosition);
            // A 200×100 form is centred by taking half its size, 100 and 50, off the mouse's
            // screen point.
            Assert.Equal(new Point(mouse.X - 100, mouse.Y - 50), form.Location);
        }

        [Fact]
        public void User_objects_written_and_removed()
        {
            // A Guid-named folder under the temp path keeps runs apart; the UserObjects subfolder
            // is not created here, so the write calls must produce it.
            var root = Path.Combine(Path.GetTempPath(), "J14_" + Guid.NewGuid().ToString("N"));
            var dir = Path.Combine(root, "UserObjects");
            var before = Folders.DefaultUserObjectFolder;
            Folders.DefaultUserObjectFolder = dir;
            try
            {
                Common.CreateFileFromBytes(new byte[] { 9 }, dir, "Mine.ghuser");
                // With a null first argument, the bytes are saved as Mini.ghuser in the swapped
                // default folder.
                Common.CreateUserObject(null, new byte[] { 4, 5 }, "Mini");
                Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(Path.Combine(dir, "Mini.ghuser")));
                // Only Mini.ghuser goes; Mine.ghuser stays with its single byte.
                Common.DeleteUserObject(null);
                Assert.Equal(new[] { Path.Combine(dir, "Mine.ghuser") }, Directory.GetFiles(dir));
                Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(dir, "Mine.ghuser")));
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving the global folder
                // pointing at the deleted temporary one.
                Folders.DefaultUserObjectFolder = before;
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Its pipeline records each draw call in Drawn for inspection.
        /// </summary>
        class Args : IGH_PreviewArgs { public DisplayPipeline Pipeline { get; } = new DisplayPipeline(); }

        class Param : GH_DocumentObject, IGH_PreviewObject { public bool Hidden { get; set; } }

        [Fact]
        public void Previews_and_preview_state()
        {
            var mat = new DisplayMaterial(Color.Gray);
            var links = new List<Link> { new Link(new DisplayMaterial(), "X"), new Link(new DisplayMaterial(), "Y") };
            var args = new Args();
            links.RenderGeoList(args, mat);
            Common.PreviewXYZEAxis("Y", links, args);
            // Value[1] of each call is the material, so RenderGeoList gives two entries with mat,
            // and the preview for "Y" adds one entry with that link's own material.
            Assert.Equal(new object[] { mat, mat, links[1].DisplayMat }, args.Pipeline.Drawn.Select(d => d.Value[1]));

            var param = new Param();
            Common.PerformPreviewPlane(param, true);
            Assert.True(param.Hidden);
        }

        /// <summary>
        /// The setter passes no name to OnPropertyChanged, yet Speed is expected as the reported
        /// name.
        /// </summary>
        class ViewModel : MyViewModelBase { public int Speed { set => OnPropertyChanged(); } }

        [Fact]
        public void Command_and_view_model()
        {
            int runs = 0;
            new MyCommand(() => runs++).Execute(null);
            Assert.Equal(1, runs);

            var vm = new ViewModel();
            string name = null;
            vm.PropertyChanged += (s, e) => name = e.PropertyName;
            vm.Speed = 5;
            Assert.Equal("Speed", name);
        }
    }
}
