namespace EltaFen
{
    /// <summary>
    /// A robot system of one or more arms working in parallel.
    /// </summary>
    public class RobotXD : RobotParallel
    {
        public RobotXD()
        {
        }

        public RobotXD(ArmXD arm) : base(arm)
        {
        }

        public RobotXD(ArmWrapper robot) : base(robot)
        {
        }
    }
}
