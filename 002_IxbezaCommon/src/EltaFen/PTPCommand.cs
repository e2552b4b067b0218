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

        /// <summary>
        /// The time (s) of the joints' move from the previous command's angles: the largest turn at OriVel_deg_s,
        /// and the external axes.
        /// </summary>
        public override double GetNeededTimeInSeconds(RobotCmd previousCmd)
        {
            var turn = Common.GetMaxmiumDeltaAngleInRadianFromAngleof6(previousCmd.Angle1To6_rad, Angle1To6_rad) * 180 / System.Math.PI;
            return System.Math.Max(base.GetNeededTimeInSeconds(previousCmd), GetTime(turn, MoveVel.OriVel_deg_s));
        }

        public override string ToString()
        {
            return "PTP " + PoseToString();
        }
    }
}
