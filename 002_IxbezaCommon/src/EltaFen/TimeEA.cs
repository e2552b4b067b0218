namespace EltaFen
{
    /// <summary>
    /// The external axis values at a time of the program (s).
    /// </summary>
    public class TimeEA
    {
        public TimeEA(double time, EAValue ea)
        {
            Time = time;
            EA = ea;
        }

        public double Time { get; }
        public EAValue EA { get; }
    }
}
