/*
 * Translates a Text component's authored Korean string, and translates it again on enable and on
 * each language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizingText : MonoBehaviour
{
    Text str;
    string original;

    void Awake()
    {
        str = GetComponent<Text>(); 
        // The authored text is kept as the lookup key, because str.text is overwritten with the
        // translation.
        original = str.text;
        str.text = LanguageMgr.Instance.GetLanguage(original);

        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void OnEnable()
    {
        str.text = LanguageMgr.Instance.GetLanguage(original);
    }

    void ChangeLanguage ()
    {
        str.text = LanguageMgr.Instance.GetLanguage(original);
    }

    void OnDestroy()
    {
        // The event is static, so without this step a destroyed component would still be called.
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
