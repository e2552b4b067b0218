/*
 * Wraps a 4×4 float array. It provides identity and zero factories, embedding of a 3×3 rotation,
 * column-major Values and enumeration, and text output with one row per line.
 */
using System.Collections;
using System.Runtime.CompilerServices;

namespace MyMath
{
    public class Mat4x4 : IEnumerable
    {
        private float[,] matrix;

        /// <summary>
        /// Keeps the caller's array by reference, without copying it or checking its size; the
        /// indexer throws on indices outside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat4x4(float[,] ma)
        {
            this.matrix = ma;
        }

        /// <summary>
        /// Places the rotation in the upper-left block, with a zero translation column and 1 at
        /// [3,3], giving a homogeneous transform with no translation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat4x4(Mat3x3 rotmat)
        {
            this.matrix = new float[,] {
                { rotmat[0, 0], rotmat[0, 1], rotmat[0, 2], 0},
                { rotmat[1, 0], rotmat[1, 1], rotmat[1, 2], 0},
                { rotmat[2, 0], rotmat[2, 1], rotmat[2, 2], 0},
                { 0, 0, 0, 1}
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat4x4 Eye()
        {
            return new Mat4x4(new float[,] {
                { 1, 0, 0, 0},
                { 0, 1, 0, 0},
                { 0, 0, 1, 0},
                { 0, 0, 0, 1}
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat4x4 CreateDefault()
        {
            return new Mat4x4(new float[4, 4]);
        }

        /// <summary>
        /// The order is column-major: the first four values are column 0 from top to bottom, and
        /// for a homogeneous transform the translation sits at indices 12–14.
        /// </summary>
        public float[] Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new float[] {
                    this[0,0],this[1,0],this[2,0], this[3,0],
                    this[0,1],this[1,1],this[2,1], this[3,1],
                    this[0,2],this[1,2],this[2,2], this[3,2],
                    this[0,3],this[1,3],this[2,3], this[3,3],
                };
            }
        }

        public float this[int i, int j]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return matrix[i, j];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        /// <summary>
        /// Prints one row per line, with entries rounded to three decimals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            string str = "";
            for (int i = 0; i < 4; i++)
            {
                str += "|";
                for (int j = 0; j < 4; j++)
                {
                    str += $" {matrix[i, j].ToStr()} ";
                }
                str += "| \n";
            }
            return str;
        }
    }
}
