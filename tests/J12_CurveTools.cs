/*
 * Tests curve helpers of Common: arranging and cutting layer curves, dividing curves into equal
 * steps, heights and plane distances, moving seams, offsetting, discarding and joining pieces,
 * nearest points and list helpers. Pl builds a polyline from flat x, y, z triples and Square a
 * closed 40 mm square at a given height, so most expected numbers follow from its 160 mm
 * perimeter.
 */
using System.Collections.Generic;
using System.Linq;
using EltaFen;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class J12_CurveTools
    {
        static void Near(double expected, double actual, double tol = 1e-6) => Assert.InRange(actual, expected - tol, expected + tol);
        static void Near(Point3d expected, Point3d actual) => Assert.True(expected.DistanceTo(actual) < 1e-6, $"{expected} != {actual}");

        static Curve Pl(params double[] c) => new PolylineCurve(Enumerable.Range(0, c.Length / 3).Select(i => new Point3d(c[3 * i], c[3 * i + 1], c[3 * i + 2])));
        /// <summary>
        /// Counterclockwise by default: (0,0), (40,0), (40,40), (0,40) and back to the origin.
        /// </summary>
        static Curve Square(double z, bool clockwise = false) => clockwise ? Pl(0, 0, z, 0, 40, z, 40, 40, z, 40, 0, z, 0, 0, z) : Pl(0, 0, z, 40, 0, z, 40, 40, z, 0, 40, z, 0, 0, z);

        [Fact]
        public void Layers_are_arranged_by_height_then_seams_staggered_and_ends_cut()
        {
            // The z = 0 square comes first although listed second, as layers are ordered by
            // height.
            var tree = new List<Curve> { Square(2), Square(0) }.GetArrangedDataTreeCurve();
            Assert.Equal(2, tree.BranchCount);
            Near(0, tree.Branch(0)[0].PointAtStart.Z);
            // Each layer loses 10 mm, leaving 150: layer 0 starts at the origin and stops 10 mm
            // short at (0,10), while layer 1 starts 10 mm along at (10,0) and ends at the corner,
            // so the seams are staggered.
            var cut = Common.TotalCutCurve(tree.SortCurveDataTree(), 10, 5, 2);
            Assert.All(cut.AllData(), c => { Near(150, c.GetLength()); Assert.False(c.IsClosed); });
            Near(new Point3d(0, 0, 0), cut.Branch(0)[0].PointAtStart);
            Near(new Point3d(0, 10, 0), cut.Branch(0)[0].PointAtEnd);
            Near(new Point3d(10, 0, 2), cut.Branch(1)[0].PointAtStart);
            Near(new Point3d(0, 0, 2), cut.Branch(1)[0].PointAtEnd);
        }

        [Fact]
        public void A_100mm_line_divided_by_30_gives_4_segments_of_25()
        {
            // 100 / 30 rounds up to 4 segments of 25 mm, none longer than asked, and both ends are
            // kept.
            var pts = Pl(0, 0, 0, 100, 0, 0).CurveDivideByEqualLength(30, out double seg);
            Near(25, seg);
            Assert.Equal(new[] { 0.0, 25, 50, 75, 100 }, pts.Select(p => p.X));
        }

        [Theory]
        [InlineData(false, true, 5)]
        [InlineData(false, false, 4)]
        [InlineData(true, true, 7)]
        [InlineData(true, false, 6)]
        public void DivideBySegEqualLengthWithEnd_keeps_or_drops_the_end(bool closed, bool withEnd, int count)
        {
            // The line gives 4 segments of 25 and the square 6 of 26.67; with the end there is one
            // point more than segments, without it one fewer.
            var c = closed ? Square(0) : Pl(0, 0, 0, 100, 0, 0);
            var pts = c.DivideBySegEqualLengthWithEnd(30, out double seg, withEnd);
            Near(closed ? 160 / 6.0 : 25, seg);
            Assert.Equal(count, pts.Count);
            Near(c.PointAtStart, pts[0]);
            Assert.Equal(withEnd, pts.Last().DistanceTo(c.PointAtEnd) < 1e-9);
        }

        [Fact]
        public void DivideByEqualLenghtKeepCorner_keeps_the_corner_of_an_L()
        {
            // Each leg is divided on its own, 100 mm into 4 and 50 mm into 2, so the corner is
            // point 4 of 7.
            var pts = Pl(0, 0, 0, 100, 0, 0, 100, 50, 0).DivideByEqualLenghtKeepCorner(30);
            Assert.Equal(7, pts.Count);
            Near(new Point3d(100, 0, 0), pts[4]);
            Near(new Point3d(100, 50, 0), pts[6]);
            Assert.All(pts.Skip(1).Zip(pts, (a, b) => a.DistanceTo(b)), d => Near(25, d));
        }

        [Fact]
        public void Height_and_horizontal_distance()
        {
            // Highest minus lowest z, 45 - 5 = 40, not end minus start.
            Near(40, Pl(0, 0, 5, 10, 0, 25, 20, 0, 45, 30, 0, 30).Height());
            Near(5, new Point3d(0, 0, 0).HorizontalDistanceTo(new Point3d(3, 4, 100)));
            Assert.True(Pl(0, 0, 3, 10, 0, 3, 10, 5, 3).GetIsHorizontalLevel());
            Assert.False(Pl(0, 0, 3, 10, 0, 3, 10, 5, 4).GetIsHorizontalLevel());
        }

        [Theory]
        [InlineData(0, 2, 2, false)]
        [InlineData(2, 0, -2, false)]
        [InlineData(2, 2, 0, true)]
        public void Planes_on_the_same_level(double z0, double z1, double dz, bool same)
        {
            // The vertical distance is signed, b's height minus a's, same level only at 0; the
            // full distance is 3D, about 50.04 for dz = 2.
            Plane a = Common.Point3d2XYPlane(new Point3d(0, 0, z0)), b = Common.Point3d2XYPlane(new Point3d(30, 40, z1));
            Near(dz, a.GetVerticalDistanceWithPlane(b));
            Assert.Equal(same, a.GetIsSameLevel(b));
            Near(new Vector3d(30, 40, dz).Length, a.GetDistanceWithPlane(b));
        }

        [Fact]
        public void Seam_moves_to_the_nearest_point_of_a_point_or_a_seam_curve()
        {
            var sq = Square(0);
            // (40,20) is the square's nearest point to (45,20); the result starts there, stays
            // closed at 160 mm, and the input keeps its seam.
            var c = sq.ChangeCvSeamByPt(new Point3d(45, 20, 0));
            Near(new Point3d(40, 20, 0), c.PointAtStart);
            Assert.True(c.IsClosed);
            Near(160, c.GetLength());
            Near(new Point3d(0, 0, 0), sq.PointAtStart);
            // A point seam takes the nearest point in 3D; a curve seam takes the point closest to
            // the curve, here where the vertical line at x = 10, y = -5 passes the bottom edge.
            Near(new Point3d(20, 40, 0), Common.GetSeamCurveByGeo(sq, new GH_Point(new Point3d(20, 50, 9))).PointAtStart);
            var seam = new GH_Curve(Pl(10, -5, -10, 10, -5, 10));
            Near(new Point3d(10, 0, 0), Common.GetSeamCurveByGeo(sq, seam).PointAtStart);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OffsetCvList_offsets_a_closed_square_outward(bool clockwise)
        {
            // Either winding offsets outward, 5 mm past every side, at the same height.
            var box = Common.OffsetCvList(new List<Curve> { Square(3, clockwise) }, 5).Single().GetBoundingBox(true);
            Near(new Point3d(-5, -5, 3), box.Min);
            Near(new Point3d(45, 45, 3), box.Max);
        }

        [Fact]
        public void Small_curves_are_discarded()
        {
            // Lengths are 5, 160, 50 and 0.5 mm: limit 10 drops both short lines, the closed
            // variant keeps only the square, and the default limit lies between 0.5 and 5.
            var l = new List<Curve> { Pl(0, 0, 0, 5, 0, 0), Square(0), Pl(0, 0, 0, 50, 0, 0), Pl(0, 0, 0, 0.5, 0, 0) };
            Assert.Equal(new[] { l[1], l[2] }, Common.DiscardSmallCvs(l, 10));
            Assert.Equal(new[] { l[1] }, Common.DiscardSmallCvsAndClosed(l, 10));
            Assert.Equal(new[] { l[0], l[1], l[2] }, Common.DiscardSmallCvs(l));
        }

        [Fact]
        public void Broken_pieces_become_one_curve()
        {
            // Three pieces cover the four sides out of order and in mixed directions; the exact
            // 160 shows the 0.1 mm scrap is left out.
            var pieces = new List<Curve> { Pl(40, 40, 0, 0, 40, 0, 0, 0, 0), Pl(40, 0, 0, 40, 40, 0), Pl(0, 0, 0, 40, 0, 0), Pl(0, 0, 0, 0.1, 0, 0) };
            var c = Common.GetOneGoodCrvFromSmallCrvs(pieces);
            Assert.True(c.IsClosed);
            Near(160, c.GetLength());
            // an open chain listed from its middle piece runs end to end once
            Near(100, new List<Curve> { Pl(40, 0, 0, 70, 0, 0), Pl(100, 0, 0, 70, 0, 0), Pl(0, 0, 0, 40, 0, 0) }.GetOneNiceCurveFromListofBreakCurves().GetLength());
        }

        [Fact]
        public void Nearest_points()
        {
            var pts = new List<Point3d> { new Point3d(10, 0, 0), new Point3d(0, 3, 0), new Point3d(-2, -2, 2) };
            var p = new Point3d(0, 0, 0);
            // Distance is 3D: (0,3,0) at 3 beats (-2,-2,2) at about 3.46.
            Near(pts[1], Common.GetNearestPt(p, pts));
            Near(pts[2], new Point3d(-3, -3, 3).GetNearestPointFromPointList(pts));
            Near(pts[0], new Point3d(9, 1, 0).GetNearestPointFromGHPointList(pts.Select(q => new GH_Point(q)).ToList()));
        }

        [Theory]
        [InlineData(2, 2)]
        [InlineData(9, 4)]
        public void TranslateZofLastNPts_moves_only_the_last_n(int n, int moved)
        {
            var pts = Enumerable.Range(0, 4).Select(i => new Point3d(i, 0, 0)).ToList();
            // A count above the list size moves every point.
            pts.TranslateZofLastNPts(n, 1.5);
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i >= 4 - moved ? 1.5 : 0), pts.Select(p => p.Z));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        public void List_helpers(int count)
        {
            // count 0 checks that each helper takes an empty list: last index -1, and copying the
            // last item adds nothing.
            var l = Enumerable.Range(0, count).Select(i => Pl(0, 0, i, 1, 0, i)).ToList();
            Assert.Equal(l.Take(count - 1), l.GetListExceptLast());
            Assert.Equal(count - 1, Common.TheLastIndexOfList(l));
            var t = new List<Curve> { Square(0) };
            Common.ListCopy2List(l, t);
            Assert.Equal(count + 1, t.Count);
            Common.ListCopyTheLastOneAtTheEnd(l);
            Assert.Equal(count == 0 ? 0 : count + 1, l.Count);
            if (count > 0) Assert.NotSame(l[count - 1], l[count]);
            if (count > 0) Near(l[count - 1].PointAtStart, l[count].PointAtStart);
            l.RemoveAtTheEnd();
            Assert.Equal(count, l.Count);
        }

        [Theory]
        [InlineData(3, new[] { 4.0, 7, 10 })]
        [InlineData(1, new[] { 4.0 })]
        [InlineData(0, new double[0])]
        public void GetListFromInterval_spreads_the_interval_over_the_paths(int n, double[] expected)
        {
            // Values spread evenly with both ends: step (10 - 4) / 2 = 3 for n = 3; n = 1 gives
            // the start only.
            Assert.Equal(expected, new Interval(4, 10).GetListFromInterval(n));
        }

        [Fact]
        public void Overhanging_points_are_reported()
        {
            var layers = new List<Curve> { Square(0), Square(2) };
            var sl = new SortedList<int, List<Point3d>> { { 0, new List<Point3d>() }, { 1, new List<Point3d> { new Point3d(41, 20, 2), new Point3d(43, 20, 2), new Point3d(20, 20, 2) } } };
            var bad = new List<Point3d>();
            // Against the z = 0 square at height 2, the point 1 mm outside passes, while 3 mm
            // outside and the centre point 20 mm from every edge are reported.
            Common.CheckAngle(layers, 0, sl, bad);
            Assert.Equal(new[] { new Point3d(43, 20, 2), new Point3d(20, 20, 2) }, bad);
            bad.Clear();
            // With limit 5 only the point 20 mm from the curve is reported.
            Common.LayerPointsCheckTheLayerCurve(layers[0], sl[1], bad, 5);
            Assert.Equal(new[] { new Point3d(20, 20, 2) }, bad);
        }
    }
}
