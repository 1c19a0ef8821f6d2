using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen overlay (the blood screen) on a CanvasGroup. Active shows it at full alpha for time
/// seconds; ActiveAlpha fades it out over time seconds. Either way it closes itself at the end, and
/// a new call restarts it.
/// </summary>
public class CanvesGroupAlpha : MonoBehaviour
{
    public float time = 0.5f;
    CanvasGroup group;

    void Awake()
    {
        group = GetComponent<CanvasGroup>();
    }

    public void Active()
    {
        StopCoroutine("Fade");
        CancelInvoke("DeActive");
        group.alpha = 1;
        Invoke("DeActive", time);
    }

    public void ActiveAlpha()
    {
        StopCoroutine("Fade");
        CancelInvoke("DeActive");
        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            group.alpha = 1 - t / time;
            yield return null;
        }
        DeActive();
    }

    void DeActive()
    {
        group.alpha = 0;
        gameObject.SetActive(false);
    }
}
