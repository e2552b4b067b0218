/*
 * Holds six joint angles in a double array and compares instances by their exact values, so equal
 * arrays give equal hashes. ToString prints the angles in degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EltaFen
{
    /// <summary>
    /// The six joint angles of a 6-axis arm, in radians.
    /// </summary>
    public class Angleof6Axis : IEquatable<Angleof6Axis>
    {
        public Angleof6Axis(double a1, double a2, double a3, double a4, double a5, double a6)
        {
            Values = new[] { a1, a2, a3, a4, a5, a6 };
        }

        /// <summary>
        /// Any list of exactly six values is copied into a fresh array, so later changes to the
        /// caller's list don't reach this object.
        /// </summary>
        public Angleof6Axis(IList<double> values_rad)
        {
            if (values_rad.Count != 6)
            {
                throw new ArgumentException("Six angles are needed.");
            }
            Values = values_rad.ToArray();
        }

        public double[] Values { get; }

        public double this[int i]
        {
            get { return Values[i]; }
            set { Values[i] = value; }
        }

        public static Angleof6Axis Zero => new Angleof6Axis(0, 0, 0, 0, 0, 0);

        public Angleof6Axis DeepCopy()
        {
            return new Angleof6Axis(Values);
        }

        public bool Equals(Angleof6Axis other)
        {
            return other != null && Values.SequenceEqual(other.Values);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Angleof6Axis);
        }

        public override int GetHashCode()
        {
            // Changing a value through the indexer changes this hash, so an instance used as a
            // dictionary key must not be changed.
            return Values.Aggregate(17, (h, v) => h * 31 + v.GetHashCode());
        }

        public override string ToString()
        {
            // Radians become degrees with at most three decimals: Math.PI/2 prints as 90 and 0.1
            // rad as 5.73.
            return "(" + string.Join(", ", Values.Select(v => (v * 180 / Math.PI).ToString("0.###"))) + ") deg";
        }
    }
}
