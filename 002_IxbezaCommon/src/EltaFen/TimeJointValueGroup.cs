using MyCore;

namespace EltaFen
{
    /// <summary>
    /// A joint value group at a time of the program (s).
    /// </summary>
    public class TimeJointValueGroup
    {
        public TimeJointValueGroup(double time, JointValueGroup jvg)
        {
            Time = time;
            JVG = jvg;
        }

        public double Time { get; }
        public JointValueGroup JVG { get; }
    }
}
