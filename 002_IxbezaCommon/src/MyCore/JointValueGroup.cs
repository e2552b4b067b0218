/*
 * Keeps an arm's joint values in order under an id and measures the straight-line distance between
 * two groups in joint space.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyCore
{
    /// <summary>
    /// The values of all joints of an arm, in joint order.
    /// </summary>
    public class JointValueGroup
    {
        public JointValueGroup(int id, params JointValue[] values)
        {
            ID = id;
            // The array is copied into a new list, but the JointValue objects themselves stay
            // shared with the caller.
            Values = values.ToList();
        }

        public int ID { get; }
        public List<JointValue> Values { get; }
        public int Count => Values.Count;
        public JointValue this[int i] => Values[i];
        /// <summary>
        /// JV1 to JV6 index directly, so a group with fewer joints throws
        /// ArgumentOutOfRangeException when a missing one is read.
        /// </summary>
        public JointValue JV1 => Values[0];
        public JointValue JV2 => Values[1];
        public JointValue JV3 => Values[2];
        public JointValue JV4 => Values[3];
        public JointValue JV5 => Values[4];
        public JointValue JV6 => Values[5];

        /// <summary>
        /// Euclidean distance in joint space.
        /// </summary>
        public double JVGroupDistanceTo(JointValueGroup other)
        {
            if (other.Count != Count)
            {
                throw new ArgumentException("Joint value groups of different sizes.");
            }
            // Zip pairs the joints by index. Values (0, 3) and (4, 0) give sqrt(16 + 9) = 5.
            return Math.Sqrt(Values.Zip(other.Values, (a, b) => (a.Jvalue - b.Jvalue) * (a.Jvalue - b.Jvalue)).Sum());
        }

        public override string ToString()
        {
            return "(" + string.Join(", ", Values) + ")";
        }
    }
}
