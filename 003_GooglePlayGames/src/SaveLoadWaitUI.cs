/*
 * Shows a given string in a wait panel's text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveLoadWaitUI : MonoBehaviour
{
    public Text str;

    public void Set(string s)
    {
        str.text = s;
    }
}
