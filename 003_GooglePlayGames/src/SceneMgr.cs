using UnityEngine.SceneManagement;

/// <summary>
/// Knows which kind of scene the player is in. A screen may say so (MainUI); otherwise the kind
/// follows the name of the scene loaded: "intro", "main", "loading", and every fight scene is
/// INGAME.
/// </summary>
public class SceneMgr
{
	SceneType type;
	string sceneName;

	public void Initialize()
	{
		Check();
	}

	public void Update()
	{
		Check();
	}

	public void ChangeScene(SceneType _type)
	{
		type = _type;
		sceneName = SceneManager.GetActiveScene().name;
	}

	public SceneType GetSceneType()
	{
		Check();
		return type;
	}

	void Check()
	{
		string name = SceneManager.GetActiveScene().name;
		if (name == sceneName)
			return;

		sceneName = name;
		switch (name)
		{
			case "intro":
				type = SceneType.INTRO;
				break;
			case "main":
				type = SceneType.MAIN;
				break;
			case "loading":
				type = SceneType.LOADING;
				break;
			default:
				type = SceneType.INGAME;
				break;
		}
	}
}
