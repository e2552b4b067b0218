/*
 * Wraps joint values as a pose and can turn them into an Ang of the plain values in joint order.
 */
using System.Linq;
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
            return new Ang(Joints.Values.Select(v => v.Jvalue).ToArray());
        }
    }
}
