using UnityEngine;

/// <summary>
/// Makes a new object from a prefab in the Resources folder, by its path there ("UI/StageBtn").
/// </summary>
public class Resource : SingletonMonoBehaviour<Resource>
{
	public GameObject Instantiate(string path)
	{
		GameObject prefab = Resources.Load<GameObject>(path);
		return Instantiate(prefab);
	}
}
