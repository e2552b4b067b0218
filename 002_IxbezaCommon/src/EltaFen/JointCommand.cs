using System.Linq;
using MyCore;

namespace EltaFen
{
    /// <summary>
    /// A move to six joint angles (rad).
    /// </summary>
    public class JointCommand : RobotCmd
    {
        public JointCommand(Angleof6Axis angle1To6_rad, EAValue eaxis, double velPercent = 100) : base(eaxis, 0)
        {
            Angle1To6_rad = angle1To6_rad;
            VelPercent = velPercent;
        }

        /// <summary>
        /// Joint speed in percent of the maximum.
        /// </summary>
        public double VelPercent { get; set; }

        /// <summary>
        /// Joint speed (deg/s) at 100 percent.
        /// </summary>
        public double MaxVel_deg_s { get; set; } = 180;

        /// <summary>
        /// The time (s) of the joints' move from the previous command's angles: the largest turn at VelPercent of
        /// MaxVel_deg_s.
        /// </summary>
        public override double GetNeededTimeInSeconds(RobotCmd previousCmd)
        {
            return GetTime(Common.GetMaxmiumDeltaAngleInRadianFromAngleof6(previousCmd.Angle1To6_rad, Angle1To6_rad) * 180 / System.Math.PI, MaxVel_deg_s * VelPercent / 100);
        }

        public override Angleof6Axis GetAngle(int robotstate)
        {
            return Angle1To6_rad;
        }

        public override void SetRobotStateAndAngleof6(RobotCmd preCmd)
        {
            RobotState = FromRobot?.GetRobotStateFromAngle(this) ?? RobotState;
        }

        public override RobotCmd DeepCopy()
        {
            var c = (JointCommand)MemberwiseClone();
            c.Angle1To6_rad = Angle1To6_rad?.DeepCopy();
            c.ExternalAxis = ExternalAxis?.DeepCopy();
            return c;
        }

        public override JSON_CMD ConvetToJSONCMD(int id)
        {
            return new JSON_CMD_MOVE
            {
                Header = new JSONHeader { PACKID = id, GUID = GUID, SENDER = JSONContent.ProjSender.SellaVia3Dp },
                Content = new JSONContent
                {
                    EXAX = ExternalAxis,
                    JOINT = Angle1To6_rad.Values.Select(a => (float)(a * 180 / System.Math.PI)).ToArray(),
                    CMD = "Joint"
                }
            };
        }

        public override string ToString()
        {
            return "JOINT " + Angle1To6_rad;
        }
    }
}
