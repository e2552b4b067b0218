/*
 * Returns Rhino's identity transform through a static helper.
 */
using Rhino.Geometry;

namespace FUCore
{
    public static class FMatrix
    {
        public static Transform Identity()
        {
            return Transform.Identity;
        }
    }
}
