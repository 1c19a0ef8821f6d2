/*
 * Defeat screen: reveals the aniObj objects one every half second, and its exit button returns to
 * tower selection through the loading scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;

public class TowerDefeatUI : MonoBehaviour
{
	public Button exit;
	public GameObject[] aniObj;

	void Awake ()
	{
		exit.onClick.AddListener (() => OnMain ());
		Array.ForEach (aniObj, (a) => a.SetActive (false));
		StartCoroutine ("Animation");
	}

	void OnMain ()
	{
		AudioMgr.Instance.OnButtonClicked ();
		// Pooled objects are released before the scene changes.
		ObjectPoolMgr.Instance.ReleaseAll ();
		GameOption.Instance.SetLoad ("towerselect");
		SceneManager.LoadScene ("loading");
	}

	IEnumerator Animation ()
	{
		int index = 0;
		for (int i = 0; i < aniObj.Length; i++) {
			aniObj [index++].SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}
	}
}
