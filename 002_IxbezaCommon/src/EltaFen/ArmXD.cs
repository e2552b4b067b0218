using System;
using System.Collections.Generic;
using System.Linq;
using MyCore;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A serial arm of any number of joints: joint i moves link group i (group 0 is the base).
    /// </summary>
    public class ArmXD : Arm
    {
        private Transform[] linkMotions;

        public ArmXD(string name, List<RobotJoint> joints, List<LinkGroup> links)
        {
            Name = name;
            Joints = joints;
            Links = links;
        }

        public List<RobotJoint> Joints { get; private set; }
        public List<LinkGroup> Links { get; private set; }
        public ToolUsage ToolUsage { get; set; }
        public CollisionFree MyCollisionFree { get; protected set; }

        /// <summary>
        /// Home configuration: the flange pose (mm) with every joint at zero.
        /// </summary>
        public Transform M_mm { get; set; } = Transform.Identity;

        /// <summary>
        /// The joint values the links were last moved to (null: the zero pose), and those RecordState remembered.
        /// </summary>
        public JointValueGroup CurrentState { get; private set; }
        public JointValueGroup RecordedState { get; private set; }

        /// <summary>
        /// Forward kinematics by product of exponentials: the flange pose (mm) at jvg; mx, when given, gets
        /// m1..mN, the motions of link groups 1..N from the zero pose.
        /// </summary>
        public Transform GetFlangeTransform(JointValueGroup jvg, List<Transform> mx = null)
        {
            var t = Transform.Identity;
            mx?.Clear();
            for (int i = 0; i < Joints.Count; i++)
            {
                t = t * Joints[i].GetJointTransform(jvg[i].Jvalue);
                mx?.Add(t);
            }
            return t * M_mm;
        }

        public virtual ArmXD DeepClone()
        {
            var arm = (ArmXD)MemberwiseClone();
            arm.Joints = Joints.Select(j => j.DeepCopy()).ToList();
            arm.Links = Links.Select(l => l.DeepCopy()).ToList();
            arm.linkMotions = (Transform[])linkMotions?.Clone();
            arm.MyCollisionFree = null;
            if (MyCollisionFree != null)
            {
                arm.SetCollisionMeshes();
            }
            return arm;
        }

        /// <summary>
        /// A path begins at start: the arm is moved there and that state recorded.
        /// </summary>
        public virtual void InitializePath(JointValueGroup start)
        {
            UpdateRobot(start);
            RecordState();
        }

        public virtual void UpdateRobot(JointValueGroup jvg)
        {
            var mx = new List<Transform>();
            GetFlangeTransform(jvg, mx);
            for (int i = 0; i < mx.Count && i + 1 < Links.Count; i++)
            {
                (linkMotions?[i] ?? Transform.Identity).TryGetInverse(out var back);
                Links[i + 1].Transform_mm(mx[i] * back, true);
            }
            linkMotions = mx.ToArray();
            CurrentState = jvg;
            SetCollisionMeshes();
        }

        public virtual void RecordState()
        {
            RecordedState = CurrentState;
        }

        private void SetCollisionMeshes()
        {
            MyCollisionFree = MyCollisionFree ?? new CollisionFree();
            MyCollisionFree.Update(Links.SelectMany(g => g.Links).Select(l => l.GeoMesh_mm));
        }

        public override string ToString()
        {
            return $"{Name}: {Joints?.Count ?? 0} joints";
        }
    }
}
