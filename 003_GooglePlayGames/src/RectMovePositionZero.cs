/*
 * Eases a UI element's localPosition from its starting point toward the same x and y with z set to
 * zero. The move starts only through StartMove; disabling the object or calling Reset snaps it
 * back to the starting point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RectMovePositionZero : MonoBehaviour
{
    RectTransform rect;

    public float speed;

    private Vector3 origin;
    private Vector3 dest;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        origin = rect.localPosition;
        dest = origin;
        // Only z is cleared; for example, an origin of (10, 20, -5) gives a target of (10, 20, 0).
        dest.z = 0;
    }

    private void OnDisable()
    {
        StopCoroutine("Move");
        rect.localPosition = origin;
    }
    IEnumerator Move()
    {
        while (true)
        {
            rect.localPosition = Vector3.Lerp(rect.localPosition, dest, speed * Time.deltaTime);
            if (Vector3.Distance(Vector3.zero, rect.localPosition) <= 0.1f)
            {
                break;
            }
            yield return null;
        }   
    }

    public void StartMove()
    {
        StopAllCoroutines();
        // Stopping every coroutine first keeps two Move loops from running at once.
        StartCoroutine("Move");
    }

    public void Reset()
    {
        StopCoroutine("Move");
        rect.localPosition = origin;
    }
}
