using System;

namespace MyCore
{
    /// <summary>
    /// A straight path in joint space from a start joint value group.
    /// </summary>
    public class PathJV
    {
        public PathJV(JointValueGroup start)
        {
            Start = start;
        }

        public JointValueGroup Start { get; }
        public JointValueGroup End { get; private set; }

        public void UpdatePath(JointValueGroup end)
        {
            throw new NotImplementedException("J11");
        }

        public JointValueGroup GetJointValueGroup(int index)
        {
            throw new NotImplementedException("J11");
        }
    }
}
