/*
 * Each time the object is enabled, snaps its scale to zero and then tweens it to full size over a
 * quarter second with DOTween.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class PopupScaleUI : MonoBehaviour
{
    void Reset()
    {
        transform.DOScale(Vector3.zero, 0f);
    }

    IEnumerator Show()
    {
        transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.25f);
    }

    void OnEnable()
    {
        Reset();
        StartCoroutine(Show());
    }
}
