/*
 * Names one of the three coordinate axes: X, Y or Z.
 */
namespace EltaFen
{
    public enum XYZ_axis
    {
        X,
        Y,
        Z
    }
}
