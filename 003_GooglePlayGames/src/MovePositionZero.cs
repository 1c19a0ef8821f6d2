/*
 * Moves the object in world space toward its own starting position with the chosen axes set to
 * zero. Awake computes that target and starts a coroutine that eases toward it each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class MovePositionZero : MonoBehaviour
{
    Vector3 dest = new Vector3();

    public bool zerox;
    public bool zeroy;

    public bool zeroz;

    public float speed;

    private void Awake()
    {
        dest = transform.position;
        if(zerox)
        {
            dest.x = 0;
        }
        if (zeroy)
        {
            dest.y = 0;
        }
        if (zeroz)
        {
            dest.z = 0;
        }
        StartMove();
    }

    IEnumerator Move()
    {
        while (true)
        {
            // Each frame covers the fraction speed * deltaTime of the remaining distance, so the
            // motion slows near the target; the loop ends once it is within 0.1 units.
            transform.position = Vector3.Lerp(transform.position, dest, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, dest) <= 0.1f)
            {
                break;
            }
            yield return null;
        }
    }

    void StartMove()
    {
        // Stopping every coroutine first ensures only one Move runs at a time.
        StopAllCoroutines();
        StartCoroutine("Move");
    }
}
