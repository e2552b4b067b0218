/*
 * Describes a coordinate frame as an origin and three axis vectors, and converts it to and from
 * transforms. A frame can be built from an origin with X and Y directions, from the columns of a
 * RigidTransform, or from a System.Numerics Matrix4x4 that holds its translation in the fourth
 * column. GetTFRigid writes the same column layout back. Transform moves a frame by mapping points
 * through a RigidTransform and rebuilding it, and equality compares all four vectors.
 */
using System;
using System.Runtime.CompilerServices;
using System.Numerics;

namespace MyMath
{
    public struct Frame : IEquatable<Frame>
    {
        private Vec3f origin;
        private Vec3f xAxis;
        private Vec3f yAxis;
        private Vec3f zAxis;

        /// <summary>
        /// X and Y are normalized, and Z is their normalized cross product. Y is not adjusted to be
        /// perpendicular, so the axes are orthonormal only when the given X and Y already are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Frame(Vec3f origin, Vec3f xaxis, Vec3f yaxis)
        {
            Vec3f nOrigin = new Vec3f(origin.X, origin.Y, origin.Z);
            Vec3f nXaxis = xaxis.Normalized();
            Vec3f nYaxis = yaxis.Normalized();
            Vec3f nZaxis = nXaxis.CrossProduct(nYaxis).Normalized();

            this.origin = nOrigin;
            this.xAxis = nXaxis;
            this.yAxis = nYaxis;
            this.zAxis = nZaxis;
        }

        /// <summary>
        /// Columns 0–2 of M become the axes and column 3 becomes the origin, copied without
        /// normalizing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Frame(RigidTransform rtf)
        {
            this.origin = new Vec3f(rtf.M[0, 3], rtf.M[1, 3], rtf.M[2, 3]);
            this.xAxis = new Vec3f(rtf.M[0, 0], rtf.M[1, 0], rtf.M[2, 0]);
            this.yAxis = new Vec3f(rtf.M[0, 1], rtf.M[1, 1], rtf.M[2, 1]);
            this.zAxis = new Vec3f(rtf.M[0, 2], rtf.M[1, 2], rtf.M[2, 2]);
        }

        /// <summary>
        /// Reads translation from M14, M24 and M34 and the axes from the columns, the layout
        /// MathLib.GetRotation produces; the System.Numerics translation slots M41–M43 are not
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Frame(Matrix4x4 mat)
        {
            this.origin = new Vec3f(mat.M14, mat.M24, mat.M34);
            this.xAxis = new Vec3f(mat.M11, mat.M21, mat.M31);
            this.yAxis = new Vec3f(mat.M12, mat.M22, mat.M32);
            this.zAxis = new Vec3f(mat.M13, mat.M23, mat.M33);
        }

        public Vec3f Origin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.origin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.origin = value;
            }
        }

        public Vec3f XAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.xAxis;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.xAxis = value;
            }
        }

        public Vec3f YAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.yAxis;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.yAxis = value;
            }
        }

        public Vec3f ZAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.zAxis;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.zAxis = value;
            }
        }

        public static Frame WorldXY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Frame(MathLib.OriPt, Vec3f.XAxis, Vec3f.YAxis);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Frame Transform(RigidTransform tf)
        {
            // The axis tips are moved as points and the new origin is subtracted, so any
            // translation in tf shifts the origin but cancels out of the axes. For a pure shift by
            // (1, 0, 0), origin (0,0,0) and tip (1,0,0) map to (1,0,0) and (2,0,0), leaving X as
            // (1,0,0). Z is then recomputed by the normalizing constructor.
            Vec3f ptOric = this.Origin;
            Vec3f ptXAxis = this.Origin + this.XAxis;
            Vec3f ptYAxis = this.Origin + this.YAxis;

            Vec3f nOric = tf * ptOric;
            Vec3f nXAxis = tf * ptXAxis;
            Vec3f nYAxis = tf * ptYAxis;

            Vec3f nXVec = nXAxis - nOric;
            Vec3f nYVec = nYAxis - nOric;
            return new Frame(nOric, nXVec, nYVec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"Origin = {this.Origin}, XAxis = {this.XAxis}, YAxis = {this.YAxis}, ZAxis = {this.ZAxis}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RigidTransform GetTFRigid()
        {
            // The axes fill columns 0–2 and the origin fills column 3, the same order
            // Frame(RigidTransform) reads, so converting back gives the same vectors.
            float m00 = XAxis.X;
            float m10 = XAxis.Y;
            float m20 = XAxis.Z;
            float m30 = 0;

            float m01 = YAxis.X;
            float m11 = YAxis.Y;
            float m21 = YAxis.Z;
            float m31 = 0;

            float m02 = ZAxis.X;
            float m12 = ZAxis.Y;
            float m22 = ZAxis.Z;
            float m32 = 0;

            float m03 = Origin.X;
            float m13 = Origin.Y;
            float m23 = Origin.Z;
            float m33 = 1;
            return new RigidTransform(m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Frame other)
        {
            return this == other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Object obj)
        {
            // Comparing GetType also rejects boxed values of other types before the cast.
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            return this == (Frame)obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(Frame a, Frame b)
        {
            // The vectors are compared with the Vec3f != operator, so any tolerance is whatever
            // that operator applies.
            if (a.Origin != b.Origin)
            {
                return false;
            }
            if (a.XAxis != b.XAxis)
            {
                return false;
            }
            if (a.YAxis != b.YAxis)
            {
                return false;
            }
            if (a.ZAxis != b.ZAxis)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(Frame a, Frame b)
        {
            return !(a == b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The hash is the string hash of the text of each vector's component sum for Origin,
            // XAxis and YAxis; for example, an origin of (1, 2, 3) adds "6".
            Vec3f[] vec3Fs = { Origin, XAxis, YAxis };
            string str = "";
            foreach (var vec3F in vec3Fs)
            {
                str += vec3F.X + vec3F.Y + vec3F.Z;
            }
            return str.GetHashCode();
        }
    }
}
