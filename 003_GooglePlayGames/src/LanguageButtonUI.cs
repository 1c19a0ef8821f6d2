/*
 * Switches the game language from a button whose argument is a LanguageType name. For a non-Korean
 * language, the translation script is loaded before the change is announced.
 */
using UnityEngine;
using System;

public class LanguageButtonUI : MonoBehaviour 
{
    public void Change(string type)
    {
        // The argument must match an enum name exactly, or Enum.Parse throws.
        LanguageType languageType = (LanguageType)Enum.Parse(typeof(LanguageType), type);
        if (languageType != LanguageType.KOREAN)
        {
            ScriptMgr.Instance.LoadLanguage();
        }
        LanguageMgr.Instance.ChangeType(languageType);
    }
}
