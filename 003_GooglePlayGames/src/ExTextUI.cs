/*
 * Shows a message in a Text component and hides its GameObject once a one-second countdown,
 * restarted by each Set call, runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ExTextUI : MonoBehaviour {
	public Text str;
	bool isTimeCheck = false;
	float time = 1, maxtime = 1;
	public void Set(string s, Color color) {
		str.text = s;
		str.color = color;
		Check();
	}
	public void Set(string s) {
		str.text = s;
		str.color = Color.red;
		Check();
	}
	void Check() {
		// Resetting the shared countdown lets a repeated Set extend the display without starting a
		// second coroutine.
		time = maxtime;
		if (!isTimeCheck)
			StartCoroutine("StartTime");
	}
	void OnDisable() {
		StopAllCoroutines();
		// The flag is cleared here because stopping the coroutine skips its own reset at the end.
		isTimeCheck = false;
	}


	IEnumerator StartTime() {
		isTimeCheck = true;
		while (true) {
			time -= Time.deltaTime;
			if (time <= 0) {
				Disable();
				break;
			}
			yield return null;
		}
		isTimeCheck = false;
	}
	void Disable() {
		gameObject.SetActive(false);
	}
}
