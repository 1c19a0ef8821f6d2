/*
 * Hands out integer ids 0 to 999 from a list, front first, and appends returned ids to the back.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdPool 
{
    List<int> pool = new List<int>();
    int maxIndex = 1000;

    public IdPool()
    {
        Reset();
    }

    public void Reset()
    {
        pool.Clear();
        for (int i = 0; i < maxIndex; i++)
        {
            PushId(i);
        }
    }

    public void PushId(int id)
    {
		pool.Add(id);
    }


    /// <summary>
    /// Takes the front id, so fresh ids come out in ascending order. On an empty pool, pool[0]
    /// throws.
    /// </summary>
    public int PopId()
    {
        int id = pool[0];
        pool.RemoveAt(0);
        return id;
    }

    /// <summary>
    /// Marks an id as taken without popping it, so PopId will not return it. An id not in the pool
    /// is ignored.
    /// </summary>
    public void CheckId (int id)
    {
        pool.Remove(id);
    }
}
