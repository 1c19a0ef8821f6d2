/*
 * Repaints the attached Image with a random fully opaque color every time seconds, starting after
 * the same delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRandColorUI : MonoBehaviour
{
    private Image image;
    public float time;

    // Awake
    void Awake()
    {
        image = GetComponent<Image>();

        // time is read only once here, so changing it later does not alter the interval.
        InvokeRepeating("ChangeColor", time, time);
    }

    // 색 변경
    void ChangeColor()
    {
        image.color = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
    }
}
