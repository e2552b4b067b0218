// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Interval.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    [Serializable]
    public struct Interval : IEquatable<Interval>
    {
        public Interval(double t0, double t1)
        {
            T0 = t0;
            T1 = t1;
        }

        public double T0 { get; set; }
        public double T1 { get; set; }
        public double Min => Math.Min(T0, T1);
        public double Max => Math.Max(T0, T1);

        public double ParameterAt(double normalizedParameter)
        {
            return T0 + normalizedParameter * (T1 - T0);
        }

        public bool IncludesParameter(double t)
        {
            return t >= Min && t <= Max;
        }

        public static bool operator ==(Interval a, Interval b) => a.Equals(b);
        public static bool operator !=(Interval a, Interval b) => !a.Equals(b);
        public bool Equals(Interval other) => T0 == other.T0 && T1 == other.T1;
        public override bool Equals(object obj) => obj is Interval i && Equals(i);
        public override int GetHashCode() => T0.GetHashCode() ^ T1.GetHashCode();

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", T0, T1);
        }
    }
}
