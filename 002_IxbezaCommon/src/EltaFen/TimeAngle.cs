namespace EltaFen
{
    /// <summary>
    /// The six angles at a time of the program (s).
    /// </summary>
    public class TimeAngle
    {
        public TimeAngle(double time, Angleof6Axis angle)
        {
            Time = time;
            Angle = angle;
        }

        public double Time { get; }
        public Angleof6Axis Angle { get; }
    }
}
