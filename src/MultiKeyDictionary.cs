/*
 * Maps an outer key to an inner dictionary keyed by a second key.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiKeyDictionary<TKey, T2, TValue> : Dictionary<TKey, Dictionary<T2, TValue>>
{
    /// <summary>
    /// Reading a missing outer key creates and stores an empty inner dictionary, so reads never
    /// throw but do grow the table.
    /// </summary>
    public new Dictionary<T2, TValue> this[TKey key]
    {
        get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, TValue>());
            Dictionary<T2, TValue> value;
            TryGetValue(key, out value);
            return value;
        }
    }

    public bool ContainsKey(TKey key1, T2 key2)
    {
        Dictionary<T2, TValue> val;
        TryGetValue(key1, out val);
        // An absent outer key leaves val null and gives false.
        if (val == null) return false;
        return val.ContainsKey(key2);
    }

}
