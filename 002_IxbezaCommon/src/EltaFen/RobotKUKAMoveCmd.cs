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

        /// <summary>
        /// A point-to-point move: the angles of the target in the state nearest to the previous angles.
        /// </summary>
        public override void SetRobotStateAndAngleof6(RobotCmd preCmd)
        {
            base.SetRobotStateAndAngleof6(preCmd);
            FromRobot?.SolveMoveAngles(this, preCmd, false);
        }

        public override string ToString()
        {
            return $"PTP {{POS: {new MyMath.Pos_XYZ_Euler_ZYX_KUKA(TargetPlaneMatrix)}, TURN:{Turn}}}";
        }

        /// <summary>
        /// The KUKA form of a command.
        /// </summary>
        public static RobotCmd Convert(RobotCmd rc, Robot6D robot)
        {
            return robot.ConvertCommand(rc, () => new LineCommandKUKA(), () => new PTPCommandKUKA(), t => new SetToolCommandKUKA(t.Id, t.TCP),
                () => new SetRootFrameCommandKUKA(Plane.WorldXY), d => new SetDigOutCommandKUKA(d.DigName, d.DigBool), s => new StopCommandKUKA(s));
        }
    }
}
