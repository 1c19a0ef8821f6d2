/*
 * Counts down a buff on screen. Active stores the duration and starts a coroutine that writes the
 * seconds left with two decimals and shrinks fillAmount from 1 toward 0 each frame. At the end it
 * resets the image and hides its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BuffTimer : MonoBehaviour {
    public Text timerText;
    public Image timerSprite;
    public float coolTime;

    public void Active(float time) {
        coolTime = time;
        timerSprite.enabled = true;
        StartCoroutine(UpdateTimer());
    } 


    IEnumerator UpdateTimer() {
        float time = 0.0f;

        while (true) {
            time += Time.deltaTime;
            timerText.text = (coolTime - time).ToString("F2");
            timerSprite.fillAmount = 1.0f - (time / coolTime);
            if (time >= coolTime) {
                break;
            }
            yield return null;
        }
        timerText.text = string.Empty;
        timerSprite.fillAmount = 1.0f;
        timerSprite.enabled = false;
        gameObject.SetActive(false);
    }

}
