using Rhino.Geometry;
using Plane = Rhino.Geometry.Plane;
using Point3d = Rhino.Geometry.Point3d;
using Vector3d = Rhino.Geometry.Vector3d;
using MyMath;
using System.Runtime.CompilerServices;
using MathNet.Numerics.LinearAlgebra.Single;

namespace EltaFen
{
    public static class TwistCommon
    {
        //Trans To Adjoint Rep. [Adjoint]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DenseMatrix Adjoint(Mat4x4 T)
        {
            return default;
        }

        //Rapresentazione attorno all'asse [so3]
        /// <summary>
        /// 给定一个Rad,把他做成叉乘矩阵(so(3))
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat3x3 VecToso3(Vec3f omg)
        {
            return default;
        }

        /// <summary>
        /// 从so(3)转化为Rad,与 VecToso3 相反
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f so3ToVec(Mat3x3 so3mat)
        {
            return default;
        }

        //Exponential Rep. of Rotation
        /// <summary>
        /// 把一个Rad转化成转轴类型OmghatTheta,包含转轴,旋转角度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta AxisAng3(Vec3f expc3)
        {
            return default;
        }

        //Exponential Rep. of Rotation
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RotationTransform MatrixExp3(OmghatTheta omgtheta)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta(RotationTransform R)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta_No_Z_Axis(RotationTransform R)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta_No_X_Axis(RotationTransform R)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OmghatTheta SO3ToOmghatTheta_No_Y_Axis(RotationTransform R)
        {
            return default;
        }


        //Exponential Rep. of RigidBody Motions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6(RigidTransform T, ToolUsage toolUsage)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6(RigidTransform T)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6_No_Z_Axis(RigidTransform T)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Twist MatrixLog6_No_X_Axis(RigidTransform T)
        {
            return default;
        }

        /// <summary>
        /// so3的逆矩阵(Matrix Log of a Rotation Matrix (Inverse Rodrigues' Formular)) Ginv(theta)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f Ginv_p(OmghatTheta omt, Vec3f p)
        {
            return default;
        }

        /// <summary>
        /// Se3是Se(3)空间的形式,Se(3)是SO(3)空间的旋转矩阵和线速度组合而来,大小4*4
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mat4x4 VecTose3(Twist tw)
        {
            return default;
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
            return default;
        }

        /// <summary>
        /// Matrix Exponential of se(3)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidTransform MatrixExp6(Twist tw)
        {
            return default;
        }
    }
}
