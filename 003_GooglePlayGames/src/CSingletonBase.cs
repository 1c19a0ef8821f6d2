using UnityEngine;

/// <summary>
/// A component of which the scene holds one: the last one awoken is the instance.
/// </summary>
public class CSingletonBase<T> : CObjectBase where T : CObjectBase
{
	static private T _instance;
	static public T instance { get { return _instance; } }

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this as T;
	}
}
