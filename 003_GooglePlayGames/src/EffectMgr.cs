using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Launches the effects of the EffectScript table, one pool of copies per effect.
/// </summary>
public class EffectMgr : SingletonMonoBehaviour<EffectMgr>
{
	Dictionary<int, EffObjectPool> pools = new Dictionary<int, EffObjectPool>();

	void Awake()
	{
		ScriptMgr.Instance.GetEffectScript();
	}

	EffObjectPool GetPool(int index)
	{
		EffObjectPool pool;
		if (!pools.TryGetValue(index, out pool))
		{
			EffectScript script = ScriptMgr.Instance.GetEffect(index);
			GameObject obj = new GameObject("Effect" + index);
			obj.transform.SetParent(transform, false);
			pool = obj.AddComponent<EffObjectPool>();
			pool.prefabName = "Effect/" + script.prefab;
			pool.parent = obj.transform;
			pool.PreloadPool(index);
			pools.Add(index, pool);
		}
		return pool;
	}

	/// <summary>
	/// An effect that plays on its own, at its row's position.
	/// </summary>
	public GameObject Launch(int index)
	{
		return Launch(index, (Transform)null);
	}

	public GameObject Launch(int index, Transform target)
	{
		GameObject obj = GetPool(index).GetObject();
		obj.GetComponent<Effect>().Play(target);
		return obj;
	}

	public GameObject Launch(int index, Vector3 position)
	{
		GameObject obj = Launch(index);
		obj.transform.position = position;
		return obj;
	}

	public GameObject Launch(EffectType type, Vector3 position)
	{
		EffectScript script = ScriptMgr.Instance.GetEffectScript().Find(s => s.name == type.ToString());
		if (script == null)
		{
			Debug.LogError("[EffectMgr] No effect named " + type);
			return null;
		}
		return Launch(script.index, position);
	}

	/// <summary>
	/// The draw effect, its particles in the colour of what was drawn.
	/// </summary>
	public void LaunchGetCha(Color color)
	{
		GameObject obj = Launch(EffDefine.GET_CHA);
		obj.GetComponent<GetChaEffUI>().SetColor(color);
	}

	/// <summary>
	/// The sprite of a picked-up item, tossed up from position.
	/// </summary>
	public void LaunchItemGet(Sprite sprite, Vector3 position)
	{
		GameObject obj = Launch(EffDefine.ITEM_GET);
		obj.GetComponent<ItemGetAniUI>().Init(sprite, position);
	}

	public void Release(Effect effect)
	{
		EffObjectPool pool;
		if (pools.TryGetValue(effect.scriptIndex, out pool))
		{
			pool.ReleaseObject(effect.gameObject);
		}
	}
}
