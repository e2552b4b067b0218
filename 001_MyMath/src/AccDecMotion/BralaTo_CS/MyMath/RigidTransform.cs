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
            this.M = new float[,] {
                { m00, m01, m02, m03 },
                { m10, m11, m12, m13 },
                { m20, m21, m22, m23 },
                { m30, m31, m32, m33 }
            };
        }

        public static RigidTransform Identity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RigidTransform(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RigidTransform GetInverse()
        {
            var r = new RigidTransform();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r.M[i, j] = M[j, i];
                }
            }
            for (int i = 0; i < 3; i++)
            {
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
