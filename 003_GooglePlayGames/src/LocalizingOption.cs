/*
 * Applies a language picked from a dropdown, using the option index as the LanguageType value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizingOption : MonoBehaviour
{ 
    bool isDropdown = false;
    Dropdown dropdown;

    void Awake()
    {
        if (isDropdown)
        {
            dropdown = GetComponent<Dropdown>();

            dropdown.onValueChanged.AddListener((int v) =>
            {
                OnLanguageChanged(v);
            });
        }
    }
	 
    /// <summary>
    /// Option index n is cast to the LanguageType with value n, so the options must be listed in
    /// enum order. Choosing a non-Korean language reloads the translation script first.
    /// </summary>
    public void OnLanguageChanged (int value)
    {
		LanguageType langType = (LanguageType)value;
		if (langType != LanguageType.KOREAN) 
		{
			ScriptMgr.Instance.LoadLanguage ();
		}
    
        LanguageMgr.Instance.ChangeType((LanguageType)value);
    }
}
