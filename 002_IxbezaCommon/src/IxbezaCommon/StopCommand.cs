using Rhino.Geometry;
using MyCore;
using Plane = Rhino.Geometry.Plane;
using Point3d = Rhino.Geometry.Point3d;
using Vector3d = Rhino.Geometry.Vector3d;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    public class StopCommand : RobotCmd
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RobotCmd DeepCopy()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override JSON_CMD ConvetToJSONCMD(int id)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommand()
        { }
    }
    public class StopCommandKUKA : StopCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandKUKA()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandKUKA(StopCommand stopcmd)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }
    public class StopCommandABB : StopCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandABB()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandABB(StopCommand stopcmd)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }
    public class StopCommandUR : StopCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandUR()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandUR(StopCommand stopcmd)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }
}
