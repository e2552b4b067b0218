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

        public void Zero()
        {
            Array.Clear(m, 0, m.Length);
        }

        public void SetDiagonal(double d)
        {
            Zero();
            for (int i = 0; i < Math.Min(RowCount, ColumnCount); i++) m[i, i] = d;
        }

        public void Scale(double s)
        {
            for (int i = 0; i < RowCount; i++)
                for (int j = 0; j < ColumnCount; j++)
                    m[i, j] *= s;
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

        /// <summary>Inverts a square matrix in place by Gauss-Jordan elimination; false when singular.</summary>
        public bool Invert(double zeroTolerance)
        {
            if (!IsSquare) return false;
            int n = RowCount;
            var a = new double[n, 2 * n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++) a[i, j] = m[i, j];
                a[i, n + i] = 1;
            }
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < n; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                if (Math.Abs(a[pivot, col]) <= zeroTolerance) return false;
                for (int j = 0; j < 2 * n; j++)
                {
                    var t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
                }
                var p = a[col, col];
                for (int j = 0; j < 2 * n; j++) a[col, j] /= p;
                for (int r = 0; r < n; r++)
                {
                    if (r == col) continue;
                    var f = a[r, col];
                    if (f == 0) continue;
                    for (int j = 0; j < 2 * n; j++) a[r, j] -= f * a[col, j];
                }
            }
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    m[i, j] = a[i, n + j];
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
