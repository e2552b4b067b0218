using System;
using System.IO;

namespace FUCore.Enums
{
    public static class FUCoreEnum
    {
        public static class 环境
        {
            /// <summary>
            /// The name of the folder the program runs from.
            /// </summary>
            public static string ParentRootDirRel => Path.GetFileName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        }
    }
}
