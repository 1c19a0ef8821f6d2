using UnityEngine;
using System;

public class LanguageButtonUI : MonoBehaviour 
{
    public void Change(string type)
    {
        LanguageType languageType = (LanguageType)Enum.Parse(typeof(LanguageType), type);
        LanguageMgr.Instance.ChangeType(languageType);
    }
}
