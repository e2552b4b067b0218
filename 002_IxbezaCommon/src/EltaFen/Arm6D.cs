using System.Collections.Generic;

namespace EltaFen
{
    /// <summary>
    /// A serial arm of six joints.
    /// </summary>
    public class Arm6D : ArmXD
    {
        public Arm6D(string name, List<RobotJoint> joints, List<LinkGroup> links) : base(name, joints, links)
        {
        }
    }
}
