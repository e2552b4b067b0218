using System;
using System.Linq;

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

        /// <summary>
        /// Segments of the path: GetJointValueGroup gives groups 0..SegNum.
        /// </summary>
        public const int SegNum = 10;

        public void UpdatePath(JointValueGroup end)
        {
            End = end;
        }

        /// <summary>
        /// Group index of the SegNum + 1 evenly from Start to End (End past SegNum).
        /// </summary>
        public JointValueGroup GetJointValueGroup(int index)
        {
            double t = Math.Min(index, SegNum) / (double)SegNum;
            return new JointValueGroup(index, Start.Values.Zip(End.Values, (a, b) => new JointValue(a.Jvalue + (b.Jvalue - a.Jvalue) * t, a.JointType, a.JointMaxAngle, a.JointMinAngle)).ToArray());
        }
    }
}
