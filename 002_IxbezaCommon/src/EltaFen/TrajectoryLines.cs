/*
 * Holds a list of trajectory line segments, which starts empty, next to a public index field,
 * MostNearSegmentFinishedIndex, which starts at 0.
 */
using Rhino.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EltaFen
{
	public class TrajectoryLines
	{
		private List<Line> trajLines;

		public List<Line> TrajLines
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return trajLines; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { trajLines = value; }
		}
		public int MostNearSegmentFinishedIndex;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TrajectoryLines()
		{
			trajLines = new List<Line>();
		}
	}
}
