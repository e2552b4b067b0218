/*
 * Holds the angle limits of the six axes, in degrees, as one interval per axis.
 */
using System.Collections.Generic;
using Rhino.Geometry;

namespace EltaFen
{
    public static class MathCommon
    {
        /// <summary>
        /// Limits (deg) of the six axes.
        /// </summary>
        public class Angleof6Limit
        {
            public Angleof6Limit(IList<Interval> limits_deg)
            {
                // The limits are copied, so later changes to the caller's list leave them as they
                // are.
                Limits = new List<Interval>(limits_deg);
            }

            public List<Interval> Limits { get; }
        }
    }
}
