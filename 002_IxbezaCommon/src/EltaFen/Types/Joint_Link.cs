/*
 * Pairs joint and link lists; its private constructor allows creation only from inside the class.
 */
using System.Collections.Generic;

namespace EltaFen
{
	public class Joint_Link
	{
		public List<RobotJoint> Joints;
		public List<LinkGroup> Links;

		private Joint_Link(
		List<RobotJoint> joints,
		List<LinkGroup> links)
		{
			this.Joints = joints;
			this.Links = links;
		}
	}
}
