using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A KUKA move that also moves the external axes.
    /// </summary>
    public class RobotKUKAEAMoveCmd : RobotKUKAMoveCmd
    {
        public RobotKUKAEAMoveCmd(Plane targetPl, EAValue eaxis, MovementVel movementVel, double zonedata, int state, string turn)
            : base(targetPl, eaxis, movementVel, zonedata, state, turn)
        {
        }
    }
}
