/*
 * Works like SwapImage but with sprite fields, and it wires its own Button if one is present. Each
 * OnClicked advances an index whose parity picks the sprite, preferring the Image over the
 * SpriteRenderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwapSprite : MonoBehaviour {
    Image image;
    SpriteRenderer spriteRenderer;
    Sprite sprite;
    public Sprite image1;
    public Sprite image2;
    int index;
    Button btn;

    void Awake() {
        image = GetComponent<Image>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        btn = GetComponent<Button>();
        if (btn != null) {
            btn.onClick.AddListener(() => { OnClicked(); });
        }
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
        sprite = index % 2 == 0 ? image1 : image2;
    }

    public void Init(int _index = 0) {
        index = _index;
        // Init(0) shows image1 and the next click shows image2; an odd start shows image1 and the
        // next click shows image1 again.
        sprite = image1;
        if (image) {
            image.sprite = sprite;
        }
        else if (spriteRenderer) {
            spriteRenderer.sprite = sprite;
        }
    }
}
