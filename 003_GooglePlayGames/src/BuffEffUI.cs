/*
 * Puts the given sprite on the assigned SpriteRenderer when Init is called.
 */
using UnityEngine;

public class BuffEffUI : MonoBehaviour
{
    public SpriteRenderer image;

    public void Init(Sprite s)
    {
        image.sprite = s;
    }
}
