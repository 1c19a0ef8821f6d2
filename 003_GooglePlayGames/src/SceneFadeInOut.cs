/*
 * Fades an Image between transparent and opaque with a coroutine that steps alpha by speed per
 * second each frame, then optionally waits delay seconds and runs a callback. Awake can start a
 * fade automatically when isAwake is set, and disabling the object hides the image.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SceneFadeInOut : MonoBehaviour {
    Image image;
    public float speed;
    public FadeType awakeType;
    public bool isDisable;
    public bool isAwake;

    void OnDisable() {
        image.enabled = false;
    }

    void Awake() {
        image = GetComponent<Image>();
        image.enabled = false;
        if (!isAwake) {
            return;
        }
        switch (awakeType) {
            case FadeType.FADE_IN:
                FadeIn(null, 0.0f);
                break;
            case FadeType.FADE_OUT:
                FadeOut(null, true, 0.0f);
                break;
        }
    }

    public void FadeOut(Action func = null, bool enabled = true, float delay = 0.0f) {
        image.enabled = true;
        StartCoroutine(StartFadeOut(func, enabled, delay));
    }

    IEnumerator StartFadeOut(Action func = null, bool enabled = true, float delay = 0.0f) {
        // Alpha is forced to 0 first, so a fade out always starts fully transparent whatever the
        // current alpha.
        Color init = image.color;
        init.a = 0.0f;
        image.color = init;
        Color color = image.color;

        while (true) {
            color.a += speed * Time.deltaTime;
            image.color = color;
            // Alpha may overshoot 1 by one step; at speed 2 and 60 fps it rises about 0.033 per
            // frame and is opaque in about half a second.
            if (color.a >= 1.0f) {
                break;
            }

            yield return null;
        }

        image.enabled = enabled;
        if (func != null) {
            // The delay applies only when a callback is given.
            yield return new WaitForSeconds(delay);
            func();
        }
    }

    public void FadeIn(Action func = null, float delay = 0.0f) {
        image.enabled = true;
        StartCoroutine(StartFadeIn(func, delay));
    }

    IEnumerator StartFadeIn(Action func = null, float delay = 0.0f) {
        Color init = image.color;
        init.a = 1.0f;
        image.color = init;
        Color color = image.color;

        while (true) {
            color.a -= speed * Time.deltaTime;
            image.color = color;
            if (color.a <= 0.0f) {
                break;
            }

            yield return null;
        }

        // When isDisable is true the now transparent image is turned off; otherwise it stays
        // enabled.
        image.enabled = !isDisable;
        if (func != null) {
            yield return new WaitForSeconds(delay);
            func();
        }
    }
}
