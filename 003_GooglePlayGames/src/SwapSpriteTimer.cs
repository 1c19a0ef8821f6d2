/*
 * Flips a SpriteRenderer between two sprites every time seconds.
 */
using UnityEngine;

public class SwapSpriteTimer : MonoBehaviour {
    SpriteRenderer spriteRenderer;
    Sprite sprite;
    public Sprite image1;
    public Sprite image2;
    int index;
    public float time;
    float max;
    void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // The inspector interval is saved as the reset value before time is counted down.
        max = time;
    }

    void Swap() {
        index++;
        sprite = index % 2 == 0 ? image1 : image2;
        spriteRenderer.sprite = sprite;
    }

    void Init() {
        index = 0;
        sprite = image1;
        spriteRenderer.sprite = sprite;
    }

    public void SetSprite(Sprite s1, Sprite s2) {
        image1 = s1;
        image2 = s2;
        Init();
    }

    void Update() {
        time -= Time.deltaTime;
        if (time <= 0f) {
            // Resets to the full interval and discards any overshoot; with time 0.5, a frame
            // ending at -0.02 restarts at 0.5.
            time = max;
            Swap();
        }
    }
}
