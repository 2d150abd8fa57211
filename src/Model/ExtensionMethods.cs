/*
 * List and dictionary helpers that turn a missing entry into a default or a newly created value
 * instead of an exception.
 */
using System.Collections.Generic;

namespace ATEM_presentation.Model
{
    public static class ExtensionMethods
    {
        public static T GetValue<T>(this List<T> list, int index)
        {
            // An index of Count or more, such as 3 on a three-item list, yields default(T); a
            // negative index still throws.
            if (index >= list.Count) return default(T);
            return list[index];
        }

        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
           where TValue : new()
        {
            if (!dict.TryGetValue(key, out TValue val))
            {
                val = new TValue();
                dict.Add(key, val);
            }
            return val;
        }
    }
}
