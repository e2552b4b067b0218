using EltaFen;

namespace MyCore
{
    /// <summary>
    /// A robot joint paired with its value (deg or mm).
    /// </summary>
    public class Joint_Value
    {
        public Joint_Value(RobotJoint joint, double value_deg_mm)
        {
            Joint = joint;
            Value_deg_mm = value_deg_mm;
        }

        public RobotJoint Joint { get; }
        public double Value_deg_mm { get; set; }
    }
}
