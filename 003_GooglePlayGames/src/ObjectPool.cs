/*
 * Pools copies of one prefab loaded through ResourceMgr, moving each copy between the _available
 * list (inactive, free) and the _inUse list (active, handed out). GetObject takes from the front
 * of the free list or loads a new copy straight into use. ReleaseObject deactivates a copy and
 * puts it back on the free list. Without PreloadPool, each GetObject loads a new copy until
 * releases refill the free list. CharObjectPool sends ReleaseAll through each BaseCharacter's own
 * ReleaseObject, and EffObjectPool gives every copy an Effect component stamped with its
 * scriptIndex.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies of one prefab (prefabName, loaded through ResourceMgr) kept for reuse: GetObject hands
/// one out active, ReleaseObject takes it back inactive under parent.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public string prefabName;
    public int poolSize;
    public Transform parent;

    public List<GameObject> _available = new List<GameObject>();
    public List<GameObject> _inUse = new List<GameObject>();

    /// <summary>
    /// Loads poolSize copies ahead, inactive.
    /// </summary>
    public virtual void PreloadPool(int index)
    {
        for (int i = 0; i < poolSize; i++)
        {
            var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
            _available.Add(newObjects);
            newObjects.transform.SetParent(parent);
            newObjects.SetActive(false);
        }
    }

    /// <summary>
    /// A free copy, or a new one when none is left. Copies destroyed by their owners are dropped.
    /// </summary>
    public virtual GameObject GetObject()
    {
        // A copy destroyed elsewhere compares equal to null in Unity, so it is dropped here and
        // never handed out.
        _available.RemoveAll(o => o == null);
        if (_available.Count == 0)
        {
            return NewLoadObj();
        }

        var getObj = _available[0];
        _available.RemoveAt(0);
        _inUse.Add(getObj);
        SetUp(getObj);

        return getObj;
    }

    protected virtual GameObject NewLoadObj()
    {
        var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
        newObjects.transform.SetParent(parent);
        _inUse.Add(newObjects);
        // poolSize counts every copy ever created, so it grows past the preload size. For example,
        // with poolSize 5 and all 5 in use, the next GetObject loads a sixth copy and poolSize
        // becomes 6.
        poolSize += 1;
        SetUp(newObjects);

        return newObjects;
    }

    public void SetUp(GameObject obj)
    {
        obj.SetActive(true);
    }

    /// <summary>
    /// Only takes back what this pool handed out.
    /// </summary>
    public void ReleaseObject(GameObject obj)
    {
        // Remove runs before the null check, so a destroyed copy is still taken out of _inUse but
        // not returned to _available. An object this pool never handed out fails Remove and is
        // left alone.
        if (!_inUse.Remove(obj) || obj == null)
        {
            return;
        }

        obj.SetActive(false);
        obj.transform.SetParent(parent);
        _available.Add(obj);
    }

    public virtual void ReleaseAll()
    {
        // The loop works on a copy because ReleaseObject removes entries from _inUse.
        var list = new List<GameObject>(_inUse);
        for (int i = 0; i < list.Count; i++)
        {
            ReleaseObject(list[i]);
        }
    }
}


public class CharObjectPool : ObjectPool
{
    public int scriptIndex;

    public override void PreloadPool(int index)
    {
        scriptIndex = index;
        for (int i = 0; i < poolSize; i++)
        {
            var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
            _available.Add(newObjects);
            newObjects.transform.SetParent(parent);


            var character = newObjects.GetComponent<BaseCharacter>();

            newObjects.SetActive(false);
        }
    }

    public override GameObject GetObject()
    {
        return base.GetObject();
    }

    protected override GameObject NewLoadObj()
    {
        var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
        var character = newObjects.GetComponent<BaseCharacter>();

        newObjects.transform.SetParent(parent);
        _inUse.Add(newObjects);
        poolSize += 1;
        SetUp(newObjects);

        return newObjects;
    }

    public override void ReleaseAll()
    {
        // The loop ends only when each BaseCharacter.ReleaseObject takes its object out of _inUse.
        // Only null entries are removed here.
        while (_inUse.Count > 0)
        {
            if (_inUse[0] == null)
                _inUse.RemoveAt(0);
            else
            {
                var getScript = _inUse[0].GetComponent<BaseCharacter>();
                getScript.ReleaseObject();
            }
        }
    }
}

public class EffObjectPool : ObjectPool
{
    public int scriptIndex;

    public override void PreloadPool(int index)
    {
        scriptIndex = index;
        for (int i = 0; i < poolSize; i++)
        {
            var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
            _available.Add(newObjects);
            newObjects.transform.SetParent(parent);

            // Each preloaded copy gets a new Effect, with scriptIndex assigned before SetScript is
            // called.
            var script = newObjects.AddComponent<Effect>();
            script.scriptIndex = index;
            script.SetScript();

            newObjects.SetActive(false);
        }
    }

    public override GameObject GetObject()
    {
        var getObj = base.GetObject();
        var script = getObj.GetComponent<Effect>();
        // A reused copy is re-stamped with the pool's current scriptIndex every time it is handed
        // out.
        script.scriptIndex = scriptIndex;

        return getObj;
    }

    protected override GameObject NewLoadObj()
    {
        var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
        var script = newObjects.AddComponent<Effect>();
        script.scriptIndex = scriptIndex;
        script.SetScript();
        newObjects.transform.SetParent(parent);
        _inUse.Add(newObjects);
        poolSize += 1;
        SetUp(newObjects);

        return newObjects;
    }
}
