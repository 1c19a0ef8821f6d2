/*
 * Places a sprite at a world position and launches it upward through its Rigidbody2D, with a
 * random sideways push.
 */
using UnityEngine;

public class ItemGetAniUI : MonoBehaviour
{
    Rigidbody2D rb;
    SpriteRenderer sr;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
    }

    public void Init(Sprite s, Vector3 position)
    {
        transform.position = position;
        sr.sprite = s;

        float x = Util.Rand(-0.5f, 0.5f);
        AddForce(new Vector2(x, 1.5f));
    }

    void AddForce(Vector2 v)
    {
        // For example, a direction of (0.2, 1.5) times 11 gives an impulse of (2.2, 16.5).
        v *= 11;
        rb.AddForce(v, ForceMode2D.Impulse);
    }
}
