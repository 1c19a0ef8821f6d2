/*
 * Sets fullscreen with height 1.6 times width, then loads intro after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenAdjust : MonoBehaviour
{
void Awake ()
	{
		Screen.SetResolution (Screen.width, Screen.width * 16 / 10, true);
		Invoke ("Active", 1);
	}

	void Active ()
	{
		SceneManager.LoadScene ("intro");
	}
}
