/*
 * Holds an immutable pair of float bounds, read through Min and Max and printed with three-decimal
 * rounding.
 */
using System.Runtime.CompilerServices;

namespace MyMath
{
    public struct Intvl
    {
        private readonly float min;
        private readonly float max;

        /// <summary>
        /// Bounds are stored as given; nothing checks that min does not exceed max.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Intvl(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public float Min
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.min;
            }
        }

        public float Max
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.max;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"Interval:[{Min.ToStr()}, {Max.ToStr()}]";
        }
    }
}
