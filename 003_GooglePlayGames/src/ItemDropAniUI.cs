/*
 * Shows a dropped item as a sprite thrown upward by a 2D physics impulse.
 */
using UnityEngine;

public class ItemDropAniUI : MonoBehaviour
{
    Rigidbody2D rb;
    SpriteRenderer sr;

	void Awake ()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
	}

    /// <summary>
    /// Awake must have run first, since rb and sr are cached there.
    /// </summary>
    public void Init (Sprite s, Vector3 position)
    {
        transform.position = position;
        sr.sprite = s;

        float x = Util.Rand(-0.5f, 0.5f);
        AddForce(new Vector2(x, 1.5f));
	}

    void AddForce (Vector2 v)
    {
        // Scales the launch vector. For example, x 0.2 gives an impulse of (2.2, 16.5).
        v *= 11;
        rb.AddForce(v, ForceMode2D.Impulse);
    }
}
