using System.Collections.Generic;

namespace EltaFen
{
    /// <summary>
    /// A motion command after computation: its joint values over time and when it starts and ends (s).
    /// </summary>
    public class X_CMD_Computed
    {
        public X_CMD_Computed(double startTime, double finishedTime, List<TimeJointValueGroup> timeJVGs)
        {
            StartTime = startTime;
            FinishedTime = finishedTime;
            TimeJVGs = timeJVGs;
        }

        public double StartTime { get; }
        public double FinishedTime { get; }
        public List<TimeJointValueGroup> TimeJVGs { get; }
    }
}
