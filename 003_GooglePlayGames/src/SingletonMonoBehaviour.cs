using UnityEngine;

/// <summary>
/// The scene's one T, found whether its object is active or not. When the scene holds none, a new
/// GameObject holding T is made.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				T[] found = Resources.FindObjectsOfTypeAll<T> ();
				instance = found.Length > 0 ? found [0] : new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			return instance;
		}
	}
}
