/*
 * Holds a 4x4 transform as a float array indexed [row, column], with the rotation in the
 * upper-left 3x3 and the translation in column 3. IsVaild checks that it is rigid, Rotation
 * extracts a quaternion, and GetInverse, the matrix product and the point transform return new
 * results without changing their operands. GetInverse is only a true inverse for matrices that
 * pass IsVaild.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// 4x4 rigid transform, M indexed [row, col].
    /// </summary>
    [Serializable]
    public class RigidTransform
    {
        public float[,] M;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RigidTransform()
        {
            // The array starts all zero; the loop sets the diagonal, which gives the identity.
            this.M = new float[4, 4];
            for (int i = 0; i < 4; i++)
            {
                this.M[i, i] = 1;
            }
        }

        /// <summary>
        /// Values column by column: m00, m10, m20, m30, m01, ...
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RigidTransform(float m00, float m10, float m20, float m30,
                              float m01, float m11, float m21, float m31,
                              float m02, float m12, float m22, float m32,
                              float m03, float m13, float m23, float m33)
        {
            // The initializer lists rows, so the column-ordered arguments are transposed here:
            // m03, m13 and m23 land in column 3, the translation.
            this.M = new float[,] {
                { m00, m01, m02, m03 },
                { m10, m11, m12, m13 },
                { m20, m21, m22, m23 },
                { m30, m31, m32, m33 }
            };
        }

        /// <summary>
        /// The rotation r with no translation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RigidTransform(Mat3x3 r)
            : this(r[0, 0], r[1, 0], r[2, 0], 0, r[0, 1], r[1, 1], r[2, 1], 0, r[0, 2], r[1, 2], r[2, 2], 0, 0, 0, 0, 1)
        {
        }

        public static RigidTransform Identity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RigidTransform(); }
        }

        /// <summary>
        /// The rotation part is orthonormal with determinant 1 and the last row is (0, 0, 0, 1).
        /// </summary>
        public bool IsVaild
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The bottom row must be (0, 0, 0, 1) within 1e-5.
                if (Math.Abs(M[3, 0]) > 1e-5 || Math.Abs(M[3, 1]) > 1e-5 || Math.Abs(M[3, 2]) > 1e-5 || Math.Abs(M[3, 3] - 1) > 1e-5)
                {
                    return false;
                }
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // This is the dot product of columns i and j; all nine must lie within
                        // 1e-4 of 1 on the diagonal and 0 off it, so the columns are unit length
                        // and perpendicular.
                        var d = M[0, i] * M[0, j] + M[1, i] * M[1, j] + M[2, i] * M[2, j];
                        // NaN needs its own test because every comparison with NaN is false, so
                        // the tolerance check alone would let it through.
                        if (Math.Abs(d - (i == j ? 1 : 0)) > 1e-4 || float.IsNaN(d))
                        {
                            return false;
                        }
                    }
                }
                // An orthonormal matrix has determinant 1 or -1; requiring a positive one rules
                // out reflections.
                return new Mat3x3(new float[,] { { M[0, 0], M[0, 1], M[0, 2] }, { M[1, 0], M[1, 1], M[1, 2] }, { M[2, 0], M[2, 1], M[2, 2] } }).Det() > 0;
            }
        }

        /// <summary>
        /// The rotation part as a unit quaternion (W >= 0).
        /// </summary>
        public Quat Rotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double w, x, y, z;
                // Branching on the trace, then on the largest diagonal entry, keeps s away from
                // zero before it is used as a divisor.
                var tr = M[0, 0] + M[1, 1] + M[2, 2];
                if (tr > 0)
                {
                    // For the identity, tr = 3 and s = sqrt(4)·2 = 4, so w = 1 and x = y = z = 0.
                    var s = Math.Sqrt(tr + 1.0) * 2;
                    w = 0.25 * s; x = (M[2, 1] - M[1, 2]) / s; y = (M[0, 2] - M[2, 0]) / s; z = (M[1, 0] - M[0, 1]) / s;
                }
                else if (M[0, 0] > M[1, 1] && M[0, 0] > M[2, 2])
                {
                    // A half turn about X, with diagonal (1, -1, -1), lands in this branch: s =
                    // sqrt(4)·2 = 4, so x = 1 and w = 0.
                    var s = Math.Sqrt(1.0 + M[0, 0] - M[1, 1] - M[2, 2]) * 2;
                    w = (M[2, 1] - M[1, 2]) / s; x = 0.25 * s; y = (M[0, 1] + M[1, 0]) / s; z = (M[0, 2] + M[2, 0]) / s;
                }
                else if (M[1, 1] > M[2, 2])
                {
                    var s = Math.Sqrt(1.0 + M[1, 1] - M[0, 0] - M[2, 2]) * 2;
                    w = (M[0, 2] - M[2, 0]) / s; x = (M[0, 1] + M[1, 0]) / s; y = 0.25 * s; z = (M[1, 2] + M[2, 1]) / s;
                }
                else
                {
                    var s = Math.Sqrt(1.0 + M[2, 2] - M[0, 0] - M[1, 1]) * 2;
                    w = (M[1, 0] - M[0, 1]) / s; x = (M[0, 2] + M[2, 0]) / s; y = (M[1, 2] + M[2, 1]) / s; z = 0.25 * s;
                }
                // q and -q describe the same rotation; flipping the sign keeps W >= 0, as
                // Quat.Calibrate also does.
                if (w < 0)
                {
                    w = -w; x = -x; y = -y; z = -z;
                }
                return new Quat((float)x, (float)y, (float)z, (float)w).Normalized();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RigidTransform GetInverse()
        {
            var r = new RigidTransform();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // The inverse of an orthonormal rotation is its transpose; the bottom row
                    // stays (0, 0, 0, 1) from the identity constructor.
                    r.M[i, j] = M[j, i];
                }
            }
            for (int i = 0; i < 3; i++)
            {
                // The new translation is -Rᵀt, the old translation rotated back and negated: an
                // identity rotation with t = (1, 2, 3) gives (-1, -2, -3).
                r.M[i, 3] = -(r.M[i, 0] * M[0, 3] + r.M[i, 1] * M[1, 3] + r.M[i, 2] * M[2, 3]);
            }
            return r;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidTransform operator *(RigidTransform a, RigidTransform b)
        {
            var r = new RigidTransform();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Sums are taken in double, then stored as float; in a * b, b acts on a point
                    // first, then a.
                    double s = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        s += a.M[i, k] * b.M[k, j];
                    }
                    r.M[i, j] = (float)s;
                }
            }
            return r;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f operator *(RigidTransform t, Vec3f p)
        {
            var m = t.M;
            // p is treated as a point with w = 1, so the translation is added; the bottom row is
            // not used and there is no division.
            return new Vec3f(m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3],
                             m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3],
                             m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return new Mat4x4(M).ToString();
        }
    }
}
