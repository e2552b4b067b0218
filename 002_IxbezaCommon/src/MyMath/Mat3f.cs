using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    /// <summary>
    /// 3x3 rotation matrix, M indexed [row, col].
    /// </summary>
    [Serializable]
    public struct Mat3f
    {
        public double[,] M;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f(double[,] m)
        {
            this.M = m;
        }

        /// <summary>
        /// The rotation part of a Rhino transform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mat3f(Rhino.Geometry.Transform tf)
        {
            this.M = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    this.M[i, j] = tf[i, j];
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3f RotX(double a)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            return new Mat3f(new double[,] { { 1, 0, 0 }, { 0, c, -s }, { 0, s, c } });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3f RotY(double a)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            return new Mat3f(new double[,] { { c, 0, s }, { 0, 1, 0 }, { -s, 0, c } });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3f RotZ(double a)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            return new Mat3f(new double[,] { { c, -s, 0 }, { s, c, 0 }, { 0, 0, 1 } });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3f operator *(Mat3f a, Mat3f b)
        {
            var r = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[i, j] = a.M[i, 0] * b.M[0, j] + a.M[i, 1] * b.M[1, j] + a.M[i, 2] * b.M[2, j];
                }
            }
            return new Mat3f(r);
        }

        /// <summary>
        /// Unit quaternion of a proper rotation; throws when the matrix is not one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quat ToQuat()
        {
            var tf = new RigidTransform((float)M[0, 0], (float)M[1, 0], (float)M[2, 0], 0,
                                        (float)M[0, 1], (float)M[1, 1], (float)M[2, 1], 0,
                                        (float)M[0, 2], (float)M[1, 2], (float)M[2, 2], 0,
                                        0, 0, 0, 1);
            if (!tf.IsVaild)
            {
                throw new ArgumentException("Mat3f: not an orthonormal matrix of determinant 1.");
            }
            return tf.Rotation;
        }

        /// <summary>
        /// XYZ Euler angles (radians) of Rx(A) * Ry(B) * Rz(C).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3d ToEulerXYZ()
        {
            var b = Math.Asin(Math.Max(-1.0, Math.Min(1.0, M[0, 2])));
            if (Math.Abs(Math.Cos(b)) < 1e-9)
            {
                return new Vec3d(Math.Atan2(M[0, 2] * M[1, 0], M[1, 1]), b, 0);
            }
            return new Vec3d(Math.Atan2(-M[1, 2], M[2, 2]), b, Math.Atan2(-M[0, 1], M[0, 0]));
        }

        /// <summary>
        /// ZYX Euler angles (radians) of Rz(A) * Ry(B) * Rx(C).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vec3d ToEulerZYX()
        {
            var b = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -M[2, 0])));
            if (Math.Abs(Math.Cos(b)) < 1e-9)
            {
                return new Vec3d(Math.Atan2(-M[0, 1], M[1, 1]), b, 0);
            }
            return new Vec3d(Math.Atan2(M[1, 0], M[0, 0]), b, Math.Atan2(M[2, 1], M[2, 2]));
        }
    }
}
