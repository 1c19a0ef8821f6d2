using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool per prefab, made on first use; the pools belong to the scene and go with it. The fight
/// and result panels give everything back with ReleaseAll before they leave.
/// </summary>
public class ObjectPoolMgr : SingletonMonoBehaviour<ObjectPoolMgr>
{
	Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();

	T GetPool<T>(string prefabName, int index) where T : ObjectPool
	{
		ObjectPool pool;
		if (!pools.TryGetValue(prefabName, out pool))
		{
			GameObject obj = new GameObject(prefabName);
			obj.transform.SetParent(transform, false);
			pool = obj.AddComponent<T>();
			pool.prefabName = prefabName;
			pool.parent = obj.transform;
			pool.PreloadPool(index);
			pools.Add(prefabName, pool);
		}
		return (T)pool;
	}

	/// <summary>
	/// The player's fighter.
	/// </summary>
	public GameObject GetChar()
	{
		return GetPool<CharObjectPool>("Char/Player", 0).GetObject();
	}

	/// <summary>
	/// The preview fighter of a looked-up player.
	/// </summary>
	public GameObject GetFindChar()
	{
		return GetPool<CharObjectPool>("Char/FindPlayer", 0).GetObject();
	}

	/// <summary>
	/// A ranked player fought in PvP and the winning streak.
	/// </summary>
	public GameObject GetPvPNpc()
	{
		return GetPool<CharObjectPool>("Char/PvPNpc", 0).GetObject();
	}

	/// <summary>
	/// Npc index of the selected stage, by the prefab its row names.
	/// </summary>
	public GameObject GetNpc(int index)
	{
		int selectStage = GameOption.Instance.selectStage;
		CharScript script = ScriptMgr.Instance.npcMap[selectStage][index];
		return GetPool<CharObjectPool>("Npc/" + script.prefab, index).GetObject();
	}

	public GameObject GetTowerNpc(int index)
	{
		CharScript script = ScriptMgr.Instance.towerNpcScript[index];
		return GetPool<CharObjectPool>("Npc/" + script.prefab, index).GetObject();
	}

	public GameObject GetPet()
	{
		return GetPool<ObjectPool>("Pet/Pet", 0).GetObject();
	}

	/// <summary>
	/// The pets out of the pool now, for GameMgr to start and stop with the fight.
	/// </summary>
	public List<Pet> GetPetList()
	{
		List<Pet> list = new List<Pet>();
		List<GameObject> inUse = GetPool<ObjectPool>("Pet/Pet", 0)._inUse;
		for (int i = 0; i < inUse.Count; i++)
		{
			if (inUse[i] != null)
			{
				list.Add(inUse[i].GetComponent<Pet>());
			}
		}
		return list;
	}

	/// <summary>
	/// The chat lines pool itself; the chat takes and gives back its lines.
	/// </summary>
	public ObjectPool GetChatItem()
	{
		return GetPool<ObjectPool>("Chat/ChatItem", 0);
	}

	public ObjectPool GetChatListUser()
	{
		return GetPool<ObjectPool>("Chat/ChatListUser", 0);
	}

	/// <summary>
	/// Gives obj back to the pool it came from.
	/// </summary>
	public void ReleaseObject(GameObject obj)
	{
		foreach (ObjectPool pool in pools.Values)
		{
			pool.ReleaseObject(obj);
		}
	}

	public void ReleaseAll()
	{
		foreach (ObjectPool pool in new List<ObjectPool>(pools.Values))
		{
			pool.ReleaseAll();
		}
	}
}
