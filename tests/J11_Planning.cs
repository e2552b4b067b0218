/*
 * Tests the planning and geometry helpers of Common: route search over points and joint values
 * with and without obstacles, arm moves checked against a box, mesh-mesh and mesh-line collision
 * and distance, the rotation fit between two point sets and random lists. Box builds every mesh
 * these tests use, a cube centred on a point and optionally turned about the vertical axis through
 * that centre.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using MyCore;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J11_Planning
    {
        static Mesh Box(double x, double y, double z, double size, double rotZ = 0)
        {
            var m = new Mesh();
            // Bits 0, 1 and 2 of i give the x, y and z corner of a unit cube, so i = 5 is (1, 0,
            // 1); the cube is then shifted by half its size to centre it before the turn.
            for (int i = 0; i < 8; i++) m.Vertices.Add(new Point3d(i & 1, (i >> 1) & 1, (i >> 2) & 1) * size);
            var f = new[] { 0, 2, 3, 1, 4, 5, 7, 6, 0, 1, 5, 4, 2, 6, 7, 3, 0, 4, 6, 2, 1, 3, 7, 5 };
            for (int i = 0; i < 24; i += 4) m.Faces.AddFace(f[i], f[i + 1], f[i + 2], f[i + 3]);
            m.Transform(Transform.Translation(x - size / 2, y - size / 2, z - size / 2));
            m.Transform(Transform.Rotation(rotZ * Math.PI / 180, Vector3d.ZAxis, new Point3d(x, y, z)));
            return m;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GetRoutPts_finds_the_shortest_way_round_the_obstacles_or_returns_null(bool gap)
        {
            // A 5 x 5 grid at 100 mm, point i at (i % 5 * 100, i / 5 * 100); the obstacles are the
            // x = 200 column, indices 2, 7, 12, 17 and, without the gap, 22, which walls off the
            // goal.
            var pts = Enumerable.Range(0, 25).Select(i => new Point3d(i % 5 * 100, i / 5 * 100, 0)).ToList();
            var obs = Enumerable.Range(0, gap ? 4 : 5).Select(y => y * 5 + 2).ToList();
            var route = Common.GetRoutPts(pts, 0, 24, obs, 8, 150);
            if (!gap)
            {
                Assert.Null(route);
                return;
            }
            Assert.Equal(pts[0], route[0]);
            Assert.Equal(pts[24], route.Last());
            Assert.DoesNotContain(route, p => obs.Any(o => pts[o] == p));
            Assert.All(route.Skip(1).Select((p, i) => p.DistanceTo(route[i])), d => Assert.InRange(d, 1, 150));
            // With only (200, 400) open and steps up to 150 mm, the shortest way is 200 mm
            // straight plus two 141.4 mm diagonals to the opening, then 200 mm along the top row.
            Assert.Equal(200 + 200 * Math.Sqrt(2) + 200, route.Skip(1).Select((p, i) => p.DistanceTo(route[i])).Sum(), 6);
        }

        [Fact]
        public void GetRoutAngsNoObs_takes_the_short_route()
        {
            // Points 0 to 3 step A1 by 30 deg; the last three lie off that line.
            var angs = new[] { 0, 30, 60, 90 }.Select(a => new Ang6AD(a, 0, 0, 0, 0, 0))
                .Concat(new[] { new Ang6AD(20, 35, 0, 0, 0, 0), new Ang6AD(55, 40, 0, 0, 0, 0), new Ang6AD(45, 0, 0, 0, 0, 5) }).ToList();
            // A step limit of 50 passes each 30 deg step; 20 passes none, so there is no route.
            var route = Common.GetRoutAngsNoObs(angs, 0, 3, 4, 50);
            Assert.Equal(new[] { 0, 1, 2, 3 }, route.Select(a => angs.IndexOf(a)));
            Assert.Null(Common.GetRoutAngsNoObs(angs, 0, 3, 4, 20));
            var node = new NodeAng6(angs[0], 0, 0, 0, -1);
            // IsNode compares angles only, as the matching node differs in its fourth argument.
            Assert.True(node.IsNode(new NodeAng6(new Ang6AD(0, 0, 0, 0, 0, 0), 0, 0, 1, -1)) && !node.IsNodes(angs.Skip(1).Select(a => new NodeAng6(a, 0, 0, 1, -1)).ToList()));
        }

        [Fact]
        public void NodeJVG_drops_the_neighbours_whose_local_path_hits_the_box_and_v3_goes_round_it()
        {
            var robot = J6_KukaRobot.TestArm(new List<Link> { new Link(Box(515, 0, -100, 20), null) });
            var arm = Common.ConvertPureSerialRobot6DToArmXD(robot);
            JointValueGroup J(double a1, double a2) => Common.Create(new List<double> { a1, a2, 0, 0, 0, 0 }, arm.Joints);
            var all = new[] { J(0, 0), J(20, 0), J(-20, 0) }.Select((j, i) => new NodeJVG(j, 0, 0, i, -1)).ToList();
            // The obstacle is the link box's position turned 0.17 rad (about 9.7 deg) about z,
            // between the poses at A1 = 0 and 20, so only the neighbour at -20 keeps a clear path.
            var box = new List<Mesh> { Box(515 * Math.Cos(0.17), 515 * Math.Sin(0.17), -100, 15) };
            Assert.Equal(new[] { 2 }, all[0].GetNeighborNodes_LocalPlanner(arm, box, all, 3, PathJV.SegNum + 1, 0, 30).Select(n => n.ID));
            Assert.Equal(2, all[0].GetNeighborNodes_LocalPlanner(arm, new List<Mesh>(), all, 3, PathJV.SegNum + 1, 0, 30).Count);
            var jvgs = new List<JointValueGroup> { J(0, 0), J(10, -20), J(20, 0) };
            // The obstacle forces the detour pose (10, -20); without it the ends connect directly.
            Assert.Equal(new[] { 0, 1, 2 }, Common.GetRout_JVG_v3(arm, box, jvgs, 2).Select(j => jvgs.IndexOf(j)));
            Assert.Equal(new[] { 0, 2 }, Common.GetRout_JVG_v3(arm, new List<Mesh>(), jvgs, 2).Select(j => jvgs.IndexOf(j)));
        }

        // b: box of size 10 at the origin turned rotA about z; a 1 mm gap: the small box's corner 1 mm off b's slanted face,
        // or a's bottom edge crossing b's turned top edge 1 mm above it
        [Theory]
        [InlineData(5, 5, 5, 10, 0, true, 0)]
        [InlineData(0, 0, 11, 10, 0, false, 1)]
        [InlineData(0, 0, 11, 10, 45, false, 1)]
        [InlineData(6.24264, 6.24264, 0, 4, 45, false, 1)]
        [InlineData(5.24264, 5.24264, 0, 4, 45, true, 0)]
        [InlineData(1, 1, 1, 4, 0, true, 0)]
        [InlineData(0, 0, 0, 30, 30, true, 0)]
        public void IsCollide_and_the_distance_of_two_boxes(double x, double y, double z, double size, double rotA, bool collide, double distance)
        {
            // On the 45 deg rows b's slanted face is 5 mm from its centre along the diagonal, and
            // a's nearest corner, 4.24264 on each axis, is 4.24264 x sqrt 2 = 6 mm along it, a 1
            // mm gap; 1 mm closer overlaps. One box inside the other counts as colliding at
            // distance 0.
            Mesh a = Box(x, y, z, size), b = Box(0, 0, 0, 10, rotA);
            Assert.Equal(collide, Common.IsCollide(a, b));
            Assert.Equal(distance, new List<Mesh> { a }.MinDistanceToMeshes(new List<Mesh> { b }), 3);
        }

        [Theory]
        [InlineData(-20, 20, 0, 0, true)]
        [InlineData(-20, 20, 12, 0, false)]
        [InlineData(-20, 20, 12, 8, true)]
        [InlineData(-20, 20, 12, 6, false)]
        [InlineData(-1, 1, 0, 0, true)]
        public void IsCollideMeshLine_for_a_line_through_inside_and_past_a_box(double from, double to, double offset, double radius, bool collide)
        {
            // At offset 12 the line passes 7 mm from the face at y = 5, so radius 8 touches and 6
            // does not; a line wholly inside counts as colliding.
            var line = new Line(new Point3d(from, offset, 3), new Point3d(to, offset, 3));
            Assert.Equal(collide, radius > 0 ? Common.IsCollideMeshLine2(Box(0, 0, 0, 10), line, radius) : Common.IsCollideMeshLine(Box(0, 0, 0, 10), line));
        }

        [Fact]
        public void q1q2_gives_the_rotation_between_two_point_sets()
        {
            var q1 = new List<Point3d> { new Point3d(1, 2, 3), new Point3d(-4, 0, 1), new Point3d(2, -3, 0), new Point3d(0, 5, -2) };
            var rot = Transform.Rotation(Math.PI / 6, Vector3d.ZAxis, Point3d.Origin);
            var c1 = Common.RemoveCenter(q1, Common.GetCenter(q1));
            var q2 = q1.Select(p => rot * p + new Vector3d(10, 20, 30)).ToList();
            // Centring both sets removes the translation, leaving only the 30 deg rotation about
            // z.
            var r = Common.q1q2(c1, Common.RemoveCenter(q2, Common.GetCenter(q2)));
            for (int i = 0; i < 9; i++) Assert.Equal(rot[i / 3, i % 3], r[i / 3, i % 3], 6);
        }

        [Fact]
        public void GetRandomList_with_NeedDifferent_gives_distinct_values_in_range()
        {
            // Ten distinct values from 3 to 12 is the whole range, so both bounds are inclusive;
            // without NeedDifferent values may repeat.
            var list = Common.GetRandomList(new Random(1), 10, 3, 12, true);
            Assert.Equal(Enumerable.Range(3, 10), list.OrderBy(i => i));
            Assert.All(Common.GetRandomList(new Random(2), 50, 3, 5, false), i => Assert.InRange(i, 3, 5));
        }
    }
}
