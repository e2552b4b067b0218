namespace MyCore
{
    /// <summary>
    /// Six axis angles in degrees.
    /// </summary>
    public class Ang6AD : Ang
    {
        public Ang6AD(double a1, double a2, double a3, double a4, double a5, double a6) : base(a1, a2, a3, a4, a5, a6)
        {
        }

        /// <summary>
        /// The longest move of one axis (a full turn, deg): the unit of Ang.DistanceBetweenSymAng6.
        /// </summary>
        public static double MaxAngleLeg
        {
            get { return 360; }
        }
    }
}
