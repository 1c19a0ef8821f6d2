/*
 * Sets the referenced Text's string and color together in one call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTextUI : MonoBehaviour
{
    public Text text;

    public void Set(string value, Color color)
    {
        text.text = value;
        text.color = color;
    }
}
