/*
 * Holds a 3x3 float matrix as three row vectors and offers element reads plus element-wise
 * scaling, addition and subtraction; each operator builds a new matrix and leaves its operands
 * unchanged.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// 3x3 float matrix stored by rows.
    /// </summary>
    [Serializable]
    public class Matrix3x3f
    {
        public Vec3f row1;
        public Vec3f row2;
        public Vec3f row3;

        /// <summary>
        /// Rows stay at the default Vec3f, so every element is zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix3x3f()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix3x3f(Vec3f row1, Vec3f row2, Vec3f row3)
        {
            this.row1 = row1;
            this.row2 = row2;
            this.row3 = row3;
        }

        public float this[int i, int j]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Any i other than 0 or 1 reads row3, so i = 7 gives row3[j]; a j outside 0..2
                // throws IndexOutOfRangeException from the Vec3f indexer.
                return i == 0 ? row1[j] : i == 1 ? row2[j] : row3[j];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix3x3f operator *(Matrix3x3f m, float s)
        {
            return new Matrix3x3f(m.row1 * s, m.row2 * s, m.row3 * s);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix3x3f operator +(Matrix3x3f a, Matrix3x3f b)
        {
            // Adding row by row is the same as adding element by element.
            return new Matrix3x3f(a.row1 + b.row1, a.row2 + b.row2, a.row3 + b.row3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix3x3f operator -(Matrix3x3f a, Matrix3x3f b)
        {
            return new Matrix3x3f(a.row1 - b.row1, a.row2 - b.row2, a.row3 - b.row3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"[{row1}, {row2}, {row3}]";
        }
    }
}
