/*
 * Names two Euler rotation orders, XYZ and ZYX, as enum values.
 */
namespace MyMath
{
    public enum EulerAngleOrder
    {
        XYZ,
        ZYX
    }
}
