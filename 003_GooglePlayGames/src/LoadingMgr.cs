using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The "loading" scene: shows the progress of Main's loading steps, then goes on to the scene
/// GameOption.SetLoad named. The first time the game passes here, Main.Init loads the tables and
/// the player's data; later passes go straight on.
/// </summary>
public class LoadingMgr : SingletonMonoBehaviour<LoadingMgr>
{
	public Image progress;
	public Text progressStr;

	void Start()
	{
		MainProgress(0);
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{
		// One frame with the loading screen shown before the work starts.
		yield return null;

		// Main.Init runs its work once per session; later calls return at once.
		SingletonMonoBehaviour<Main>.Instance.Init();
		while (!SingletonMonoBehaviour<Main>.Instance.IsMainLoaded())
			yield return null;

		MainProgress(1);
		SceneManager.LoadScene(SingletonMonoBehaviour<GameOption>.Instance.loadScene);
	}

	public void MainProgress(float rate)
	{
		progress.fillAmount = rate;
		progressStr.text = string.Format("{0}%", Mathf.RoundToInt(rate * 100));
	}
}
