/*
 * Holds one joint's current value with its type code and its upper and lower limits. Only the
 * value can change after construction.
 */
namespace MyCore
{
    /// <summary>
    /// One joint's value (deg or mm) with its limits.
    /// </summary>
    public class JointValue
    {
        public JointValue(double jvalue, int jointType, double jointMaxAngle, double jointMinAngle)
        {
            Jvalue = jvalue;
            JointType = jointType;
            JointMaxAngle = jointMaxAngle;
            JointMinAngle = jointMinAngle;
        }

        public double Jvalue { get; set; }
        public int JointType { get; }
        public double JointMaxAngle { get; }
        public double JointMinAngle { get; }

        /// <summary>
        /// Prints only the bare value, so a group's ToString lists plain numbers.
        /// </summary>
        public override string ToString()
        {
            return Jvalue.ToString();
        }
    }
}
