/*
 * Conversion factors: multiply by MM_TO_M for millimetres to metres, by RadianTodegree for radians
 * to degrees.
 */
using System;

namespace MyMath
{
    public static class MathF
    {
        public const float MM_TO_M = 0.001f;
        public const float M_TO_MM = 1000f;
        public const double RadianTodegree = 180.0 / Math.PI;
        public const double DegreeToRadian = Math.PI / 180.0;
    }
}
