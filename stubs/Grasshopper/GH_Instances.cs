// Stand-in for Grasshopper (the plug-in host): its application-wide instances and folders. The host sets these;
// here they are plain settable values.
using System;
using System.IO;
using Grasshopper.GUI.Canvas;

namespace Grasshopper
{
    public static class Instances
    {
        public static GH_Canvas ActiveCanvas { get; set; }
    }

    public static class Folders
    {
        public static string DefaultUserObjectFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Grasshopper", "UserObjects") + Path.DirectorySeparatorChar;
    }
}
