using System;
using System.Collections.Generic;
using System.Linq;

namespace MyCore
{
    /// <summary>
    /// A set of six axis angles.
    /// </summary>
    public class Ang
    {
        public Ang(params double[] values)
        {
            Values = values.ToArray();
        }

        public double[] Values { get; }

        public double this[int i]
        {
            get { return Values[i]; }
            set { Values[i] = value; }
        }

        /// <summary>
        /// Euclidean distance of the six angles (the same either way) in units of Ang6AD.MaxAngleLeg.
        /// </summary>
        public static double DistanceBetweenSymAng6(Ang a, Ang b)
        {
            return Math.Sqrt(a.Values.Zip(b.Values, (x, y) => (x - y) * (x - y)).Sum()) / Ang6AD.MaxAngleLeg;
        }

        /// <summary>
        /// segNum + 1 sets evenly from start to end, both included; angles are taken as they are (no wrap).
        /// </summary>
        public static List<Ang> LERP_Nofix_SegNumMust(Ang start, Ang end, int segNum)
        {
            return Enumerable.Range(0, segNum + 1).Select(i => new Ang(start.Values.Zip(end.Values, (a, b) => a + (b - a) * i / segNum).ToArray())).ToList();
        }

        public override string ToString()
        {
            return "(" + string.Join(", ", Values.Select(v => v.ToString("0.###"))) + ")";
        }
    }
}
