/*
 * Two-level dictionary: the indexer adds an empty inner dictionary for an unseen outer key, while
 * the two-key lookup only reads.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!this.ContainsKey(key))
                this.Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> ret;
            this.TryGetValue(key, out ret);
            return ret;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> val;
        this.TryGetValue(key1, out val);
        // An unknown outer key leaves val null, so this check adds nothing to the dictionary.
        if (val == null)
        {
            return false;
        }
        return val.ContainsKey(key2);
    }
}
