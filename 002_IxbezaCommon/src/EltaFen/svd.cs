/*
 * Computes the singular value decomposition A = U·diag(w)·Vᵀ in place for an m×n double array.
 * svdcmp reduces a to bidiagonal form, accumulates the right and left transforms into v and a, and
 * then diagonalizes with shifted QR sweeps made of Givens rotations (Rotate). Pythag gives
 * hypotenuses without overflow, and Sign transfers signs. On return a holds U, w holds the
 * non-negative, unsorted singular values and v holds the n×n matrix V; the caller's array is
 * overwritten.
 */
using static System.Math;

namespace EltaFen
{
	/* 从Numerical RecipesGet 矩阵奇异值分解算法,得到3个矩阵U, V矩阵, 行数和列数均为原矩阵列数, 对角线元素是奇异值, 余者为0. */
	public class svd
    {
		/* 这一段代码源自Numerical Recipes, 用来做奇异值分解 */
		//output: W, U, V; 
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void svdcmp(double[,] a, out double[] w, out double[,] v)
        {
			// l and nm carry over between phases, and each later loop relies on the l that the
			// previous one left.
			int m = a.GetLength(0), n = a.GetLength(1), l = 0, nm = 0;
			double anorm = 0, c, f, g = 0, h, s, scale = 0, x, y, z;
			// rv1 holds the superdiagonal of the bidiagonal form.
			var rv1 = new double[n];
			w = new double[n];
			v = new double[n, n];
			// Householder reduction to bidiagonal form
			for (int i = 0; i < n; i++)
			{
				l = i + 1;
				// Superdiagonal entry from the previous step's row reflection; at i = 0, scale and
				// g are both 0, so rv1[0] is always 0.
				rv1[i] = scale * g;
				g = s = scale = 0;
				if (i < m)
				{
					// Scaling the column by its absolute sum keeps s from overflowing or
					// underflowing, and an all-zero column skips the reflection.
					for (int k = i; k < m; k++) scale += Abs(a[k, i]);
					if (scale != 0)
					{
						for (int k = i; k < m; k++) { a[k, i] /= scale; s += a[k, i] * a[k, i]; }
						f = a[i, i];
						// g takes the sign opposite to f, so f − g adds magnitudes instead of
						// cancelling.
						g = -Sign(Sqrt(s), f);
						h = f * g - s;
						a[i, i] = f - g;
						for (int j = l; j < n; j++)
						{
							s = 0;
							for (int k = i; k < m; k++) s += a[k, i] * a[k, j];
							f = s / h;
							for (int k = i; k < m; k++) a[k, j] += f * a[k, i];
						}
						for (int k = i; k < m; k++) a[k, i] *= scale;
					}
				}
				// Diagonal element of the bidiagonal form.
				w[i] = scale * g;
				g = s = scale = 0;
				// Row reflection on the entries right of the diagonal, which the last column does
				// not need.
				if (i < m && i != n - 1)
				{
					for (int k = l; k < n; k++) scale += Abs(a[i, k]);
					if (scale != 0)
					{
						for (int k = l; k < n; k++) { a[i, k] /= scale; s += a[i, k] * a[i, k]; }
						f = a[i, l];
						g = -Sign(Sqrt(s), f);
						h = f * g - s;
						a[i, l] = f - g;
						for (int k = l; k < n; k++) rv1[k] = a[i, k] / h;
						for (int j = l; j < m; j++)
						{
							s = 0;
							for (int k = l; k < n; k++) s += a[j, k] * a[i, k];
							for (int k = l; k < n; k++) a[j, k] += s * rv1[k];
						}
						for (int k = l; k < n; k++) a[i, k] *= scale;
					}
				}
				// anorm bounds the bidiagonal entries and sets the scale for the later
				// negligibility tests.
				anorm = Max(anorm, Abs(w[i]) + Abs(rv1[i]));
			}
			// accumulation of right-hand transformations
			for (int i = n - 1; i >= 0; i--)
			{
				if (i < n - 1)
				{
					if (g != 0)
					{
						// Divides by a[i, l] and g one after the other rather than by their
						// product, which avoids underflow of the product.
						for (int j = l; j < n; j++) v[j, i] = a[i, j] / a[i, l] / g;
						for (int j = l; j < n; j++)
						{
							s = 0;
							for (int k = l; k < n; k++) s += a[i, k] * v[k, j];
							for (int k = l; k < n; k++) v[k, j] += s * v[k, i];
						}
					}
					for (int j = l; j < n; j++) v[i, j] = v[j, i] = 0;
				}
				v[i, i] = 1;
				// g carries this row's superdiagonal into the next step down.
				g = rv1[i];
				l = i;
			}
			// accumulation of left-hand transformations
			for (int i = Min(m, n) - 1; i >= 0; i--)
			{
				l = i + 1;
				g = w[i];
				for (int j = l; j < n; j++) a[i, j] = 0;
				if (g != 0)
				{
					g = 1 / g;
					for (int j = l; j < n; j++)
					{
						s = 0;
						for (int k = l; k < m; k++) s += a[k, i] * a[k, j];
						f = s / a[i, i] * g;
						for (int k = i; k < m; k++) a[k, j] += f * a[k, i];
					}
					for (int j = i; j < m; j++) a[j, i] *= g;
				}
				else
					for (int j = i; j < m; j++) a[j, i] = 0;
				// Adds 1 to the diagonal, which completes column i of U.
				++a[i, i];
			}
			// diagonalization of the bidiagonal form
			for (int k = n - 1; k >= 0; k--)
			{
				// At most 30 QR sweeps per singular value.
				for (int its = 1; its <= 30; its++)
				{
					bool flag = true;
					for (l = k; l >= 0; l--)
					{
						nm = l - 1;
						// x + anorm == anorm means x lies below anorm's precision. Because rv1[0]
						// is 0, the scan always stops at l = 0 before w[-1] could be read.
						if (Abs(rv1[l]) + anorm == anorm) { flag = false; break; }
						if (Abs(w[nm]) + anorm == anorm) break;
					}
					// w[nm] is negligible, so rv1[l] is chased away by rotating U's columns nm and
					// i.
					if (flag)
					{
						c = 0;
						s = 1;
						for (int i = l; i <= k; i++)
						{
							f = s * rv1[i];
							rv1[i] = c * rv1[i];
							if (Abs(f) + anorm == anorm) break;
							g = w[i];
							h = Pythag(f, g);
							w[i] = h;
							h = 1 / h;
							c = g * h;
							s = -f * h;
							Rotate(a, nm, i, c, s);
						}
					}
					z = w[k];
					if (l == k)
					{
						// Converged: a negative value is made positive and the matching column of
						// V is flipped, which keeps A = U·diag(w)·Vᵀ.
						if (z < 0)
						{
							w[k] = -z;
							for (int j = 0; j < n; j++) v[j, k] = -v[j, k];
						}
						break;
					}
					// Thirty sweeps without convergence throw, so callers must expect an exception
					// on hard input.
					if (its == 30) throw new System.Exception("svdcmp: no convergence in 30 iterations");
					x = w[l];
					nm = k - 1;
					y = w[nm];
					g = rv1[nm];
					h = rv1[k];
					// A shift taken from the trailing 2×2 block, which speeds convergence of w[k].
					f = ((y - z) * (y + z) + (g - h) * (g + h)) / (2 * h * y);
					g = Pythag(f, 1);
					f = ((x - z) * (x + z) + h * (y / (f + Sign(g, f)) - h)) / x;
					c = s = 1;
					// One QR sweep from l to k, rotating V and U along with the bidiagonal
					// entries.
					for (int j = l; j <= nm; j++)
					{
						int i = j + 1;
						g = rv1[i];
						y = w[i];
						h = s * g;
						g = c * g;
						z = Pythag(f, h);
						rv1[j] = z;
						c = f / z;
						s = h / z;
						f = x * c + g * s;
						g = g * c - x * s;
						h = y * s;
						y *= c;
						Rotate(v, j, i, c, s);
						z = Pythag(f, h);
						w[j] = z;
						// A zero z keeps the previous c and s, since any rotation serves there.
						if (z != 0)
						{
							z = 1 / z;
							c = f * z;
							s = h * z;
						}
						f = c * g + s * y;
						x = c * y - s * g;
						Rotate(a, j, i, c, s);
					}
					rv1[l] = 0;
					rv1[k] = f;
					w[k] = x;
				}
			}
        }
		/* Givens rotation of columns p and q */
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void Rotate(double[,] m, int p, int q, double c, double s)
        {
			// Rotates columns p and q over every row: p becomes c·y + s·z, and q becomes c·z −
			// s·y.
			for (int r = 0; r < m.GetLength(0); r++)
			{
				double y = m[r, p], z = m[r, q];
				m[r, p] = y * c + z * s;
				m[r, q] = z * c - y * s;
			}
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double Pythag(double a, double b)
        {
			double absa = Abs(a), absb = Abs(b);
			// Factors out the larger value so that squaring cannot overflow; for example, (3, 4)
			// gives 4·√(1 + 0.5625) = 5.
			if (absa > absb) return absa * Sqrt(1 + (absb / absa) * (absb / absa));
			// When both are zero the result is 0, with no division by zero.
			return absb == 0 ? 0 : absb * Sqrt(1 + (absa / absb) * (absa / absb));
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double Sign(double a, double b)
			=> b >= 0 ? Abs(a) : -Abs(a);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public svd()
        {
        }
	}
}
