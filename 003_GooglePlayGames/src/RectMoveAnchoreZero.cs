/*
 * Slides a UI element's anchoredPosition toward zero, starting from the origin recorded in Awake.
 * The slide starts on enable when isEnableMove is set, or through StartMove, and can deactivate
 * the object on arrival. Revert eases back to the origin, while disabling the object or calling
 * Reset snaps it back at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RectMoveAnchoreZero : MonoBehaviour
{
    RectTransform rect;

    public float speed;

    public bool isDisable = false;
    private Vector3 origin;
    public bool isEnableMove = false;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        origin = rect.anchoredPosition;
    }

    private void OnEnable()
    {
        if (isEnableMove)
        {
            StartCoroutine("Move");
        }
    }

    private void OnDisable()
    {
        StopCoroutine("Move");
        // Because the position snaps back on disable, each new enable starts the slide from the
        // origin again.
        rect.anchoredPosition = origin;
    }

    IEnumerator Move()
    {
        while (true)
        {
            // anchoredPosition is a Vector2; it is converted to Vector3 for the Lerp, and z is
            // dropped when it is assigned back.
            rect.anchoredPosition = Vector3.Lerp(rect.anchoredPosition, Vector3.zero, speed * Time.deltaTime);
            if (Vector3.Distance(Vector3.zero, rect.anchoredPosition) <= 0.1f)
            {
                break;
            }
            yield return null;
        }
        // Deactivating the object triggers OnDisable, which returns the element to its origin.
        if (isDisable)
        {
            gameObject.SetActive(false);
        }
    }

    public void StartMove()
    {
        StopAllCoroutines();
        StartCoroutine("Move");
    }

    public void Reset()
    {
        StopCoroutine("Move");
        rect.anchoredPosition = origin;
    }

    public void Revert()
    {
        // Stopping every coroutine ends any Move still running, so the two slides never run at the
        // same time.
        StopAllCoroutines();
        StartCoroutine("MoveRevert");
    }
    IEnumerator MoveRevert()
    {
        while (true)
        {
            rect.anchoredPosition = Vector3.Lerp(rect.anchoredPosition, origin, speed * Time.deltaTime);
            if (origin.Equals(rect.anchoredPosition))
            {
                break;
            }
            yield return null;
        }
    }
}
