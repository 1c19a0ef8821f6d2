/*
 * Each time the object is enabled, resets the SpriteRenderer's alpha and animates it each frame
 * until it reaches 0 or max.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteAlphaFade : MonoBehaviour {
    SpriteRenderer sp;
    public float speed;
    public FadeType type;
    int multi;
    float initA;

    public float max = 1.0f;

    public void Awake() {
        sp = GetComponent<SpriteRenderer>();
        // FADE_IN lowers alpha from the sprite's starting alpha toward 0; any other type raises it
        // from 0 toward max.
        initA = type == FadeType.FADE_IN ? sp.color.a : 0.0f;
        multi = type == FadeType.FADE_IN ? -1 : 1;
    }
    void OnEnable () {
        Color s = sp.color;
        s.a = initA;
        sp.color = s;
        StartCoroutine(Fade());
	}

    IEnumerator Fade() {
        Color color = sp.color;

        while (true) {
            color.a += speed * Time.deltaTime * multi;
            sp.color = color;
            if (color.a <= 0 || color.a >= max) {
                break;
            }

            yield return null;
        }
    }
}
