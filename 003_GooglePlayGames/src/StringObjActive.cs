/*
 * Keeps the object active only if the stored string's emptiness matches isNull. It can also mark
 * the key so that later enables see it set.
 */
using UnityEngine;

public class StringObjActive : MonoBehaviour {
    public string str;
    public bool isNull;
    public bool isSave;

    void OnEnable() {
        string value = PlayerPrefs.GetString(str);
        gameObject.SetActive(string.IsNullOrEmpty(value) == isNull);
        if (isSave) {
            PlayerPrefs.SetString(str, "COMPLETE");
            PlayerPrefs.Save();
        }
    }
}
