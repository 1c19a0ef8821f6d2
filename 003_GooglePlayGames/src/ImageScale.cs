/*
 * After the object is enabled, grows it uniformly by speed per frame (not per second) and stops
 * once the x scale reaches scale. Disabling shrinks it back to zero for the next enable.
 */
using UnityEngine;
using System.Collections;

public class ImageScale : MonoBehaviour
{
    public float speed, scale;

    void OnEnable()
    {
        StartCoroutine(Scale());
    }

    IEnumerator Scale()
    {
        while (true)
        {
            transform.localScale += (Vector3.one * speed);
            if (transform.localScale.x >= scale)
            {
                break;
            }
            yield return null;
        }
    }

    void OnDisable()
    {
        transform.localScale = Vector3.zero;
    }
}
