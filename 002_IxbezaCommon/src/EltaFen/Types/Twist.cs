/*
 * Describes motion as a twist: a unit-or-zero angular direction, a unit-or-zero linear direction
 * and a scalar Theta. The full angular and linear velocities are each direction times Theta. A
 * twist can be built from checked direction vectors, from raw velocity vectors through GetTwist,
 * or from a RobotJoint's type and axis. Norm reduces the full velocities to one number.
 */
using MyMath;
using System;

namespace EltaFen
{
	/// <summary>
	/// 运动旋量类，Norm_Omg和Norm_Vel可单独存储和使用；Omg_rad_s和Vel_m_s为单位化后的运动量取值
	/// 在ABB中：
	/// J5为绕x轴带动法兰转动 J4为绕z轴带动J5转动 J6为绕z轴带动J4转动
	/// 同时J5为绕x轴带动法兰转动 J6为绕z轴带动J5转动 J4为绕z轴带动J6转动
	/// </summary>
	public class Twist
	{

		/// <summary>
		/// 角速度归一化的转动方向；
		/// 为零时存储：(0,0,0)
		/// </summary>
		public Vec3f Norm_Omg_rad_s { get; private set; }
		/// <summary>
		/// 线速度归一化的运动方向；为零时存储(0,0,0)
		/// </summary>
		public Vec3f Norm_Vel_m_s { get; private set; }
		/// <summary>
		/// 运动速度量；
		/// 为零时存储：0
		/// </summary>
		public float Theta { get; private set; }
		/// <summary>
		/// 角速度全量； Norm_Omg_rad_s * Theta
		/// </summary>
		public Vec3f Omg_rad_s
		{
			get
			{
				return this.Norm_Omg_rad_s * Theta;
			}
		}

		/// <summary>
		/// Set only by the RobotJoint constructor, as the sign applied to the axis direction.
		/// </summary>
		private float speed;

		/// <summary>
		/// 线速度全量； Norm_Vel_m_s * Theta
		/// </summary>
		public Vec3f Vel_m_s
		{
			get
			{
				return this.Norm_Vel_m_s * Theta;
			}
		}


		/// <summary>
		/// 构造一个运动旋量 速度（角速度）单位(rad/s)；速度（线速度）单位(m/s)；
		/// 输入向量为0,速度为0。
		/// </summary>
		/// <param name="norm_omg_rad_s">归一化的角速度 = 角速度方向</param>
		/// <param name="norm_vel_m_s">归一化的线速度 = 线速度方向</param>
		public Twist(Vec3f norm_omg_rad_s, Vec3f norm_vel_m_s, float t = 1f)
		{
			// Each direction must have length exactly 0 or within 1e-5 of 1, so e.g. (0,0,0.5)
			// throws.
			if (norm_omg_rad_s.ActualLength() == 0)
			{
				this.Norm_Omg_rad_s = new Vec3f(0, 0, 0);
			}
			else if (Math.Abs(norm_omg_rad_s.ActualLength() - 1) < 1e-5f)
			{
				this.Norm_Omg_rad_s = norm_omg_rad_s;
			}
			else
				throw new Exception("Error: The omg must be a vector with 1 norm or 0 norm value");

			if (norm_vel_m_s.ActualLength() == 0)
			{
				this.Norm_Vel_m_s = new Vec3f(0, 0, 0);
			}
			else if (Math.Abs(norm_vel_m_s.ActualLength() - 1) < 1e-5f)
			{
				this.Norm_Vel_m_s = norm_vel_m_s;
			}
			else
				throw new Exception("Error: The Vel must be a vector with 1 norm or 0 norm value");
			// A t of 0 leaves Theta at its default of 0.
			if (t != 0)
			{
				this.Theta = t;
			}

			// Runs after both directions are assigned, so a twist whose parts are both zero throws
			// rather than being returned.
			if ((norm_omg_rad_s.ActualLength() == 0) && (norm_vel_m_s.ActualLength() == 0))
			{
				throw new Exception("Twist Error: 角速度和线速度同时为(0,0,0)");
			}
		}

		/// <summary>
		/// Copies both directions and Theta; speed is left at 0.
		/// </summary>
		public Twist(Twist tw)
		{
			this.Norm_Omg_rad_s = tw.Norm_Omg_rad_s;
			this.Norm_Vel_m_s = tw.Norm_Vel_m_s;
			this.Theta = tw.Theta;
		}

		public Twist(RobotJoint rj, float t = 1)
		{
			// Every revolute kind ends with the negative axis direction. Revolute uses negative
			// unit vectors times speed 1, while RevoluteX and RevoluteZ use positive ones times
			// speed -1, so e.g. RevoluteZ on k_z gives (0,0,-1). Prismatic puts the negative axis
			// into the linear direction.
			if (rj.Type == JointType.Revolute)
			{
				this.speed = 1;

				switch (rj.Axis)
				{
					case Axis.k_x:
						this.Norm_Omg_rad_s = new Vec3f(-1, 0, 0);
						break;
					case Axis.k_y:
						this.Norm_Omg_rad_s = new Vec3f(0, -1, 0);
						break;
					case Axis.k_z:
						this.Norm_Omg_rad_s = new Vec3f(0, 0, -1);
						break;
					default:
						throw new Exception("无效的轴类型" + rj.Axis);
				}
				this.Norm_Omg_rad_s = this.Norm_Omg_rad_s * speed;
				this.Norm_Vel_m_s = Vec3f.Zero;
			}
			else if (rj.Type == JointType.Prismatic)
			{
				this.speed = 1;
				switch (rj.Axis)
				{
					case Axis.k_x:
						this.Norm_Vel_m_s = new Vec3f(-1, 0, 0);
						break;
					case Axis.k_y:
						this.Norm_Vel_m_s = new Vec3f(0, -1, 0);
						break;
					case Axis.k_z:
						this.Norm_Vel_m_s = new Vec3f(0, 0, -1);
						break;
					default:
						throw new Exception("无效的轴类型" + rj.Axis);
				}
				this.Norm_Vel_m_s = this.Norm_Vel_m_s * speed;
				this.Norm_Omg_rad_s = Vec3f.Zero;
			}
			else if (rj.Type == JointType.RevoluteX)
			{
				this.speed = -1;
				switch (rj.Axis)
				{
					case Axis.k_x:
						this.Norm_Omg_rad_s = new Vec3f(1, 0, 0);
						break;
					case Axis.k_y:
						// speed is -1 here, so the non-zero branch is the one taken.
						this.Norm_Omg_rad_s = this.speed != 0 ? new Vec3f(0, 1, 0) : new Vec3f(0, -1, 0);
						break;
					case Axis.k_z:
						this.Norm_Omg_rad_s = this.speed != 0 ? new Vec3f(0, 0, 1) : new Vec3f(0, 0, -1);
						break;
					default:
						throw new Exception("无效的轴类型" + rj.Axis);
				}
				this.Norm_Omg_rad_s = this.Norm_Omg_rad_s * speed;
				this.Norm_Vel_m_s = Vec3f.Zero;
			}
			else if (rj.Type == JointType.RevoluteZ)
			{
				this.speed = -1;
				switch (rj.Axis)
				{
					case Axis.k_x:
						this.Norm_Omg_rad_s = this.speed != 0 ? new Vec3f(1, 0, 0) : new Vec3f(-1, 0, 0);
						break;
					case Axis.k_y:
						this.Norm_Omg_rad_s = this.speed != 0 ? new Vec3f(0, 1, 0) : new Vec3f(0, -1, 0);
						break;
					case Axis.k_z:
						this.Norm_Omg_rad_s = new Vec3f(0, 0, 1);
						break;
					default:
						throw new Exception("无效的轴类型" + rj.Axis);
				}
				this.Norm_Omg_rad_s = this.Norm_Omg_rad_s * speed;
				this.Norm_Vel_m_s = Vec3f.Zero;
			}
			else
				throw new Exception("无效的轴类型" + rj.Axis);

			// Theta is taken as given here, including 0 or a negative value.
			this.Theta = t;

		}

		/// <summary>
		/// 由角速度和线速度构造一个运动旋量
		/// </summary>
		/// <param name="omg">角速度</param>
		/// <param name="vel">线速度</param>
		public static Twist GetTwist(Vec3f omg, Vec3f vel)
		{


			// Theta becomes the length of the angular velocity, or of the linear velocity when
			// there is no rotation; if both are zero, this throws.
			if (omg.ActualLength() == 0)
			{
				if (vel.ActualLength() != 0)
					return new Twist(new Vec3f(0, 0, 0), vel.Normalized(), vel.ActualLength());
				else
					throw new Exception("角速度和线速度都为0，无效运动轴");
			}
			else
			{
				if (vel.ActualLength() == 0)
					return new Twist(omg.Normalized(), new Vec3f(0, 0, 0), omg.ActualLength());
				else
					return new Twist(omg.Normalized(), vel.Normalized(), omg.ActualLength()) { Norm_Vel_m_s = vel * (1 / omg.ActualLength()) };
			}
		}

		public double Norm()
		{
			Vec3f vN, wN, v, w;
			v = this.Vel_m_s;
			w = this.Omg_rad_s;

			vN = new Vec3f(Math.Abs(v.X), Math.Abs(v.Y), Math.Abs(v.Z));
			wN = new Vec3f(Math.Abs(w.X), Math.Abs(w.Y), Math.Abs(w.Z));
			// Adds the component-wise absolute values of the full linear and angular velocities,
			// then turns the summed vector into a double through Vec3f's explicit conversion.
			return (double)(vN + wN);

		}

		public override string ToString()
		{
			return "Norm_Omg_rad_s: " + this.Norm_Omg_rad_s.ToString_V2() +
					"\nNorm_Vel_m_s: " + this.Norm_Vel_m_s.ToString_V2() +
					"\nTheta: " + this.Theta;
		}
	}
}
