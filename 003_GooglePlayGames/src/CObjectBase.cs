using UnityEngine;

/// <summary>
/// Base of the C* framework's components: Unity's Awake, Start and Update reach the subclasses as
/// OnAwake, OnStart and OnUpdate, and the object is cached on Awake.
/// </summary>
public class CObjectBase : MonoBehaviour
{
	protected GameObject _pGameObjectCached;

	/// <summary>
	/// Looks up a component on this object into the given field, or null when there is none.
	/// </summary>
	public void GetComponent<T>(out T pComponent)
	{
		pComponent = GetComponent<T>();
	}

	void Awake()
	{
		_pGameObjectCached = gameObject;
		OnAwake();
	}

	void Start()
	{
		OnStart();
	}

	void Update()
	{
		OnUpdate();
	}

	protected virtual void OnAwake() { }
	protected virtual void OnStart() { }
	protected virtual void OnUpdate() { }
}
