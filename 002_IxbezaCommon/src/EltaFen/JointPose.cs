using System;
using MyCore;

namespace EltaFen
{
    /// <summary>
    /// A pose given by joint values.
    /// </summary>
    public class JointPose
    {
        public JointPose(JointValueGroup joints)
        {
            Joints = joints;
        }

        public JointValueGroup Joints { get; }

        public Ang ToAngleConstruction()
        {
            throw new NotImplementedException("J9");
        }
    }
}
