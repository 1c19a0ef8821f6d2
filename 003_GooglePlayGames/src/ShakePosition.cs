/*
 * Jitters its transform for a set time around the local position it had when the shake began,
 * moving it to a random point within shakeAmount each frame. isShake ignores new shakes until the
 * current one ends, so the origin is never saved mid-shake. The end of the shake restores that
 * position. isAwake starts one shake in Awake.
 */
using UnityEngine;
using System.Collections;

public class ShakePosition : MonoBehaviour {
	Vector3 originPosition;
	public bool isShake = false;
	public bool isAwake = false;

	public float shakeAmount = 0.02f;
	public float time = 0.1f;



	void Awake () {
		if(isAwake) Shake ();
	}

	public void Shake(float t) {
		if (isShake)
			return;

		isShake = true;
		originPosition = this.transform.localPosition;
		StartCoroutine (StartShake (t));
	}

    public void Shake() {
        if (isShake)
            return;

        isShake = true;
        originPosition = this.transform.localPosition;
        StartCoroutine(StartShake(time));
    }

	IEnumerator StartShake(float time) {
		float duration = time;
		while (true) {
			duration -= Time.deltaTime;
			transform.localPosition = originPosition + Random.insideUnitSphere * shakeAmount;
			
			if (duration <= 0.0f) {
				break;
			}

			yield return null;
		}
		transform.localPosition = originPosition;
		isShake = false;
	}


}
