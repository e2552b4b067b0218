namespace MyCore
{
    /// <summary>
    /// Six axis angles in radians.
    /// </summary>
    public class Ang6ARad : Ang
    {
        public Ang6ARad(double a1, double a2, double a3, double a4, double a5, double a6) : base(a1, a2, a3, a4, a5, a6)
        {
        }
    }
}
