/*
 * Point node for a graph search in 3D space, holding two cost values, its own ID and a parent ID
 * so a path can be traced back. The neighbour queries collect every other node within a radius,
 * keep them sorted by distance and return at most k of them. One overload removes obstacle nodes
 * before that limit is applied. IsNode and IsNodes compare positions only and ignore IDs and
 * costs.
 */
using MyMath;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 从不考虑机械臂真实约束和实际问题，直接抽象为3维空间内的点移动。
    /// 这个版本目前仅支持单三维点的状态。目前未考虑姿态，设备约束等问题。
    /// </summary>
    public class Node
    {
        /// <summary>
        /// start 到本节点已花费的开销
        /// </summary>
        public double F; 

        /// <summary>
        /// 从本节点到group的开销
        /// </summary>
        public double G;

        /// <summary>
        /// 父节点的ID
        /// </summary>
        public int ParentID;

        /// <summary>
        /// 当前节点的ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 节点在3d空间的位置
        /// </summary>
        public Point3d Pt;

        /// <summary>
        /// 节点的构造函数
        /// </summary>
        /// <param name="p">节点坐标</param>
        /// <param name="f">节点到起始点的开销</param>
        /// <param name="g">节点到终点的开销</param>
        /// <param name="id"></param>
        /// <param name="parentID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Node(Point3d p, double f, double g, int id, int parentID)
        {
            Pt = p;
            F = f;
            G = g;
            ID = id;
            ParentID = parentID;  
        }

        /// <summary>
        /// 根据最大邻居数和最大半径来获得该节点的邻居节点
        /// </summary>
        /// <param name="AllNodes">所有节点</param>
        /// <param name="k_Max">最大邻居数</param>
        /// <param name="maxRadius">最大半径</param>
        /// <returns>该节点的邻居点列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Node> GetNeighborNodes(List<Node> AllNodes, int k_Max, double maxRadius)
        {
            List<double> dis = new List<double>() { };
            List<Node> result = new List<Node>() { };
            foreach (Node n in AllNodes)
            {
                double tmp_d = n.Pt.DistanceTo(this.Pt);
                // Both tests are strict: a node exactly at maxRadius is left out, and so is any
                // node with this node's ID, even at another position.
                if (tmp_d < maxRadius && n.ID != this.ID)
                {
                    // When the distance is absent, BinarySearch returns the bitwise complement of
                    // the insertion point, so ~index keeps dis ascending, and result is inserted
                    // at the same index to stay aligned. Example: distances 3, 1, 2 end up ordered
                    // 1, 2, 3.
                    int index = dis.BinarySearch(tmp_d); // sorted 
                    if (index < 0)
                        index = ~index;
                    dis.Insert(index, tmp_d);
                    result.Insert(index, n);
                }
            }
            // With k_Max 2, the example above returns the nodes at distances 1 and 2; a k_Max of 0
            // or less yields an empty list.
            if (result.Count <= k_Max)
            {
                return result;
            }
            else
            {
                return result.Take(k_Max).ToList();
            }
        }


        /// <summary>
        /// 根据最大邻居数和最大半径来获得该节点的邻居节点
        /// </summary>
        /// <param name="AllNodes">所有节点</param>
        /// <param name="ObsNodes">障碍物节点</param>
        /// <param name="k_Max">最大邻居数</param>
        /// <param name="maxRadius">最大半径</param>
        /// <returns>该节点的邻居点列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Node> GetNeighborNodes(List<Node> AllNodes, List<Node> ObsNodes, int k_Max, double maxRadius)
        {
            List<double> dis = new List<double>() { };
            List<Node> result = new List<Node>() { };
            foreach (Node n in AllNodes)
            {
                double tmp_d = n.Pt.DistanceTo(this.Pt);
                if (tmp_d < maxRadius && n.ID != this.ID)
                {
                    int index = dis.BinarySearch(tmp_d); // sorted 
                    if (index < 0)
                        index = ~index;
                    dis.Insert(index, tmp_d);
                    result.Insert(index, n);
                }
            }

            // Except compares by reference here, because Node does not override Equals. It keeps
            // the distance order and also drops repeated entries. Obstacles are removed before
            // truncation, so up to k_Max free nodes remain.
            result = result.Except(ObsNodes).ToList();

            if (result.Count <= k_Max)
            {
                return result;
            }
            else
            {
                return result.Take(k_Max).ToList();
            }

        }

        /// <summary>
        /// 判断所输入的的节点的列表是否和此节点相同
        /// </summary>
        /// <param name="ns">输入的节点的列表</param>
        /// <returns>输入的节点的列表与此节点相同的结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNodes(List<Node> ns)
        {
            bool flag = false;
            foreach (Node n in ns)
            {
                if (this.IsNode(n))
                {
                    flag = true; break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 判断所输入的节点是否和此节点相同
        /// </summary>
        /// <param name="g">所输入的节点</param>
        /// <returns>所输入的节点是否和此节点相同的结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNode(Node g)
        {
            bool flag = false;
            // Two nodes match when the difference of their positions is a tiny vector, so nodes
            // with different IDs at one point count as the same.
            if ((this.Pt - g.Pt).IsTiny())
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// 给出一个默认的字符串
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Shows only the ID, e.g. "Node 7".
            return "Node " + ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareByF(Node a, Node b)
        {
            // Never returns 0, because equal F values give 1.
            return a.F - b.F >= 0 ? 1 : -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareByG(Node a, Node b)
        {
            return a.G - b.G >= 0 ? 1 : -1;
        }
    }
}
