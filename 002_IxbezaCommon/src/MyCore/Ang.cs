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

        public static double DistanceBetweenSymAng6(Ang a, Ang b)
        {
            throw new NotImplementedException("J11");
        }

        public static List<Ang> LERP_Nofix_SegNumMust(Ang start, Ang end, int segNum)
        {
            throw new NotImplementedException("J11");
        }

        public override string ToString()
        {
            return "(" + string.Join(", ", Values.Select(v => v.ToString("0.###"))) + ")";
        }
    }
}
