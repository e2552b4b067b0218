/*
 * Wraps a robot arm with optional root and TCP offsets, groups such wrappers into an ordered list,
 * and carries them through Grasshopper. RobotParallel writes its whole list as one JSON string on
 * a Grasshopper writer. On reading, it rebuilds every arm, pose and offset from that string, so
 * the two methods must agree on field names and on the order of values. ArmWrapper_Type is the
 * Grasshopper data wrapper for a single ArmWrapper and hands out deep clones when its Value is
 * read. ArmWrapper also holds lists of computed motion commands and transition timings, which
 * ClearCMD empties.
 */
using Grasshopper.Kernel.Types;
using MyCore;
using MyMath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace EltaFen
{
	public class ArmWrapper
	{
		/// <summary>
		/// The constructor sets neither command list, so both stay null until other code assigns
		/// them; ClearCMD empties them without replacing them.
		/// </summary>
		public List<X_CMD_Computed> ComputedCMDs;//运动指令运算完的结果
		public List<TimeJointValueGroup> TransitionTimerJVGs;//前往任意点和归零的时间结果

		/// <summary>
		/// 机器人
		/// </summary>
		private readonly ArmXD armRobot;
		public ArmXD ArmRobot
		{
			get => armRobot;
		}

		/// <summary>
		/// 机器人Root偏移量
		/// </summary>
		private readonly JointPose rootOffset;
		public JointPose RootOffset
		{
			get => rootOffset;
		}

		/// <summary>
		/// 机器人TCP偏移量
		/// </summary>
		private readonly JointPose tcpOffset;
		public JointPose TCPOffset
		{
			get => tcpOffset;
		}

		/// <summary>
		/// Stores the arm and both offsets by reference, without cloning; either offset may be
		/// null, and ToString prints a null offset as "null".
		/// </summary>
		public ArmWrapper(ArmXD arm_robot, JointPose rootOffset, JointPose tCPOffset)
		{
			this.armRobot = arm_robot;
			this.rootOffset = rootOffset;
			this.tcpOffset = tCPOffset;
		}

		/// <summary>
		/// A list that was never assigned is skipped. An assigned list is emptied in place, so
		/// every holder of that same list sees it empty.
		/// </summary>
		public void ClearCMD()
		{
			if (ComputedCMDs != null)
				ComputedCMDs.Clear();
			if (TransitionTimerJVGs != null)
				TransitionTimerJVGs.Clear();
		}

		/// <summary>
		/// Lets a wrapper be used where an ArmXD is expected; the offsets are dropped, and a null
		/// wrapper throws when ArmRobot is read.
		/// </summary>
		public static implicit operator ArmXD(ArmWrapper robot_offset)
		{
			return robot_offset.ArmRobot;
		}

		/// <summary>
		/// Wraps the same arm object in a new ArmXDType on each conversion; the offsets are not
		/// carried over.
		/// </summary>
		public static implicit operator ArmXDType(ArmWrapper robot_offset)
		{
			return new ArmXDType(robot_offset.ArmRobot);
		}

		public override string ToString()
		{
			return string.Format("RobotOffset: \n\tRobot: {0}\n\tRoot Offset: {1}\tTCP Offset: {2}",
				armRobot.Name,
				rootOffset == null ? "null" : rootOffset.ToAngleConstruction().ToString(),
				tcpOffset == null ? "null" : tcpOffset.ToAngleConstruction().ToString());
		}
	}

	/// <summary>
	/// Ordered list of ArmWrapper entries; HeadRobot reads index 0.
	/// </summary>
	public class RobotParallel
	{
		/// <summary>
		/// 机器人队列
		/// </summary>
		private List<ArmWrapper> robotList;
		/// <summary>
		/// 机器人队列
		/// </summary>
		public List<ArmWrapper> List
		{
			get
			{
				return robotList;
			}
			set
			{
				robotList = value;
			}
		}

		/// <summary>
		/// 双系统机器人队列
		/// </summary>
		public RobotParallel()
		{
			this.robotList = new List<ArmWrapper>();
		}

		/// <summary>
		/// 双系统机器人队列构造
		/// </summary>
		/// <param name="robot">机器人</param>
		public RobotParallel(ArmXD robot)
		{
			this.robotList = new List<ArmWrapper>();

			// The arm is deep-cloned, so later changes to the caller's arm do not reach the list.
			this.robotList.Add(new ArmWrapper(robot.DeepClone(), null, null));
		}

		/// <summary>
		/// 双系统机器人队列构造
		/// </summary>
		/// <param name="robot">机器人</param>
		public RobotParallel(ArmWrapper robot)
		{
			this.robotList = new List<ArmWrapper>();

			// The wrapper itself is stored, not copied.
			this.robotList.Add(robot);
		}

		/// <summary>
		/// 双系统机器人队列构造
		/// </summary>
		/// <param name="robot">机器人</param>
		/// <param name="root_offset">机器人Root偏移量_初始化为0</param>
		/// <param name="tcp_offset">机器人TCP偏移量_初始化为0</param>
		public RobotParallel(ArmXD robot, JointPose root_offset = null, JointPose tcp_offset = null)
		{
			this.robotList = new List<ArmWrapper>();

			// A call with only an ArmXD binds to the one-argument constructor above, so this one
			// runs when at least one offset argument is given; the arm is cloned and the offsets
			// are kept by reference.
			this.robotList.Add(new ArmWrapper(robot.DeepClone(), root_offset, tcp_offset));
		}

		/// <summary>
		/// 双系统机器人队列构造
		/// </summary>
		/// <param name="list">机器人队列</param>
		public RobotParallel(List<ArmWrapper> list)
		{
			this.robotList = new List<ArmWrapper>();

			// A null list gives an empty queue. Entries go by reference into a new list, so later
			// adds or removes on the caller's list do not change this one.
			if (list != null)
				foreach (var r in list)
				{
					robotList.Add(r);
				}
		}

		/// <summary>
		/// Head机器人
		/// </summary>
		public ArmXD HeadRobot
		{
			// Throws ArgumentOutOfRangeException when the list is empty.
			get { return this.robotList[0].ArmRobot; }
		}

		/// <summary>
		/// 取第i个机器人
		/// </summary>
		/// <param name="i">序号</param>
		/// <returns>返回ArmWrapper</returns>
		public ArmWrapper this[int i]
		{
			get => this.robotList[i];
		}


		/// <summary>
		/// 写入机器人队列
		/// </summary>
		public void SerializeComponets(GH_IO.Serialization.GH_IWriter writer)
		{
			// Each robot becomes one JSON object holding the arm's concrete type name and its
			// name. It also holds the 16 home matrix values in row-major order (i=6 reads
			// M_mm[1,2]), the tool usage, and the current joint values or null. Each joint adds
			// eight numbers: axis direction X,Y,Z, zero point X,Y,Z, then lower and upper limit.
			// Link meshes are packed from a zero-pose copy, and each offset is stored as ID plus
			// values, or null.
			writer.SetString("RobotParallel", JsonConvert.SerializeObject(robotList.Select(r => new
			{
				Type = r.ArmRobot.GetType().FullName,
				r.ArmRobot.Name,
				Home = Enumerable.Range(0, 16).Select(i => r.ArmRobot.M_mm[i / 4, i % 4]),
				r.ArmRobot.ToolUsage,
				State = r.ArmRobot.CurrentState?.Values,
				Joints = r.ArmRobot.Joints.Select(j => new[] { j.TwistJoint.Norm_Omg_rad_s.X, j.TwistJoint.Norm_Omg_rad_s.Y, j.TwistJoint.Norm_Omg_rad_s.Z,
					j.Zero_pt_m.X, j.Zero_pt_m.Y, j.Zero_pt_m.Z, j.Bottomlimit_mm_deg, j.Uplimit_mm_deg }),
				Links = ZeroPose(r.ArmRobot).Links.Select(g => new { g.Name, Res = ResMeshPack.PackMeshtoRes(g.Links) }),
				RootOffset = r.RootOffset == null ? null : new { r.RootOffset.Joints.ID, r.RootOffset.Joints.Values },
				TCPOffset = r.TCPOffset == null ? null : new { r.TCPOffset.Joints.ID, r.TCPOffset.Joints.Values }
			})));
		}

		/// <summary>
		/// 读取机器人队列
		/// </summary>
		public void DeserializeComponets(GH_IO.Serialization.GH_IReader reader)
		{
			// Replaces the whole list, so any robots held before reading are discarded.
			robotList = new List<ArmWrapper>();
			foreach (var r in JArray.Parse(reader.GetString("RobotParallel")))
			{
				// Every joint is rebuilt as a RotationJoint from its eight saved numbers, whatever
				// joint class was written.
				var joints = r["Joints"].ToObject<float[][]>().Select(j => (RobotJoint)RotationJoint.Create(new Vec3f(j[0], j[1], j[2]), new Vec3f(j[3], j[4], j[5]), j[6], j[7])).ToList();
				var links = r["Links"].Select(g => new LinkGroup(ResMeshPack.ResToLinkGroup(g["Res"].ToObject<byte[]>()), (string)g["Name"])).ToList();
				// Looks up the saved type name in the assembly that defines ArmXD and calls its
				// constructor taking name, joints and links; Activator throws if no such
				// constructor exists.
				var arm = (ArmXD)System.Activator.CreateInstance(typeof(ArmXD).Assembly.GetType((string)r["Type"]), (string)r["Name"], joints, links);
				var home = r["Home"].ToObject<double[]>();
				// Unpacks the 16 home values in the row-major order they were written, e.g.
				// home[4] goes to M10 and home[11] to M23.
				arm.M_mm = new Rhino.Geometry.Transform { M00 = home[0], M01 = home[1], M02 = home[2], M03 = home[3], M10 = home[4], M11 = home[5], M12 = home[6], M13 = home[7],
					M20 = home[8], M21 = home[9], M22 = home[10], M23 = home[11], M30 = home[12], M31 = home[13], M32 = home[14], M33 = home[15] };
				arm.ToolUsage = r["ToolUsage"].ToObject<ToolUsage>();
				// Links were saved at the zero pose, so the saved joint state is applied only
				// after the arm is built; a null state leaves the arm as constructed.
				if (r["State"].Type != JTokenType.Null)
				{
					arm.UpdateRobot(new JointValueGroup(0, r["State"].ToObject<JointValue[]>()));
				}
				robotList.Add(new ArmWrapper(arm, ToPose(r["RootOffset"]), ToPose(r["TCPOffset"])));
			}
		}

		/// <summary>
		/// A copy of the arm with its links back at the zero pose, as an arm is built.
		/// </summary>
		private static ArmXD ZeroPose(ArmXD arm)
		{
			// Works on a deep clone so the caller's arm keeps its pose.
			arm = arm.DeepClone();
			if (arm.CurrentState != null)
			{
				// Each joint value is set to 0 while its type and limits are kept; an arm with no
				// current state is returned unposed.
				arm.UpdateRobot(new JointValueGroup(0, arm.CurrentState.Values.Select(v => new JointValue(0, v.JointType, v.JointMaxAngle, v.JointMinAngle)).ToArray()));
			}
			return arm;
		}

		private static JointPose ToPose(JToken pose)
		{
			// A JSON null gives a null offset, matching how SerializeComponets stores a missing
			// offset.
			return pose.Type == JTokenType.Null ? null : new JointPose(new JointValueGroup((int)pose["ID"], pose["Values"].ToObject<JointValue[]>()));
		}

		public override string ToString()
		{
			string value = "双系统队列:";

			for (int j = 0; j < robotList.Count; j++)
			{
				value += "\n\t - "+ robotList[j].ArmRobot.Name;
			}

			return value;
		}
	}

	public class ArmWrapper_Type : GH_Goo<ArmWrapper>
	{
		/// <summary>
		/// Type构造
		/// </summary>
		public ArmWrapper_Type()
		{
			this.m_value = null;
		}

		/// <summary>
		/// Type构造
		/// </summary>
		/// <param name="arm">机器人</param>
		public ArmWrapper_Type(ArmXD arm)
		{
			this.m_value = new ArmWrapper(arm, null, null);
		}

		/// <summary>
		/// Type构造
		/// </summary>
		/// <param name="robot">机器人</param>
		public ArmWrapper_Type(ArmWrapper robot)
		{
			this.m_value = robot;
		}

		/// <summary>
		/// Type构造
		/// </summary>
		/// <param name="robottype">机器人</param>
		public ArmWrapper_Type(ArmWrapper_Type robottype)
		{
			// Copies through Value, so the new wrapper holds a deep clone rather than the source's
			// object.
			this.m_value = robottype.Value;
		}

		public override ArmWrapper Value
		{
			get
			{
				if (this.m_value == null)
				{
					return null;
				}
				else
				{
					// Every read returns a deep clone, so a consumer's changes do not reach the
					// stored wrapper; the setter stores the given object itself.
					return this.m_value.DeepClone();
				}
			}

			set
			{
				this.m_value = value;
			}
		}

		public override bool IsValid => true;

		public override string TypeName => "ArmWrapper";

		public override string TypeDescription => "组合装配机器人";

		public override IGH_Goo Duplicate()
		{
			// Goes through the copy constructor, so the duplicate owns its own clone.
			return new ArmWrapper_Type(this);
		}

		public override string ToString()
		{
			// A missing wrapper or arm prints "null" instead of calling ArmWrapper.ToString, which
			// reads the arm's Name.
			string ret = m_value == null || m_value.ArmRobot == null ? "null" : m_value.ToString();
			return string.Concat("组合装配机器人:\n", ret);
		}

		/// <summary>
		/// Write and Read store and restore nothing and report success.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return true;
		}

		public override bool Read(GH_IO.Serialization.GH_IReader reader)
		{
			return true;
		}

		public override object ScriptVariable()
		{
			return this.ToString();
		}

		public override bool CastTo<Q>(ref Q target)
		{
			return base.CastTo(ref target);
		}

		public override bool CastFrom(object source)
		{
			// A raw ArmWrapper is stored as is, while another ArmWrapper_Type is read through
			// Value and so yields a clone; any other source is rejected.
			if (source is ArmWrapper)
			{
				this.m_value = (ArmWrapper)source;
				return true;
			}
			if (source is ArmWrapper_Type)
			{
				this.m_value = ((ArmWrapper_Type)source).Value;
				return true;
			}
			return false;
		}
	}
	
}
