/*
 * Node of a pruned random graph in joint space, holding cost values, IDs and a JointValueGroup.
 * GetNeighborNodes_LocalPlanner picks nodes whose joint-space distance lies strictly between two
 * bounds, sorts them nearest first and keeps at most max_neigh_cnt. It then replays a PathJV from
 * this node to each of them on the robot model and keeps those whose arm meshes never reach an
 * obstacle. The copy constructor rebuilds the joint group from new JointValue objects. IsNode
 * matches configurations whose joint distance is tiny.
 */
using Grasshopper.Kernel.Data;
using MyCore;
using MyMath;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 关节空间中剪枝随机图的节点
    /// </summary>
    public class NodeJVG
    {
        /// <summary>
        /// Node的F值
        /// </summary>
        public double F;
        /// <summary>
        /// Node的G值
        /// </summary>
        public double G;
        /// <summary>
        /// Node的父节点
        /// </summary>
        public int ParentID;
        /// <summary>
        /// Node自己的编码
        /// </summary>
        public int ID;
        /// <summary>
        /// 本节点对应的六个关节的值
        /// </summary>
        public JointValueGroup Joint;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="JVG"></param>
        /// <param name="f"></param>
        /// <param name="g"></param>
        /// <param name="id"></param>
        /// <param name="parentID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeJVG(JointValueGroup JVG, double f, double g, int id, int parentID)
        {
            Joint = JVG;
            F = f; G = g;
            ID = id; ParentID = parentID;

        }


        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src_node"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeJVG(NodeJVG src_node)
        {
            // Each JointValue is rebuilt from the source's value and angle limits with 0x01 as the
            // second argument, and the source group's hash code is passed as the group's first
            // argument.
            Joint = new JointValueGroup(
                    src_node.Joint.GetHashCode(),
                    new JointValue(src_node.Joint.JV1.Jvalue, 0x01, src_node.Joint.JV1.JointMaxAngle, src_node.Joint.JV1.JointMinAngle),
                    new JointValue(src_node.Joint.JV2.Jvalue, 0x01, src_node.Joint.JV2.JointMaxAngle, src_node.Joint.JV2.JointMinAngle),
                    new JointValue(src_node.Joint.JV3.Jvalue, 0x01, src_node.Joint.JV3.JointMaxAngle, src_node.Joint.JV3.JointMinAngle),
                    new JointValue(src_node.Joint.JV4.Jvalue, 0x01, src_node.Joint.JV4.JointMaxAngle, src_node.Joint.JV4.JointMinAngle),
                    new JointValue(src_node.Joint.JV5.Jvalue, 0x01, src_node.Joint.JV5.JointMaxAngle, src_node.Joint.JV5.JointMinAngle),
                    new JointValue(src_node.Joint.JV6.Jvalue, 0x01, src_node.Joint.JV6.JointMaxAngle, src_node.Joint.JV6.JointMinAngle));
            // Costs and IDs are copied, so the copy keeps its place in any parent chain.
            this.F = src_node.F;
            this.G = src_node.G;
            this.ParentID = src_node.ParentID;
            this.ID = src_node.ID;
        }
        /// <summary>
        /// 类型转化的隐式转换
        /// </summary>
        /// <param name="node">NodeJVG类型的参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator JointValueGroup(NodeJVG node)
        {
            // Lets a node be used wherever a JointValueGroup is expected by returning its Joint
            // field.
            return node.Joint;
        }

        /// <summary>
        /// 获取局部规划的邻居节点
        /// </summary>
        /// <param name="robot">机器人模型</param>
        /// <param name="ObsMeshList">障碍物模型列表</param>
        /// <param name="all_nodes">所有的节点，用于判定邻近节点</param>
        /// <param name="max_neigh_cnt">最大临近数</param>
        /// <param name="local_plan_seg_cnt">局部规划分段数</param>
        /// <param name="min_sum"></param>
        /// <param name="max_sum"></param>
        /// <returns>返回无碰撞的邻居节点列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NodeJVG> GetNeighborNodes_LocalPlanner(ArmXD robot, List<Mesh> ObsMeshList, List<NodeJVG> all_nodes, int max_neigh_cnt, int local_plan_seg_cnt, double min_sum, double max_sum)
        {
            #region 用于临近点选择的参数初始化
            List<NodeJVG> neighnodes = new List<NodeJVG> { };
            List<double> dis = new List<double>() { };
            #endregion

            #region 用于局部规划的参数初始化
            // The path and the robot model both start at this node's configuration, and the state
            // is recorded at that pose before any neighbour is tested.
            robot.InitializePath(this.Joint);
            PathJV loc_path = new PathJV(this.Joint);
            robot.UpdateRobot(this.Joint);
            robot.RecordState();
            #endregion

            // There is no ID check; a candidate at distance 0 fails the strict lower test whenever
            // min_sum is 0 or more, and that is how an identical configuration is left out.
            foreach (NodeJVG node in all_nodes)
            {
                //获取节点 j
                JointValueGroup JVG_node_j = node.Joint;

                //计算关节空间中距离
                double tmp_d = this.Joint.JVGroupDistanceTo(JVG_node_j);

                //首先判定：邻域距离在下限和上限之内
                if (tmp_d > min_sum && tmp_d < max_sum)
                {
                    //其次判定： 邻域点距离从近到远排序
                    int index = dis.BinarySearch(tmp_d);
                    // ~index converts BinarySearch's result for a miss into the insertion point;
                    // with dis [1, 4] and a new 2, the search returns -2, so the 2 is inserted at
                    // index 1.
                    if (index < 0)
                    {
                        index = ~index;
                    }
                    dis.Insert(index, tmp_d);
                    neighnodes.Insert(index, node);
                }
                else
                {
                    continue;
                }
            }

            //如果邻居数量 大于 规定的最大值，则去max_neigh_cnt个
            if (neighnodes.Count > max_neigh_cnt)
            {
                // Truncation comes before the collision check, so fewer than max_neigh_cnt nodes
                // can come back even when more collision-free neighbours lie farther out.
                neighnodes = neighnodes.Take(max_neigh_cnt).ToList();
            }

            //检查是否满足局部规划
            List<NodeJVG> resultNoCollision = new List<NodeJVG>() { };
            //对每个邻居点，进行局部规划
            foreach (NodeJVG neigh in neighnodes)
            {
                bool isCollison = false;

                // UpdatePath receives the neighbour's joints, and GetJointValueGroup(j) below
                // samples the resulting path.
                loc_path.UpdatePath(neigh.Joint);//插补

                // 对每个插补点检查是否满足约束
                for (int j = 0; j < local_plan_seg_cnt; j++)//（n+1)段 共n+1个插值点
                {
                    //机器人每次更新
                    robot.UpdateRobot(loc_path.GetJointValueGroup(j));

                    //是否和任何障碍物发生碰撞
                    if (ObsMeshList.MinDistanceToMeshes(robot.MyCollisionFree.GetArmAllMesh()) < RhinoMath.ZeroTolerance)  //若碰撞
                    {
                        // A minimum distance below RhinoMath.ZeroTolerance means the arm touches
                        // or overlaps an obstacle; any clearance above that tolerance passes.
                        isCollison = true;
                    }

                    if (isCollison)
                    {
                        // The first colliding sample ends the check, leaving the robot model at
                        // that pose.
                        break;
                    }
                }

                //机器人运动时不能碰撞
                //局部规划满足条件，加入满足条件临近点集合
                if (!isCollison)
                {
                    resultNoCollision.Add(neigh);
                }
            }

            // Order is nearest first, because collision filtering keeps the sorted order.
            return resultNoCollision;
        }

        /// <summary>
        /// 判断该节点是否和输入的节点相等
        /// </summary>
        /// <param name="node">输入的节点</param>
        /// <returns>true 表示相等 flase 表示不相等</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNode(NodeJVG node)
        {
            bool flag = false;
            // Configurations match when their joint-space distance is tiny, whatever their ID or
            // cost.
            if (this.Joint.JVGroupDistanceTo(node.Joint).IsTiny())
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// 判断该节点是否在输入的list 之中
        /// </summary>
        /// <param name="node_list"></param>
        /// <returns>true 在     false 不在 </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNodes(List<NodeJVG> node_list)
        {
            // True as soon as any list entry matches by IsNode; an empty list gives false.
            bool flag = false;
            foreach (NodeJVG n in node_list)
            {
                if (this.IsNode(n))
                {
                    flag = true; break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 将属性转为字符串
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Prints the literal text "Node + ParentID" followed by the hash code, not the parent
            // ID.
            return "Node + ParentID" + " " + GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareByF(NodeJVG a, NodeJVG b)
        {
            // Equal F values give 1, so the comparer never reports equality.
            return a.F - b.F >= 0 ? 1 : -1;
        }
    }
}
