using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A linear move of the TCP to a target plane; each brand prints it in its own language.
    /// </summary>
    public class LineCommand : MoveCommand
    {
        public LineCommand() : this(Plane.WorldXY, null, new MovementVel(), 0, 0, null)
        {
        }

        public LineCommand(Plane targetPl, EAValue eaxis, MovementVel movementVel, double zonedata, int state, string turn)
            : base(targetPl, eaxis, movementVel, zonedata, state, turn)
        {
            RawTCP = targetPl;
        }

        /// <summary>
        /// The angles of the target by inverse kinematics; a linear move keeps the previous robot state.
        /// </summary>
        public override void SetRobotStateAndAngleof6(RobotCmd preCmd)
        {
            base.SetRobotStateAndAngleof6(preCmd);
            FromRobot?.SolveMoveAngles(this, preCmd, true);
        }

        public override RobotCmd DeepCopy()
        {
            return (RobotCmd)MemberwiseClone();
        }

        public override string ToString()
        {
            return "LIN " + PoseToString();
        }
    }
}
