/*
 * A stop command and its KUKA, ABB and UR forms, which differ only in the statement they print:
 * HALT, Stop; or halt. Each brand class can be built from a generic StopCommand. The protected
 * copy constructor keeps the GUID, external axes, robot state and work base, so ConvertToCmd can
 * swap in the brand form while keeping the command's identity.
 */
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
            // A member-wise copy; the class adds no fields of its own.
            return (RobotCmd)this.MemberwiseClone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "Stop";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override JSON_CMD ConvetToJSONCMD(int id)
        {
            // Sent as a move packet whose content carries the external-axis values and CMD Stop.
            return new JSON_CMD_MOVE
            {
                Header = new JSONHeader { PACKID = id, GUID = this.GUID, SENDER = JSONContent.ProjSender.SellaVia3Dp },
                Content = new JSONContent { EXAX = this.ExternalAxis, CMD = "Stop" }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommand()
        { }

        /// <summary>
        /// The brand form of a stop command: the same command (GUID, external axes, state, work base).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected StopCommand(StopCommand stopcmd) : base(stopcmd.ExternalAxis, stopcmd.RobotState)
        {
            // GUID and work base are copied here, while external axes and robot state go through
            // the base constructor.
            this.GUID = stopcmd.GUID;
            this.wbase = stopcmd.wbase;
        }
    }
    public class StopCommandKUKA : StopCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandKUKA()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandKUKA(StopCommand stopcmd) : base(stopcmd)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "HALT";
        }
    }
    public class StopCommandABB : StopCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandABB()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandABB(StopCommand stopcmd) : base(stopcmd)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "Stop;";
        }
    }
    public class StopCommandUR : StopCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandUR()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StopCommandUR(StopCommand stopcmd) : base(stopcmd)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "halt";
        }
    }
}
