/*
 * The kinds of motion, turning or sliding, a joint can have.
 */
namespace EltaFen
{
    public enum JointType
    {
        Revolute,
        Prismatic,
        RevoluteX,
        RevoluteZ
    }
}
