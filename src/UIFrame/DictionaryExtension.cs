/*
 * Stores a value under a key, overwriting any existing entry where Add would throw.
 */
using System.Collections.Generic;

namespace UIFrame
{
    public static class DictionaryExtension
    {
        public static void AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            dict[key] = value;
        }
    }
}
