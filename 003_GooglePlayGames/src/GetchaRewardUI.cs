/*
 * Shows a reward sprite and optional name, then hides itself after time seconds; calling Set again
 * restarts that countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetchaRewardUI : MonoBehaviour {
    public Image image;
    public Text nameStr;
    public float time;

    public void Set( Sprite s, string _name = "" ) {
        image.sprite = s;
        if (nameStr != null) {
            nameStr.text = _name;
        }

        CancelInvoke();
        if (time > 0) {
            Invoke("Disable", time);
        }
    }

    void Disable() {
        gameObject.SetActive(false);
    }
}
