/*
 * Wraps a 3×3 float array as a matrix. It supports building a rotation from a quaternion,
 * transpose, determinant, inverse, and elementwise and product operators. Every operation reads
 * through the read-only indexer and returns a new Mat3x3, so this class never writes the wrapped
 * array after construction. Values and enumeration list the entries in column-major order.
 */
using System.Collections;
using System.Runtime.CompilerServices;

namespace MyMath
{
    public class Mat3x3 : IEnumerable
    {
        private float[,] matrix;

        /// <summary>
        /// Builds the rotation matrix of the normalized quaternion with a, b, c = X, Y, Z and d =
        /// W. For (0, 0, 0.7071, 0.7071), row 0 is (0, -1, 0) and row 1 is (1, 0, 0), a quarter
        /// turn about Z.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3x3(Quat q)
        {
            q = q.Normalized();
            var a = q.X;
            var b = q.Y;
            var c = q.Z;
            var d = q.W;
            var a2 = a * a;
            var b2 = b * b;
            var c2 = c * c;
            var d2 = d * d;

            var ab = a * b;
            var bc = b * c;
            var ca = c * a;
            var ad = a * d;
            var bd = b * d;
            var cd = c * d;
            float[,] mat = { { a2 - b2 - c2 + d2, 2 * (ab - cd), 2 * (ca + bd) },
                         { 2 * (ab + cd), -a2 + b2 - c2 + d2, 2 * (bc - ad) },
                         { 2 * (ca - bd), 2 * (bc + ad), -a2 - b2 + c2 + d2 } };

            this.matrix = mat;
        }

        /// <summary>
        /// Keeps a reference to the caller's array without copying it, so later writes to that
        /// array show through. The operators and the indexer need at least a 3×3 array and throw
        /// IndexOutOfRangeException on a smaller one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3x3(float[,] ma)
        {
            this.matrix = ma;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 CreateDefault()
        {
            return new Mat3x3(new float[3, 3]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 Eye()
        {
            return new Mat3x3(MathLib.eye3());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3x3 GetTranspose()
        {
            var m = this.matrix;
            return new Mat3x3(new float[,]
            {
                {m[0,0], m[1,0], m[2,0]},
                {m[0,1], m[1,1], m[2,1]},
                {m[0,2], m[1,2], m[2,2]},
            });
        }

        /// <summary>
        /// Returns the adjugate (the transposed cofactor matrix) scaled by 1/Det(). With a zero
        /// determinant, 1/det is float infinity, so the entries come out infinite or NaN and no
        /// exception is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3x3 GetInverse()
        {
            var a = this[0, 0];
            var b = this[0, 1];
            var c = this[0, 2];
            var d = this[1, 0];
            var e = this[1, 1];
            var f = this[1, 2];
            var g = this[2, 0];
            var h = this[2, 1];
            var i = this[2, 2];

            var det = Det();
            var inv_detm = new float[,] {
                { (e*i-f*h),-(b*i-c*h), (b*f-c* e),},
                {-(d*i-f*g),  a*i-c*g ,  -(a*f-c*d) },
                {(d*h-e*g),  -(a*h-b*g) , a*e-b*d},
            };

            return (1 / det ) * new Mat3x3(inv_detm);
        }

        /// <summary>
        /// Lists the entries column by column: index k holds [k % 3, k / 3], so Values[1] is row 1,
        /// column 0.
        /// </summary>
        public float[] Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new float[] {
                    this[0,0],this[1,0],this[2,0],
                    this[0,1],this[1,1],this[2,1],
                    this[0,2],this[1,2],this[2,2],
                };
            }
        }

        /// <summary>
        /// Cofactor expansion along the first row; for the identity this gives 1·(1·1 − 0) − 0 + 0
        /// = 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float Det()
        {
            var a = this[0, 0];
            var b = this[0, 1];
            var c = this[0, 2];
            var d = this[1, 0];
            var e = this[1, 1];
            var f = this[1, 2];
            var g = this[2, 0];
            var h = this[2, 1];
            var i = this[2, 2];
            return a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
        }

        public float this[int i, int j]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return matrix[i, j];
            }
        }

        /// <summary>
        /// Enumeration walks Values, so foreach visits the entries in column-major order from a
        /// fresh copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        /// <summary>
        /// Prints one row per line, with each entry rounded to three decimals between bars.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            string str = "";
            for (int i = 0; i < 3; i++)
            {
                str += "|";
                for (int j = 0; j < 3; j++)
                {
                    str += $" {matrix[i, j].ToStr()} ";
                }
                str += "| \n";
            }
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 operator -(Mat3x3 rtf1, Mat3x3 rtf2)
        {
            return new Mat3x3(new float[,]
            {
                { rtf1[0,0] -rtf2[0,0], rtf1[0,1] -rtf2[0,1], rtf1[0,2] -rtf2[0,2] },
                { rtf1[1,0] -rtf2[1,0], rtf1[1,1] -rtf2[1,1], rtf1[1,2] -rtf2[1,2] },
                { rtf1[2,0] -rtf2[2,0], rtf1[2,1] -rtf2[2,1], rtf1[2,2] -rtf2[2,2] }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 operator +(Mat3x3 rtf1, Mat3x3 rtf2)
        {
            return new Mat3x3(new float[,]
            {
                { rtf1[0,0]+rtf2[0,0], rtf1[0,1]+rtf2[0,1], rtf1[0,2]+rtf2[0,2] },
                { rtf1[1,0]+rtf2[1,0], rtf1[1,1]+rtf2[1,1], rtf1[1,2]+rtf2[1,2] },
                { rtf1[2,0]+rtf2[2,0], rtf1[2,1]+rtf2[2,1], rtf1[2,2]+rtf2[2,2] }
            });
        }

        /// <summary>
        /// Row-by-column product: entry [i,j] is row i of the left matrix dotted with column j of
        /// the right, so (A*B)*v applies B to v first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 operator *(Mat3x3 rtf1, Mat3x3 rtf2)
        {
            return new Mat3x3(new float[,]{
                { rtf1[0,0]*rtf2[0,0] + rtf1[0,1]*rtf2[1,0] +rtf1[0,2]*rtf2[2,0],
                  rtf1[0,0]*rtf2[0,1] + rtf1[0,1]*rtf2[1,1] +rtf1[0,2]*rtf2[2,1],
                  rtf1[0,0]*rtf2[0,2] + rtf1[0,1]*rtf2[1,2] +rtf1[0,2]*rtf2[2,2]},
                { rtf1[1,0]*rtf2[0,0] + rtf1[1,1]*rtf2[1,0] +rtf1[1,2]*rtf2[2,0],
                  rtf1[1,0]*rtf2[0,1] + rtf1[1,1]*rtf2[1,1] +rtf1[1,2]*rtf2[2,1],
                  rtf1[1,0]*rtf2[0,2] + rtf1[1,1]*rtf2[1,2] +rtf1[1,2]*rtf2[2,2]},
                { rtf1[2,0]*rtf2[0,0] + rtf1[2,1]*rtf2[1,0] +rtf1[2,2]*rtf2[2,0],
                  rtf1[2,0]*rtf2[0,1] + rtf1[2,1]*rtf2[1,1] +rtf1[2,2]*rtf2[2,1],
                  rtf1[2,0]*rtf2[0,2] + rtf1[2,1]*rtf2[1,2] +rtf1[2,2]*rtf2[2,2]}});
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 operator *(float s, Mat3x3 rtf)
        {
            return new Mat3x3(new float[,]{
                { s * rtf[0,0],  s * rtf[0,1],  s * rtf[0,2] },
                { s * rtf[1,0],  s * rtf[1,1],  s * rtf[1,2] },
                { s * rtf[2,0],  s * rtf[2,1],  s * rtf[2,2] }
            });
        }

        /// <summary>
        /// The double scale is cast to float before multiplying, so any precision beyond float is
        /// dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 operator *(double ds, Mat3x3 rtf)
        {
            var s = (float)ds;
            return new Mat3x3(new float[,]{
                { s * rtf[0,0],  s * rtf[0,1],  s * rtf[0,2] },
                { s * rtf[1,0],  s * rtf[1,1],  s * rtf[1,2] },
                { s * rtf[2,0],  s * rtf[2,1],  s * rtf[2,2] }
            });
        }

        /// <summary>
        /// Treats v as a column vector: each output component is a matrix row dotted with v, read
        /// through the Vec3f indices 0–2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator *(Mat3x3 r, Vec3f v)
        {
            float x = r[0, 0] * v[0] + r[0, 1] * v[1] + r[0, 2] * v[2];
            float y = r[1, 0] * v[0] + r[1, 1] * v[1] + r[1, 2] * v[2];
            float z = r[2, 0] * v[0] + r[2, 1] * v[1] + r[2, 2] * v[2];
            return new Vec3f(x, y, z);
        }
    }
}
