/*
 * Turns a Rhino transform into an ABB pose of position plus quaternion, and prints it in the
 * [[x,y,z],[q1,q2,q3,q4]] form.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// ABB pose: position in mm and orientation quaternion q1..q4, q1 the scalar part.
    /// </summary>
    [Serializable]
    public struct ABBPose
    {
        public double X;
        public double Y;
        public double Z;
        public double q1;
        public double q2;
        public double q3;
        public double q4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ABBPose(Rhino.Geometry.Transform tf)
        {
            // ToQuat throws when the rotation part is not a proper rotation, so a scaled or
            // mirrored transform fails at this point.
            var q = new Mat3f(tf).ToQuat();
            this.X = tf.M03;
            this.Y = tf.M13;
            this.Z = tf.M23;
            this.q1 = q.W;
            this.q2 = q.X;
            this.q3 = q.Y;
            this.q4 = q.Z;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Invariant culture keeps the decimal point a dot. Positions get three decimals and
            // quaternion parts get six.
            return string.Format(CultureInfo.InvariantCulture, "[[{0:0.###},{1:0.###},{2:0.###}],[{3:0.######},{4:0.######},{5:0.######},{6:0.######}]]", X, Y, Z, q1, q2, q3, q4);
        }
    }
}
