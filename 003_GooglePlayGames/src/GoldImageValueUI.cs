/*
 * Shows a sprite next to a number formatted by the ToCalcValue extension.
 */
using UnityEngine;

using UnityEngine.UI;

public class GoldImageValueUI : MonoBehaviour
{
    public Image image;
    public Text  valueStr;

    public void Set(Sprite s, int v)
    {
        image.sprite = s;
        valueStr.text = v.ToCalcValue();
    }
}
