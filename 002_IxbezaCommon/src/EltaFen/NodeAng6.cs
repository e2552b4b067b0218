/*
 * Node for a graph search in six-axis joint space, holding cost values, IDs and a joint
 * configuration. The neighbour queries scale DistanceBetweenSymAng6 by MaxAngleLeg, keep
 * candidates under maxRadius in ascending order, and return at most k_max. The two local-planner
 * overloads interpolate from this node's angles to each candidate and pose the given robot at each
 * step. They drop candidates whose arm comes too close to obstacle points or meshes, and leave the
 * robot at the last pose checked. IsNode compares configurations by a scaled distance.
 */
using MyCore;
using MyMath;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 6轴机器人路径上的关键点。这个版本是六轴机器人角度空间中的一个点。
    /// </summary>
    public class NodeAng6
    {
        /// <summary>
        /// 从起点到该节点的cost. 
        /// </summary>
        public double F;

        /// <summary>
        /// 从该节点到终点的cost. 
        /// </summary>
        public double G;

        /// <summary>
        /// 节点的父节点id
        /// </summary>
        public int ParentID;

        /// <summary>
        /// 节点索引。
        /// </summary>
        public int ID;
        /// <summary>
        /// Ten times the MaxAngleLeg factor used in the radius tests, so IsNode and
        /// CompareByIndexAng work on a tenfold larger scale than the neighbour searches.
        /// </summary>
        double co_cs = Ang6AD.MaxAngleLeg * 10; // Ang.DistanceBetweenSymAng6 in tenths of a degree

        /// <summary>
        /// 节点在AngleSpace 中的位置
        /// </summary>
        private Ang6AD ang;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Ang(NodeAng6 ang6)
        {
            // Lets a NodeAng6 be passed wherever an Ang is expected, as in the distance calls
            // below, by returning the stored configuration.
            return ang6.ang;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ang"></param>
        /// <param name="f"></param>
        /// <param name="g"></param>
        /// <param name="id"></param>
        /// <param name="parentID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeAng6(Ang6AD ang,double f, 
                        double g, int id, 
                        int parentID)
        {
            this.ang = ang;
            F = f; G = g;
            ID = id; ParentID = parentID;
           
        }

        /// <summary>
        /// 通过使用测地距离的邻居点查询算法，获取最近的邻居节点，保证不含有超过boundary的打交方式，它会绕过一些不可达区域。然而，对于求解大量检索点的情况，该算法的耗时将会增加。
        /// </summary>
        /// <param name="AllNodes"></param>
        /// <param name="k_max">最大邻居数</param>
        /// <param name="maxRadius">最大半径</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NodeAng6> GetNeighborNodes(List<NodeAng6> AllNodes, int k_max, double maxRadius)
        {
            List<double> dis = new List<double>() { };
            List<NodeAng6> result = new List<NodeAng6>() { };

            foreach (NodeAng6 ona in AllNodes)
            {

                // The symmetric joint-space distance times MaxAngleLeg, in the same units as
                // maxRadius; the candidate is converted to Ang implicitly.
                double tmp_d = Ang.DistanceBetweenSymAng6(this.ang, ona)*Ang6AD.MaxAngleLeg;
                // Candidates exactly at maxRadius or with this node's ID are skipped.
                if (tmp_d < maxRadius && ona.ID != this.ID)
                {

                    // Sorted insertion: ~index turns BinarySearch's result for a missing distance
                    // into its insertion point, keeping dis and result aligned.
                    int index = dis.BinarySearch(tmp_d); // sorted 
                    if (index < 0)
                    {
                        index = ~index;
                    }
                    dis.Insert(index, tmp_d);
                    result.Insert(index, ona);
                }
            }

            // Example: five candidates with k_max 3 return the three nearest.
            if (result.Count <= k_max)
            {
                return result;
            }
            else
            {
                return result.Take(k_max).ToList();
            }
        }

        /// <summary>
        /// 使用机器人所有自由度作为局部规划，通过使用测地距离的邻居点查询算法，获取最近的邻居节点，保证不含有超过boundary的打交方式，它会绕过一些不可达区域。然而，对于求解大量检索点的情况，该算法的耗时将会增加。
        /// </summary>
        /// <param name="robot"></param>
        /// <param name="ObsPts">障碍物节点</param>
        /// <param name="ObsRadius">障碍物半径</param>
        /// <param name="AllNodes"></param>
        /// <param name="k_max">最大邻居数</param>
        /// <param name="maxRadius">最大半径</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NodeAng6> GetNeighborNodesWithLocalPlanner(Robot6D robot, List<Point3d> ObsPts, double ObsRadius, List<NodeAng6> AllNodes, int k_max, double maxRadius)
        {
            List<double> dis = new List<double>() { };
            List<NodeAng6> result = new List<NodeAng6>() { };

            //step1 先初步筛除一些不满足条件的邻居节点
            foreach (NodeAng6 ona in AllNodes)
            {

                double tmp_d = Ang.DistanceBetweenSymAng6(this.ang, ona)*Ang6AD.MaxAngleLeg;
                if (tmp_d < maxRadius && ona.ID != this.ID)
                {

                    int index = dis.BinarySearch(tmp_d); // sorted 
                    if (index < 0)
                    {
                        index = ~index;
                    }
                    dis.Insert(index, tmp_d);
                    result.Insert(index, ona);
                }
            }


            //step2 局部规划 然后验证每个节点是否能通过局部规划能到达它的邻近点 
            List<NodeAng6> resultNoCollision = new List<NodeAng6>() { };
            //通过局部规划
            foreach (NodeAng6 node in result)
            {
                bool isCollison = false;
                // Interpolates from this node to the candidate with the segment count fixed at 5,
                // whatever the distance between them.
                List<Ang> segAngs = Ang.LERP_Nofix_SegNumMust(ang, node.ang, 5); //全局规划是单个点 局部规划分成5段
                for (int j = 0; j < segAngs.Count; j++)
                {
                    // Each interpolated configuration updates the shared robot model, and after
                    // the loop the robot stays at the last pose checked.
                    robot.UpdateRobot(segAngs[j]);
                    foreach (var c in robot.MyCollisionFree.ArmCollisionCircles)
                    {
                        foreach (var p in ObsPts)
                        {
                            // A hit is any obstacle point closer to a circle's centre than the
                            // circle radius plus ObsRadius; with R 50 and ObsRadius 20, points
                            // nearer than 70 are flagged.
                            if (p.DistanceTo(c.Cen) < (c.R + ObsRadius))
                            {
                                isCollison = true;
                                // This break leaves only the point loop; the remaining circles and
                                // poses are still evaluated, but the flag stays true.
                                break;

                            }
                        }
                    }
                }
                // Candidates keep their distance order, so the truncation below keeps the nearest
                // collision-free ones.
                if (!isCollison)
                {
                    resultNoCollision.Add(node);
                }
            }


            //step3 返回可到达的节点
            if (resultNoCollision.Count <= k_max)
            {
                // Truncation happens after collision filtering, so up to k_max reachable nodes are
                // returned.
                return resultNoCollision;
            }
            else
            {
                return resultNoCollision.Take(k_max).ToList();
            }
        }

        /// <summary>
        /// 使用机器人所有自由度作为局部规划，通过使用测地距离的邻居点查询算法，获取最近的邻居节点，保证不含有超过boundary的打交方式，它会绕过一些不可达区域。然而，对于求解大量检索点的情况，该算法的耗时将会增加。优化了性能。
        /// </summary>
        /// <param name="robot"></param>
        /// <param name="ObsMesh">障碍物</param>
        /// <param name="obs_seg_radius">障碍物直径</param>
        /// <param name="AllNodes"></param>
        /// <param name="k_max">最大邻居数</param>
        /// <param name="maxRadius">最大半径</param>
        /// <param name="local_seg_collide_div">局部规划的分段</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NodeAng6> GetNeighborNodesWithLocalPlanner(Robot6D robot,
                                                            List<Mesh> ObsMesh,
                                                            double obs_seg_radius,
                                                            List<NodeAng6> AllNodes,
                                                            int k_max, double maxRadius,
                                                            int local_seg_collide_div)
        {
            List<double> dis = new List<double>() { };
            List<NodeAng6> result = new List<NodeAng6>() { };

            //step1  先初步排除一些不符合的邻居节点
            foreach (NodeAng6 ona in AllNodes)
            {

                double tmp_d = Ang.DistanceBetweenSymAng6(this.ang, ona)*Ang6AD.MaxAngleLeg;
                if (tmp_d < maxRadius && ona.ID != this.ID)
                {

                    int index = dis.BinarySearch(tmp_d); // sorted 
                    if (index < 0)
                    {
                        index = ~index;
                    }
                    dis.Insert(index, tmp_d);
                    result.Insert(index, ona);
                }
            }

            //step2  局部规划 然后验证每个节点是否能通过局部规划能到达它的邻近点 
            List<NodeAng6> resultNoCollision = new List<NodeAng6>() { };
            //通过局部规划
            foreach (NodeAng6 node in result)
            {
                bool isCollison = false;
                // The segment count comes from local_seg_collide_div instead of the fixed 5 of the
                // point-based overload.
                List<Ang> segAngs = Ang.LERP_Nofix_SegNumMust(ang, node.ang, local_seg_collide_div);

                // The robot is first moved to the start configuration and its state recorded
                // there, before the interpolated poses are tested.
                robot.UpdateRobot(segAngs[0]);
                robot.RecordState();

                foreach (Ang item in segAngs)
                {
                    robot.UpdateRobot(item);
                    // The smallest distance between any obstacle mesh and any arm mesh at this
                    // pose.
                    double meshesDis = ObsMesh.MinDistanceToMeshes(robot.MyCollisionFree.ArmAllMesh);
                    // The threshold keeps a 30% margin: with obs_seg_radius 10, any gap under 13
                    // counts as a collision.
                    if (meshesDis < obs_seg_radius * 1.3)
                    {
                        isCollison = true;
                        // Stops at the first colliding pose, and the robot model is left there.
                        break;
                    }
                }

                if (!isCollison)
                {
                    resultNoCollision.Add(node);
                }
            }


            //step3 返回可到达的点
            if (resultNoCollision.Count <= k_max)
            {
                return resultNoCollision;
            }
            else
            {
                return resultNoCollision.Take(k_max).ToList();
            }
        }

        /// <summary>
        /// 判断节点列表是否包含该节点
        /// </summary>
        /// <param name="node_list">节点列表</param>
        /// <returns>ture 节点列表中有该节点  false 没有该节点</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNodes(List<NodeAng6> node_list)
        {
            bool flag = false;
            foreach (NodeAng6 n in node_list)
            {
                if (this.IsNode(n))
                {
                    flag = true; break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 判断两个节点是否相同
        /// </summary>
        /// <param name="n">传入的节点</param>
        /// <returns>true相同，false不相同</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNode(NodeAng6 n)
        {
            bool flag = false;
            // The symmetric distance is scaled by co_cs before the IsTol test, so a match needs
            // the configurations to agree at that tenfold scale.
            if ((Ang.DistanceBetweenSymAng6(this.ang, n)*co_cs).IsTol()) //in terms of degree*10-1
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// 属性转化成字符串
        /// </summary>
        /// <returns>具有属性信息的字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Prints the literal text "Node + ParentID" followed by the object hash code, not the
            // ParentID value.
            return "Node + ParentID" + " " + GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareByF(NodeAng6 a, NodeAng6 b)
        {
            // Never returns 0, because equal costs give 1.
            return a.F - b.F >= 0 ? 1 : -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareByG(NodeAng6 a, NodeAng6 b)
        {
            return a.G - b.G >= 0 ? 1 : -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareByIndexAng(NodeAng6 a, NodeAng6 b)
        {
            // Orders by the scaled distance between a and b, converted with ToInt.
            return (Ang.DistanceBetweenSymAng6(a,b)*co_cs).ToInt();
        }

    }
}
