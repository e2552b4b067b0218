/*
 * Holds one simulation snapshot of a robot: six axis angles and the external axis value, the TCP
 * and root planes, the IsTargetCmdLineCmd flag, the unreachable indices and the current time.
 */
using Rhino.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EltaFen
{
	/// <summary>
	/// 机器人状态存储类，机器人的状态包括六轴角度以及当前的TCP坐标等信息
	/// </summary>
	public class RobotSimState
	{
		public Angleof6Axis Angle1to6;//仿真读取
		public Plane RealTCP;//仿真写入
		public Plane RealRootPlane;//仿真写入

		public EAValue EAxisValue;//仿真读取

		public bool IsTargetCmdLineCmd;
		/// <summary>
		/// The constructor does not set this list, so it stays null until assigned.
		/// </summary>
		public List<int> UnreachableIndexList;

		/// <summary>
		/// 当前的时间 ，如果是运动指令则时间综合速度计算，如果是IO指令则使用计时器计时
		/// </summary>
		public double CurrentTime;

		/// <summary>
		/// 机器人状态对象
		/// </summary>
		/// <param name="angleof6Axis">机器人六轴角度及外轴</param>
		/// <param name="realTCP">白色法兰盘坐标</param>
		public RobotSimState(Angleof6Axis angleof6Axis, Plane realTCP,EAValue eaxisValue,Plane realRootPlane, bool isTargetCmdLine,double time)
		{
			this.Angle1to6 = angleof6Axis;
			this.RealTCP = realTCP;
			EAxisValue = eaxisValue;
			this.RealRootPlane = realRootPlane;

			this.IsTargetCmdLineCmd = isTargetCmdLine;
			this.CurrentTime = time;
		}
	}


}
