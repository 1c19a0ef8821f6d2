using UnityEngine;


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


            var newGatheringBoss = newObjects.GetComponent<BaseCharacter>();

            newObjects.SetActive(false);
        }
    }

    public override GameObject GetObject()
    {
        var getObj = base.GetObject();

        return getObj;
    }

    protected override GameObject NewLoadObj()
    {
        var newObjects = ResourceMgr.Instance.ResourcesLoad(prefabName);
        var newGatheringBoss = newObjects.GetComponent<BaseCharacter>();

        newObjects.transform.SetParent(parent);
        _inUse.Add(newObjects);
        poolSize += 1;
        SetUp(newObjects);

        return newObjects;
    }

    public override void ReleaseAll()
    {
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
