/*
 * Rigid-motion helpers in single precision, built on the exponential map. VecToso3 and so3ToVec
 * convert between a vector and its skew matrix, while AxisAng3 and MatrixExp3 give the unit-axis
 * form and the rotation of a rotation vector. MatrixExp6 turns a twist into a rigid transform
 * through Gmtv, and MatrixLog6 goes the other way. MatrixLog6 takes the rotation's axis-angle,
 * optionally ignoring the turn about one tool axis, and then maps the translation through Ginv_p.
 * Adjoint builds the 6×6 matrix that carries twists between frames.
 */
using Rhino.Geometry;
using Plane = Rhino.Geometry.Plane;
using Point3d = Rhino.Geometry.Point3d;
using Vector3d = Rhino.Geometry.Vector3d;
using MyMath;
using System.Runtime.CompilerServices;
using MathNet.Numerics.LinearAlgebra.Single;
using System;

namespace EltaFen
{
    public static class TwistCommon
    {
        //Trans To Adjoint Rep. [Adjoint]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DenseMatrix Adjoint(Mat4x4 T)
        {
            // Layout [[R, 0], [[p]R, R]], with the rotation rows first; a new MathNet DenseMatrix
            // starts at zero, so the upper-right block stays zero.
            var ad = new DenseMatrix(6, 6);
            var p = VecToso3(new Vec3f(T[0, 3], T[1, 3], T[2, 3]));
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    ad[i, j] = ad[i + 3, j + 3] = T[i, j];
                    // The lower-left block is [p]R, summed by hand over the columns of R.
                    ad[i + 3, j] = p[i, 0] * T[0, j] + p[i, 1] * T[1, j] + p[i, 2] * T[2, j];
                }
            }
            return ad;
        }

        //Rapresentazione attorno all'asse [so3]
        /// <summary>
        /// 给定一个Rad,把他做成叉乘矩阵(so(3))
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 VecToso3(Vec3f omg)
        {
            // For example, (1, 2, 3) gives rows (0, -3, 2), (3, 0, -1) and (-2, 1, 0), so
            // multiplying by any v gives omg × v.
            return new Mat3x3(new float[,] { { 0, -omg.Z, omg.Y }, { omg.Z, 0, -omg.X }, { -omg.Y, omg.X, 0 } });
        }

        /// <summary>
        /// 从so(3)转化为Rad,与 VecToso3 相反
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f so3ToVec(Mat3x3 so3mat)
        {
            // Reads just these three entries, so any input, skew or not, yields a vector.
            return new Vec3f(so3mat[2, 1], so3mat[0, 2], so3mat[1, 0]);
        }

        //Exponential Rep. of Rotation
        /// <summary>
        /// 把一个Rad转化成转轴类型OmghatTheta,包含转轴,旋转角度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta AxisAng3(Vec3f expc3)
        {
            // The length is the angle; below 1e-6 the rotation counts as none, with a zero axis,
            // which avoids dividing by a tiny length.
            var theta = expc3.ActualLength();
            return theta < 1e-6f ? new OmghatTheta(Vec3f.Zero, 0) : new OmghatTheta(expc3 * (1 / theta), theta);
        }

        //Exponential Rep. of Rotation
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RotationTransform MatrixExp3(OmghatTheta omgtheta)
        {
            var w = VecToso3(omgtheta.Omghat);
            // Rodrigues' formula I + sin θ[ω] + (1 − cos θ)[ω]²; for example, θ = π/2 about z
            // sends x to y.
            return new RotationTransform(Mat3x3.Eye() + Math.Sin(omgtheta.Theta) * w + (1 - Math.Cos(omgtheta.Theta)) * (w * w));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta(RotationTransform R)
        {
            // The rotation is copied into a RigidTransform to get its quaternion.
            var tf = new RigidTransform();
            for (int i = 0; i < 9; i++)
            {
                tf.M[i / 3, i % 3] = R.R[i / 3, i % 3];
            }
            var q = tf.Rotation;
            q.Calibrate();
            // Axis times angle passes through AxisAng3 again, which renormalizes the axis and
            // treats a near-zero angle as no turn.
            return AxisAng3(q.Axis * q.Angle_rad);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta_No_Z_Axis(RotationTransform R)
        {
            return SO3ToOmghatTheta(R, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta_No_X_Axis(RotationTransform R)
        {
            return SO3ToOmghatTheta(R, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta_No_Y_Axis(RotationTransform R)
        {
            return SO3ToOmghatTheta(R, 1);
        }

        /// <summary>
        /// R without its turn about its own axis k: the least rotation that moves axis k where R moves it
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static OmghatTheta SO3ToOmghatTheta(RotationTransform R, int k)
        {
            // Unit vector of axis k, where k = 0, 1 and 2 mean x, y and z.
            var e = new Vec3f(k == 0 ? 1 : 0, k == 1 ? 1 : 0, k == 2 ? 1 : 0);
            // e × (column k of R), with column k being the image of axis k. Its length is the sine
            // of the angle between the axis and its image, and it points along the axis of least
            // turn.
            var n = e.CrossProduct(new Vec3f(R.R[0, k], R.R[1, k], R.R[2, k]));
            var sin = n.ActualLength();
            // atan2 of that sine and the cosine R[k, k] gives the angle in [0, π].
            var theta = (float)Math.Atan2(sin, R.R[k, k]);
            if (sin < 1e-6f)
            {
                // Axis and image are parallel here. An angle under 1 rad means they coincide and
                // no turn is needed. Otherwise they point opposite ways, and the turn is π about
                // (e.Z, e.X, e.Y), a unit axis at right angles to e.
                return theta < 1 ? new OmghatTheta(Vec3f.Zero, 0) : new OmghatTheta(new Vec3f(e.Z, e.X, e.Y), theta);
            }
            return new OmghatTheta(n * (1 / sin), theta);
        }


        //Exponential Rep. of RigidBody Motions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6(RigidTransform T, ToolUsage toolUsage)
        {
            var R = new float[3, 3];
            for (int i = 0; i < 9; i++)
            {
                R[i / 3, i % 3] = T.M[i / 3, i % 3];
            }
            var rot = new RotationTransform(new Mat3x3(R));
            // No_X_Axis, No_Y_Axis and No_Z_Axis ignore the turn about that tool axis; any other
            // usage takes the full rotation.
            var omt = toolUsage == ToolUsage.No_X_Axis ? SO3ToOmghatTheta_No_X_Axis(rot)
                : toolUsage == ToolUsage.No_Y_Axis ? SO3ToOmghatTheta_No_Y_Axis(rot)
                : toolUsage == ToolUsage.No_Z_Axis ? SO3ToOmghatTheta_No_Z_Axis(rot) : SO3ToOmghatTheta(rot);
            var p = new Vec3f(T.M[0, 3], T.M[1, 3], T.M[2, 3]);
            if (omt.Theta == 0)
            {
                // Pure translation: the twist has no rotation part, and the identity gets a fixed
                // zero twist.
                return p == Vec3f.Zero ? new Twist(Vec3f.Zero, new Vec3f(0, 0, 1), 0) : Twist.GetTwist(Vec3f.Zero, p);
            }
            // The twist is (ω·θ, G⁻¹(θ)·p·θ); with a reduced rotation, p is still the full
            // translation.
            return Twist.GetTwist(omt.Omghat * omt.Theta, Ginv_p(omt, p) * omt.Theta);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6(RigidTransform T)
        {
            return MatrixLog6(T, ToolUsage.All_Axis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6_No_Z_Axis(RigidTransform T)
        {
            return MatrixLog6(T, ToolUsage.No_Z_Axis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6_No_X_Axis(RigidTransform T)
        {
            return MatrixLog6(T, ToolUsage.No_X_Axis);
        }

        /// <summary>
        /// so3的逆矩阵(Matrix Log of a Rotation Matrix (Inverse Rodrigues' Formular)) Ginv(theta)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f Ginv_p(OmghatTheta omt, Vec3f p)
        {
            var w = VecToso3(omt.Omghat);
            double t = omt.Theta;
            // Needs θ ≠ 0, which MatrixLog6 checks before calling; near θ = π the cot(θ/2) term is
            // close to 0.
            return ((1 / t) * Mat3x3.Eye() - 0.5 * w + (1 / t - 0.5 / Math.Tan(t / 2)) * (w * w)) * p;
        }

        /// <summary>
        /// Se3是Se(3)空间的形式,Se(3)是SO(3)空间的旋转矩阵和线速度组合而来,大小4*4
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat4x4 VecTose3(Twist tw)
        {
            Vec3f o = tw.Omg_rad_s, v = tw.Vel_m_s;
            // The bottom row is zero, as in every se(3) matrix.
            return new Mat4x4(new float[,] { { 0, -o.Z, o.Y, v.X }, { o.Z, 0, -o.X, v.Y }, { -o.Y, o.X, 0, v.Z }, { 0, 0, 0, 0 } });
        }

        /// <summary>
        /// G(M,theta)v,either G(M,theta)=Ginv(M,theta)*so3ToVec(Mat4x4.Rotation(theta,M,Point3d.Origin))
        /// or
        /// 
        ///                theta*I + (1-cos(theta))[M]+(theta-sin(theta))[M]^2
        /// G(M,theta)=  -------------------------------------------------------
        ///                                  |M|*theta        
        ///                                  
        ///                  theta*I-(1-cos(theta))[M]+(theta+sin(theta))[M]^2
        ///           =    - ---------------------------------------------------
        ///                                    |M|*theta
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f Gmtv(Mat3x3 omgmat, float theta, Vec3f vel)
        {
            double t = theta;
            // vel already carries θ, as MatrixLog6 builds it, so each term of G(θ) is divided by
            // θ.
            return (Mat3x3.Eye() + ((1 - Math.Cos(t)) / t) * omgmat + ((t - Math.Sin(t)) / t) * (omgmat * omgmat)) * vel;
        }

        /// <summary>
        /// Matrix Exponential of se(3)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidTransform MatrixExp6(Twist tw)
        {
            var omt = AxisAng3(tw.Omg_rad_s);
            var R = MatrixExp3(omt).R;
            // Without rotation, the translation is vel itself.
            var p = omt.Theta == 0 ? tw.Vel_m_s : Gmtv(VecToso3(omt.Omghat), omt.Theta, tw.Vel_m_s);
            // The values run column by column: the three columns of R, each closed by 0, then p
            // and 1.
            return new RigidTransform(R[0, 0], R[1, 0], R[2, 0], 0, R[0, 1], R[1, 1], R[2, 1], 0, R[0, 2], R[1, 2], R[2, 2], 0, p.X, p.Y, p.Z, 1);
        }
    }
}
