// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Matrix, a dense rows x columns matrix.
using System;

namespace Rhino.Geometry
{
    [Serializable]
    public class Matrix
    {
        private readonly double[,] m;

        public Matrix(int rowCount, int columnCount)
        {
            m = new double[rowCount, columnCount];
        }

        public Matrix(Transform xform) : this(4, 4)
        {
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    m[i, j] = xform[i, j];
        }

        public int RowCount => m.GetLength(0);
        public int ColumnCount => m.GetLength(1);
        public bool IsSquare => RowCount == ColumnCount;

        public double this[int row, int column]
        {
            get { return m[row, column]; }
            set { m[row, column] = value; }
        }

        public Matrix Duplicate()
        {
            var r = new Matrix(RowCount, ColumnCount);
            Array.Copy(m, r.m, m.Length);
            return r;
        }

        /// <summary>Transposes in place (a square matrix) or returns false.</summary>
        public bool Transpose()
        {
            if (!IsSquare) return false;
            for (int i = 0; i < RowCount; i++)
            {
                for (int j = i + 1; j < ColumnCount; j++)
                {
                    var t = m[i, j]; m[i, j] = m[j, i]; m[j, i] = t;
                }
            }
            return true;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a.ColumnCount != b.RowCount) throw new ArgumentException("Matrix sizes do not agree.");
            var r = new Matrix(a.RowCount, b.ColumnCount);
            for (int i = 0; i < a.RowCount; i++)
                for (int j = 0; j < b.ColumnCount; j++)
                {
                    double s = 0;
                    for (int k = 0; k < a.ColumnCount; k++) s += a.m[i, k] * b.m[k, j];
                    r.m[i, j] = s;
                }
            return r;
        }

        public static Matrix operator +(Matrix a, Matrix b)
        {
            if (a.RowCount != b.RowCount || a.ColumnCount != b.ColumnCount) throw new ArgumentException("Matrix sizes do not agree.");
            var r = new Matrix(a.RowCount, a.ColumnCount);
            for (int i = 0; i < a.RowCount; i++)
                for (int j = 0; j < a.ColumnCount; j++)
                    r.m[i, j] = a.m[i, j] + b.m[i, j];
            return r;
        }
    }
}
