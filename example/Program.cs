/*
 * Builds a KUKA arm from a table of link parameters and computes a TCP from six joint angles. It
 * then maps that TCP back with inverse kinematics and converts a linear move to a KRL line.
 * Finally it writes a two-move program to a temp folder and computes a box mesh's mass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EltaFen;
using Rhino.Display;
using Rhino.Geometry;

namespace Example
{
    /// <summary>
    /// The host's part: builds a KUKA arm, moves it, prints its robot code and a link's mass.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var dh = new Dictionary<string, double>
            {
                ["a0"] = 0, ["alpha0"] = 0, ["d1"] = 400, ["a1"] = 25, ["alpha1"] = -90, ["d2"] = 0,
                ["a2"] = 455, ["alpha2"] = 0, ["d3"] = 0, ["a3"] = 35, ["alpha3"] = -90, ["d4"] = 420,
                ["a4"] = 0, ["alpha4"] = 90, ["d5"] = 0, ["a5"] = 0, ["alpha5"] = -90, ["d6"] = 0, ["flange"] = 80
            };
            // Every axis from A1 to A6 gets the same range, -350 to 350.
            var limits = Enumerable.Range(1, 6).ToDictionary(i => "A" + i, i => new Interval(-350, 350));
            // The same empty list is passed for all seven link arguments of the robot.
            var none = new List<Link>();
            var robot = new RobotKUKA(none, none, none, none, none, none, none, dh, limits, new RobotKUKAIniSet());

            // The angles are written in degrees and converted to radians before Angleof6Axis is
            // built.
            var angles = new Angleof6Axis(new List<double> { 10, -60, 80, 20, 30, 40 }.Select(Rhino.RhinoMath.ToRadians).ToList());
            var tcp = robot.GetTCPFromAngle(angles, Plane.WorldXY, Transform.Identity);
            Console.WriteLine("TCP at " + angles + ": " + tcp.Origin);
            // The robot state of the starting angles is passed along so inverse kinematics chooses
            // that configuration.
            var back = robot.IKFromTramsform(tcp.ToMtx(), robot.GetRobotStateFromAngle(new JointCommand(angles, null)));
            Console.WriteLine("Inverse kinematics: " + back);

            // The target lies 100 above the TCP along world Z and keeps the TCP's X and Y axes.
            var target = new Plane(tcp.Origin + new Vector3d(0, 0, 100), tcp.XAxis, tcp.YAxis);
            // ConvertToCmd turns the generic LineCommand into its KUKA form, which the cast here
            // expects.
            var lin = (LineCommandKUKA)robot.ConvertToCmd(new LineCommand(target, null, new MovementVel(250, 30, 0, 0), 5, 0, null), robot);
            Console.WriteLine("KRL: " + RobotKUKAConst.KRLLine(lin));

            robot.RobotCommands = new List<RobotCmd> { new PTPCommand(target, null, new MovementVel(250, 30, 0, 0), 0, 0, null), new LineCommand(tcp, null, new MovementVel(100, 30, 0, 0), 0, 0, null) };
            var file = Path.Combine(Path.GetTempPath(), "IxbezaExample", "demo");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The path has no extension; the message below adds .src to name the written program.
            robot.WriteFile(file, true);
            Console.WriteLine("KRL program: " + file + ".src");

            var box = new Mesh();
            for (int v = 0; v < 8; v++)
            {
                // The bits of v pick the corner: bit 0 adds 20 in X, bit 1 adds 10 in Y and bit 2
                // adds 30 in Z. So v = 5 gives (120, 50, 30).
                box.Vertices.Add(100 + 20 * (v & 1), 50 + 10 * ((v >> 1) & 1), 30 * ((v >> 2) & 1));
            }
            // Each of the six quads lists four of the eight corners by index, one quad per box
            // side.
            foreach (var f in new[] { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } })
            {
                box.Faces.AddFace(f[0], f[1], f[2], f[3]);
            }
            // The value 7800 matches steel's density in kg per cubic metre. The box encloses 20 x
            // 10 x 30 = 6000 cubic mm.
            var link = new Link(box, new DisplayMaterial(), "box", 7800);
            Console.WriteLine("Mass of a 20 x 10 x 30 mm steel box: " + link.Inertia_body_COM_aligned_world_m_kg.com_mass_kg + " kg");
        }
    }
}
