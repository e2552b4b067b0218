// Stand-in for RhinoCommon (the Rhino 3D CAD host): RhinoApp writes to the console instead of Rhino's command line.
using System;

namespace Rhino
{
    public static class RhinoApp
    {
        public static void Write(string message)
        {
            Console.Write(message);
        }

        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }
}
