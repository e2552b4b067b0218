using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A KUKA move command.
    /// </summary>
    public class RobotKUKAMoveCmd : MoveCommand
    {
        public RobotKUKAMoveCmd(Plane targetPl, EAValue eaxis, MovementVel movementVel, double zonedata, int state, string turn)
            : base(targetPl, eaxis, movementVel, zonedata, state, turn)
        {
            RawTCP = targetPl;
        }

        public override RobotCmd DeepCopy()
        {
            return (RobotCmd)MemberwiseClone();
        }

        /// <summary>
        /// The KUKA form of a command.
        /// </summary>
        public static RobotCmd Convert(RobotCmd rc, Robot6D robot)
        {
            RobotCmd k;
            if (rc is LineCommandKUKA || rc is PTPCommandKUKA || rc is RobotKUKAMoveCmd || rc is SetRootFrameCommandKUKA)
                k = rc.DeepCopy();
            else if (rc is MoveCommand m && (rc is LineCommand || rc is PTPCommand))
                k = CopyMove(rc is LineCommand ? (MoveCommand)new LineCommandKUKA() : new PTPCommandKUKA(), m);
            else if (rc is SetToolCommand t)
                k = new SetToolCommandKUKA(t.Id, t.TCP);
            else if (rc is SetRootFrameCommand)
                k = new SetRootFrameCommandKUKA(Plane.WorldXY);
            else if (rc is SetDigOutCommand d)
                k = rc is SetDigOutCommandKUKA ? rc.DeepCopy() : new SetDigOutCommandKUKA(d.DigName, d.DigBool);
            else if (rc is StopCommand s)
                k = new StopCommandKUKA(s);
            else
                k = rc.DeepCopy();
            k.FromRobot = robot;
            return k;
        }

        private static MoveCommand CopyMove(MoveCommand k, MoveCommand m)
        {
            k.RawTCP = m.RawTCP;
            k.MoveVel = m.MoveVel;
            k.ZoneData = m.ZoneData;
            k.Turn = m.Turn;
            k.RobotState = m.RobotState;
            k.ExternalAxis = m.ExternalAxis;
            k.Angle1To6_rad = m.Angle1To6_rad;
            k.wbase = m.wbase;
            k.GUID = m.GUID;
            return k;
        }
    }
}
