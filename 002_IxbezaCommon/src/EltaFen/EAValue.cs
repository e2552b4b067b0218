using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// External axis values E1..E4 (mm or deg); E1, E2, E3 move the robot root along X, Y, Z.
    /// </summary>
    public class EAValue
    {
        public EAValue()
        {
        }

        public EAValue(double e1, double e2 = 0, double e3 = 0, double e4 = 0)
        {
            E1 = e1;
            E2 = e2;
            E3 = e3;
            E4 = e4;
        }

        public double E1 { get; set; }
        public double E2 { get; set; }
        public double E3 { get; set; }
        public double E4 { get; set; }

        /// <summary>
        /// Undoes the motion E1, E2, E3 give the robot root.
        /// </summary>
        public Transform Eamatrix_inv => Transform.Translation(-E1, -E2, -E3);

        public EAValue DeepCopy()
        {
            return new EAValue(E1, E2, E3, E4);
        }

        public override string ToString()
        {
            return $"E1 {E1}, E2 {E2}, E3 {E3}, E4 {E4}";
        }
    }
}
