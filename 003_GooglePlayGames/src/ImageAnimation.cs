using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays sprites on this object's Image, one frame every time seconds, looping while active.
/// DeActive stops it back on the first frame.
/// </summary>
public class ImageAnimation : MonoBehaviour
{
    public Sprite[] sprites;
    public float time = 0.1f;

    Image image;
    bool isPlay;
    int index;
    float t;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    public void Active()
    {
        isPlay = true;
        index = 0;
        t = 0;
    }

    public void DeActive()
    {
        isPlay = false;
        index = 0;
        if (sprites.Length > 0)
        {
            image.sprite = sprites[0];
        }
    }

    void Update()
    {
        if (!isPlay || sprites.Length == 0)
            return;

        t += Time.deltaTime;
        if (t < time)
            return;
        t = 0;
        index = (index + 1) % sprites.Length;
        image.sprite = sprites[index];
    }
}
