/*
 * Deep copies any object graph by reflection: each reference object is shallow-cloned with
 * object.MemberwiseClone, then its non-primitive fields or array elements are replaced by their
 * own copies. An ObjectIDGenerator and a dictionary of copies keyed by id are carried through the
 * recursion, so each object is copied just once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace EltaFen
{
    public static class DeepCloneExtension
    {
        /// <summary>
        /// MemberwiseClone is protected, so it is reached through reflection.
        /// </summary>
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A copy of the object that shares no mutable state with it.
        /// </summary>
        public static T DeepClone<T>(this T source)
        {
            return (T)Copy(source, new ObjectIDGenerator(), new Dictionary<long, object>());
        }

        /// <summary>
        /// Field by field copy; an object met twice is copied once, so shared references and cycles stay as they are.
        /// </summary>
        private static object Copy(object o, ObjectIDGenerator ids, Dictionary<long, object> copies)
        {
            if (o == null || o is string || o is Type || o is Delegate || o.GetType().IsPrimitive || o.GetType().IsEnum)
                return o;
            long id = ids.GetId(o, out bool first);
            if (!first)
                return copies[id];
            object copy = memberwiseClone.Invoke(o, null);
            // The copy is registered before the recursion, so a cycle back to this object resolves
            // to the copy instead of recursing forever.
            copies[id] = copy;
            if (copy is Array a)
            {
                if (a.GetType().GetElementType().IsPrimitive)
                    return copy;
                var index = new int[a.Rank];
                for (int i = 0; i < a.Length; i++)
                {
                    // Turns the flat position i into one index per dimension, with the last
                    // dimension varying fastest: for a 2x3 array, i = 4 gives [1, 1].
                    for (int r = a.Rank - 1, n = i; r >= 0; n /= a.GetLength(r), r--)
                        index[r] = a.GetLowerBound(r) + n % a.GetLength(r);
                    a.SetValue(Copy(a.GetValue(index), ids, copies), index);
                }
                return copy;
            }
            // Walking the base types with DeclaredOnly also reaches the private fields of base
            // classes.
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Primitive fields were already copied by MemberwiseClone.
                    if (!f.FieldType.IsPrimitive)
                        f.SetValue(copy, Copy(f.GetValue(o), ids, copies));
                }
            }
            return copy;
        }
    }
}
