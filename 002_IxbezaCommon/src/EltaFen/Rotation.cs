/*
 * Stores a 3D rotation as a quaternion built from one of several inputs: a Rhino transform, a
 * rigid transform, degree Euler angles in ZYX or XYZ order, or a rotation vector. Each constructor
 * first runs the input's own validity check and throws if it fails. A failed matrix-to-quaternion
 * conversion is rethrown as an Exception with a fixed message, so the original error is not passed
 * on. Reading back goes from the quaternion through a 3x3 matrix to Euler angles in degrees.
 */
using MyMath;
using System;

namespace EltaFen
{
	/// <summary>
	/// 三维旋转类
	/// </summary>
	[Serializable]
	public class Rotation
	{

		public Rotation(Rhino.Geometry.Transform tool_tf)
		{
			// Only transforms that Rhino reports as rotations are accepted; anything else throws
			// before any conversion.
			if(tool_tf.IsRotation)
			{
				try
				{
					this.Quaternion = new Mat3f(tool_tf).ToQuat();
				}
				catch
				{
					throw new Exception("Rotation-构造函数：Rot矩阵不符合正交和行列式为1的条件");
				}
			}
			else
			{
				throw new Exception("Rotation-构造函数：Transform不是有效的3D旋转矩阵");
			}

		}

		public Rotation(RigidTransform rigid_tf)
		{
			if(rigid_tf.IsVaild)
			{
				this.Quaternion = rigid_tf.Rotation;
			}
			else
				throw new Exception("Rotation-构造函数：RigidTransform参数不是有效的3D旋转矩阵");
		}

		public Rotation(Pos_XYZ_Euler_ZYX_KUKA kuka_euler)
		{
			if (kuka_euler.NeedCheck())
			{
				// A, B and C are in degrees and are converted to radians before the ZYX matrix is
				// built; the Step constructor reads the same fields but builds an XYZ matrix.
				var V_euler_rad = new Vec3d(
				kuka_euler.A.DegToRad(),
				kuka_euler.B.DegToRad(),
				kuka_euler.C.DegToRad());

				var m_rot = V_euler_rad.ToRotZYXMat();

				try
				{
					this.Quaternion = m_rot.ToQuat();
				}
				catch
				{
					throw new Exception("Rotation-构造函数：Rot矩阵不符合正交和行列式为1的条件");
				}
			}
			else
			{
				throw new Exception("Rotation-构造函数：Euler参数包含错误的数值！");
			}
		}

		public Rotation(Euler_ZYX_deg ezyx)
		{
			if (ezyx.NeedCheck())
			{
				var V_euler_rad = new Vec3d(
				ezyx.A_deg.DegToRad(),
				ezyx.B_deg.DegToRad(),
				ezyx.C_deg.DegToRad());

				var m_rot = V_euler_rad.ToRotZYXMat();

				try
				{
					this.Quaternion = m_rot.ToQuat();
				}
				catch
				{
					throw new Exception("Rotation-构造函数：Rot矩阵不符合正交和行列式为1的条件");
				}
			}
			else
			{
				throw new Exception("Rotation-构造函数：Euler参数包含错误的数值！");
			}
		}

		public Rotation(Euler_XYZ_deg exyz)
		{
			if (exyz.NeedCheck())
			{
				var V_euler_rad = new Vec3d(
				exyz.A_deg.DegToRad(),
				exyz.B_deg.DegToRad(),
				exyz.C_deg.DegToRad());

				var m_rot = V_euler_rad.ToRotXYZMat();

				try
				{
					this.Quaternion = m_rot.ToQuat();
				}
				catch
				{
					throw new Exception("Rotation-构造函数：Rot矩阵不符合正交和行列式为1的条件");
				}
			}
			else
			{
				throw new Exception("Rotation-构造函数：Euler参数包含错误的数值！");
			}
		}

		public Rotation(RotVector_rad rotVector)
		{
			if (rotVector.NeedCheck())
			{
				// The rotation vector is already in radians and goes straight to a matrix.
				var m_rot = rotVector.ToRotMat();
				try
				{
					this.Quaternion = m_rot.ToQuat();
				}
				catch
				{
					throw new Exception("Rotation-构造函数：Rot矩阵不符合正交和行列式为1的条件");
				}
			}
			else
			{
				throw new Exception("Rotation-构造函数：Euler参数包含错误的数值！");
			}
		}

		

		public Rotation(Pos_XYZ_Euler_XYZ_Step step_euler)
		{
			if (step_euler.NeedCheck())
			{
				var V_euler_rad = new Vec3d(
				step_euler.A.DegToRad(),
				step_euler.B.DegToRad(),
				step_euler.C.DegToRad());

				var m_rot = V_euler_rad.ToRotXYZMat();

				try
				{
					this.Quaternion = m_rot.ToQuat();
				}
				catch
				{
					throw new Exception("Rotation-构造函数：Rot矩阵不符合正交和行列式为1的条件");
				}
			}
			else
			{
				throw new Exception("Rotation-构造函数：Euler参数包含错误的数值！");
			}
		}


		/// <summary>
		/// 旋转四元数
		/// </summary>
		public Quat Quaternion { get; }

		/// <summary>
		/// 返回旋转的刚性变换（无偏移，当且仅当此旋转为单位旋转时有效）
		/// </summary>
		public RigidTransform RigidTF
		{
			get
			{
				if (Quaternion.IsIdentity())
				{
					return RigidTransform.Identity;
				}
				else
				{
					throw new Exception("Rotation-RigidTF:仅单位变换支持转换为刚性变换！");
				}

			}
		}

		/// <summary>
		/// XYZ外旋欧拉角（度）
		/// </summary>
		public Euler_XYZ_deg E_XYZ
		{
			get
			{
				// Each read recomputes the angles from the quaternion; nothing is cached.
				return this.Quaternion.ToMat3().Value.ToEulerXYZ().ToDeg();
			}
		}
		
		/// <summary>
		/// ZYX外旋欧拉角（度）
		/// </summary>
		public Euler_ZYX_deg E_ZYX
		{
			get
			{
				return this.Quaternion.ToMat3().Value.ToEulerZYX().ToDeg();
			}
		}
	}
}
