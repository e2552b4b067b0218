using System;

namespace EltaFen
{
    public static class DeepCloneExtension
    {
        /// <summary>
        /// A copy of the object that shares no mutable state with it.
        /// </summary>
        public static T DeepClone<T>(this T source)
        {
            throw new NotImplementedException("J4");
        }
    }
}
