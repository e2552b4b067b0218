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

        /// <summary>
        /// The time (s) of the move of the TCP from the previous command's: its distance at LineVel (mm/s), its turn
        /// at OriVel_deg_s, and the external axes.
        /// </summary>
        public override double GetNeededTimeInSeconds(RobotCmd previousCmd)
        {
            Plane a = previousCmd.RealTCP, b = RealTCP;
            var turn = System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, (a.XAxis * b.XAxis + a.YAxis * b.YAxis + a.ZAxis * b.ZAxis - 1) / 2)));
            return System.Math.Max(base.GetNeededTimeInSeconds(previousCmd), System.Math.Max(GetTime(a.Origin.DistanceTo(b.Origin), MoveVel.LineVel), GetTime(turn * 180 / System.Math.PI, MoveVel.OriVel_deg_s)));
        }

        /// <summary>
        /// The angles of the interpolated TCP by inverse kinematics in this command's state, nearest to the angles
        /// interpolated joint by joint.
        /// </summary>
        public override Angleof6Axis GetAngleof6AxisFromPreviousCmd(RobotCmd previousCmd, double localpercent)
        {
            var eAxis = GetEAxisValueByLocalPercent(previousCmd, localpercent);
            var angles = FromRobot.IKFromTramsform(FromRobot.GetFlangeInRoot(GetTCPByLocalPercent(previousCmd, localpercent, eAxis).ToMtx(), eAxis), RobotState);
            return FromRobot.GetModifiedAngleof6(angles, GetAngle1to6ByLocalPercent(previousCmd, localpercent));
        }

        /// <summary>
        /// The TCP (world) on the straight line from the previous command's TCP, its orientation turned evenly.
        /// </summary>
        protected override Plane GetTCPByLocalPercent(RobotCmd previousCmd, double localPercent, EAValue eAxis)
        {
            Plane a = previousCmd.RealTCP, b = RealTCP;
            var m = System.Numerics.Matrix4x4.CreateFromQuaternion(System.Numerics.Quaternion.Slerp(ToQuaternion(a), ToQuaternion(b), (float)localPercent));
            return new Plane(a.Origin + (b.Origin - a.Origin) * localPercent, new Vector3d(m.M11, m.M12, m.M13), new Vector3d(m.M21, m.M22, m.M23));
        }

        private static System.Numerics.Quaternion ToQuaternion(Plane p)
        {
            return System.Numerics.Quaternion.CreateFromRotationMatrix(new System.Numerics.Matrix4x4((float)p.XAxis.X, (float)p.XAxis.Y, (float)p.XAxis.Z, 0,
                (float)p.YAxis.X, (float)p.YAxis.Y, (float)p.YAxis.Z, 0, (float)p.ZAxis.X, (float)p.ZAxis.Y, (float)p.ZAxis.Z, 0, 0, 0, 0, 1));
        }

        public override string ToString()
        {
            return "LIN " + PoseToString();
        }
    }
}
