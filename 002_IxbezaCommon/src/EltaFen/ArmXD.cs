using System;
using System.Collections.Generic;
using MyCore;

namespace EltaFen
{
    /// <summary>
    /// A serial arm of any number of joints: joint i moves link group i.
    /// </summary>
    public class ArmXD : Arm
    {
        public ArmXD(string name, List<RobotJoint> joints, List<LinkGroup> links)
        {
            Name = name;
            Joints = joints;
            Links = links;
        }

        public List<RobotJoint> Joints { get; }
        public List<LinkGroup> Links { get; }
        public ToolUsage ToolUsage { get; set; }
        public CollisionFree MyCollisionFree { get; protected set; }

        public virtual ArmXD DeepClone()
        {
            throw new NotImplementedException("J9");
        }

        public virtual void InitializePath(JointValueGroup start)
        {
            throw new NotImplementedException("J11");
        }

        public virtual void UpdateRobot(JointValueGroup jvg)
        {
            throw new NotImplementedException("J9");
        }

        public virtual void RecordState()
        {
            throw new NotImplementedException("J9");
        }

        public override string ToString()
        {
            return $"{Name}: {Joints?.Count ?? 0} joints";
        }
    }
}
