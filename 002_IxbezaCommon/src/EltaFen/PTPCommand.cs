using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A point-to-point (joint interpolated) move of the TCP to a target plane.
    /// </summary>
    public class PTPCommand : MoveCommand
    {
        public PTPCommand() : this(Plane.WorldXY, null, new MovementVel(), 0, 0, null)
        {
        }

        public PTPCommand(Plane targetPl, EAValue eaxis, MovementVel movementVel, double zonedata, int state, string turn)
            : base(targetPl, eaxis, movementVel, zonedata, state, turn)
        {
            RawTCP = targetPl;
        }

        /// <summary>
        /// The angles of the target by inverse kinematics; a PTP move takes the state nearest to the previous angles.
        /// </summary>
        public override void SetRobotStateAndAngleof6(RobotCmd preCmd)
        {
            base.SetRobotStateAndAngleof6(preCmd);
            FromRobot?.SolveMoveAngles(this, preCmd, false);
        }

        public override RobotCmd DeepCopy()
        {
            return (RobotCmd)MemberwiseClone();
        }

        public override string ToString()
        {
            return "PTP " + PoseToString();
        }
    }
}
