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
            return default;
        }

        public virtual string DigName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        public virtual bool DigBool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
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
        public SetDigOutCommand(string digName, bool digBool)
        {
        }
    }

    public partial class SetDigOutCommandKUKA : SetDigOutCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }

    public partial class SetDigOutCommandABB : SetDigOutCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }

	public partial class SetDigOutCommandUR : SetDigOutCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }
}
