/*
 * Names the three coordinate axes as k_x, k_y and k_z.
 */
namespace EltaFen
{
    public enum Axis
    {
        k_x,
        k_y,
        k_z
    }
}
