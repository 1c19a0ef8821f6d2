/*
 * Shows a message on this object's Text and lowers its alpha by speed per second until it reaches
 * zero, then deactivates the object. Disabling restores full alpha and clears the busy flag, so
 * the next message starts a fresh fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeOutTextUI : MonoBehaviour
{
    Text text;
    public float speed;
    bool isIng;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    public void NotifyMsg(string str)
    {
        gameObject.SetActive(true);
        // While a fade is running, a new message only keeps the object active and does not replace
        // the text.
        if(!isIng)
        {
            text.text = str;
            StartCoroutine(StartFade());
        }
        isIng = true;
    }

    void OnDisable()
    {
        isIng = false;
        Color c = text.color;
        c.a = 1;
        text.color = c;
    }

    IEnumerator StartFade()
    {
        Color alphaColor = text.color;

        while(true)
        {
            alphaColor.a -= speed * Time.deltaTime;
            text.color = alphaColor;

            if(alphaColor.a <= 0.0f)
            {
                gameObject.SetActive(false);
                break;
            }
            yield return null;

        }
    }
}
