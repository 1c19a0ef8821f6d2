using UnityEngine;

/// <summary>
/// Keeps its object when another scene is loaded.
/// </summary>
public class CCompoDontDestroyObj : CObjectBase
{
	protected override void OnAwake()
	{
		base.OnAwake();

		DontDestroyOnLoad(_pGameObjectCached);
	}
}
