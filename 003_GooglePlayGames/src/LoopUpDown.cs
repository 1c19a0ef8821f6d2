/*
 * Moves the object up and down in a loop: once the object is enabled and delay seconds have
 * passed, a coroutine shifts localPosition by speed units per second and flips direction each time
 * curr counts down from max to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoopUpDown : MonoBehaviour
{
    private float curr;
    public float max;
    public float speed;
    private int multi = 1;
    public float delay;

    private void Awake()
    {
        curr = max;
    }

    void StartUpDown()
    {
        // The check stops the loop from starting if the object was turned off during the delay.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine("UpDown");
        }
    }
    void OnEnable()
    {
        Invoke("StartUpDown", delay);
    }

    void OnDisable()
    {
        StopCoroutine("UpDown");
    }

    IEnumerator UpDown()
    {
        while (true)
        {
            // Each leg lasts max / speed seconds and covers max units; for example, max 2 and
            // speed 1 give two seconds and two units per leg, moving up first.
            curr = curr - speed * Time.deltaTime;
            if (curr <= 0)
            {
                curr = max;
                multi = multi * (-1);
            }
            transform.localPosition = transform.localPosition + Vector3.up * multi * speed * Time.deltaTime;
            yield return null;
        }
    }
}
