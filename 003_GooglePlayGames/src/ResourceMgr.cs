using UnityEngine;

/// <summary>
/// Makes the objects of the pools (ObjectPool) from their prefabs in the Resources folder.
/// </summary>
public class ResourceMgr : Singleton<ResourceMgr>
{
	public GameObject ResourcesLoad(string prefabName)
	{
		GameObject prefab = Resources.Load<GameObject>(prefabName);
		return Object.Instantiate(prefab);
	}
}
