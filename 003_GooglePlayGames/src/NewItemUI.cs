/*
 * Shows an item's sprite and name in two UI fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewItemUI : MonoBehaviour
{
    public Image image;
    public Text  nameStr;

    public void Set(Sprite s, string _name)
    {
        image.sprite = s;
        nameStr.text = _name;
    }
}
