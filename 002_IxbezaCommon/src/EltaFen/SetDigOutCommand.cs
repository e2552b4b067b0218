/*
 * A command that carries one output name and a Boolean value. The base class writes a neutral
 * SetDigOut line joined with splitter and sends an IO packet for JSON transport. The KUKA, ABB and
 * UR subclasses override ToString to emit their own statements, and the UR form waits on a socket
 * variable instead of setting an output.
 */
using Newtonsoft.Json;
using Rhino.Geometry;
using MyCore;
using Plane = Rhino.Geometry.Plane;
using Point3d = Rhino.Geometry.Point3d;
using Vector3d = Rhino.Geometry.Vector3d;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// UR机器人无SetDig(输出指令),所以UR写为:if 判断 SetDigOutCommand.DigName == DigName/DigBool "Wait socket_get_var(string name) == bool yes"
    /// </summary>
    public class SetDigOutCommand : RobotCmd
    {
        private string digName;
        private bool digBool;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RobotCmd DeepCopy()
        {
            // A member-wise copy; this class adds only a string and a bool, both of which are
            // copied with it.
            return (RobotCmd)this.MemberwiseClone();
        }

        public virtual string DigName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return digName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { digName = value; }
        }

        public virtual bool DigBool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return digBool; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { digBool = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Concat("SetDigOut", splitter, DigName, splitter, DigBool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override JSON_CMD ConvetToJSONCMD(int id)
        {
            // Name and value travel as separate IO fields under CMD SetDigOut, with the command's
            // GUID and the given packet id.
            return new JSON_CMD_IO
            {
                Header = new JSONHeader { PACKID = id, GUID = this.GUID, SENDER = JSONContent.ProjSender.SellaVia3Dp },
                CMD = "SetDigOut",
                NAME = DigName,
                VALUE = DigBool
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetDigOutCommand(string digName, bool digBool)
        {
            this.digName = digName;
            this.digBool = digBool;
        }
    }

    public partial class SetDigOutCommandKUKA : SetDigOutCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // OUT_3 (or 3) -> $OUT[3]; any other name is a declared SIGNAL
            var n = System.Text.RegularExpressions.Regex.Match(DigName, "(?<=^(OUT_)?)[0-9]+$");
            return string.Concat(n.Success ? "$OUT[" + n.Value + "]" : DigName, "=", DigBool ? "TRUE" : "FALSE");
        }
    }

    public partial class SetDigOutCommandABB : SetDigOutCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // For example, name do1 with true gives SetDO do1, 1;.
            return string.Concat("SetDO ", DigName, ", ", DigBool ? 1 : 0, ";");
        }
    }

	public partial class SetDigOutCommandUR : SetDigOutCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Waits instead of setting: it loops on sync() until the socket variable named DigName
            // equals 1 or 0. The result spans three lines, which WriteFile re-indents.
            return string.Concat("while (not(socket_get_var(\"", DigName, "\") == ", DigBool ? 1 : 0, ")):\n  sync()\nend");
        }
    }
}
