/*
 * Alternates the sprite on its own Image, or else its SpriteRenderer, between the sprites of two
 * other Images on each OnClicked call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwapImage : MonoBehaviour {
    Image image;
    SpriteRenderer spriteRenderer;
    Sprite sprite;
    public Image image1;
    public Image image2;
    int index;

    void Awake() {
        image = GetComponent<Image>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void OnClicked() {
        Swap();
        if (image) {
            image.sprite = sprite;
        }
        else if (spriteRenderer) {
            spriteRenderer.sprite = sprite;
        }
    }

    void Swap() {
        index++;
        // Odd counts show image2 and even counts show image1.
        sprite = index % 2 == 0 ? image1.sprite : image2.sprite;
    }

    public void Init(int _index = 0) {
        index = _index;
        // image1 is shown whatever the index, so Init(1) followed by a click shows image1 again.
        sprite = image1.sprite;
        if (image) {
            image.sprite = sprite;
        }
        else if (spriteRenderer) {
            spriteRenderer.sprite = sprite;
        }
    }
}
