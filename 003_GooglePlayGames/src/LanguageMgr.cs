/*
 * Holds the current language and translates Korean source strings through a table built from
 * ScriptMgr's language script. The choice is saved to PlayerPrefs, and every change raises the
 * static OnChangeLanguage event that localized UI subscribes to. InitType picks the starting
 * language. Init must run after the script has loaded; until then GetLanguage returns its key
 * unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LanguageMgr : SingletonMonoBehaviour<LanguageMgr>
{
    public delegate void OnChangeType ();
    /// <summary>
    /// The event is static, so subscribers stay attached beyond their scene unless they
    /// unsubscribe.
    /// </summary>
    public static event OnChangeType OnChangeLanguage;


    public LanguageType type;

    Dictionary<string, LanguageScript> languageMap = new Dictionary<string, LanguageScript>();

    void Awake()
    {
        GameObject.DontDestroyOnLoad(this);

        // An empty handler keeps the event non-null, so ChangeType can raise it without a null
        // check.
        OnChangeLanguage = delegate {};
    }

    public void Clear ()
    {
        // Drops every subscriber, including LocalizingText instances that are still alive.
        OnChangeLanguage = delegate {};
    }

    public void InitType ()
    {
        string type = PlayerPrefs.GetString("LANGUAGE_TYPE");
        if (!string.IsNullOrEmpty(type))
        {
            this.type = (LanguageType)Enum.Parse(typeof(LanguageType), type);
        }
        else
        {
			// With no saved choice, only Korean devices default to Korean; all others start in
			// English.
			switch (Application.systemLanguage)
			{
       		 	case SystemLanguage.Korean:
                    this.type = LanguageType.KOREAN;
                    break;

                default:
                    this.type = LanguageType.ENGLISH;
                    break;


			}
        }

        ChangeType(this.type);
    }

    public void Init ()
    {
        languageMap.Clear();
        var list = ScriptMgr.Instance.LanguageScript;
        for (int i = 0; i < list.Count; i++)
        {
            // The table is keyed by the Korean text. For duplicate keys, the first entry wins.
            if (!languageMap.ContainsKey(list[i].korean))
            {
                languageMap.Add(list[i].korean, list[i]);
            }
        }
    }

    public void ChangeType (LanguageType _type)
    {
        this.type = _type;

		PlayerPrefs.SetString("LANGUAGE_TYPE", this.type.ToString());
		PlayerPrefs.Save();

        OnChangeLanguage();
    }

    /// <summary>
    /// A missing key, or a language with no case below, returns the key itself, which is the Korean
    /// text.
    /// </summary>
    public string GetLanguage(string key)
    {
        if (!languageMap.ContainsKey(key))
        {
            return key;
        }

        switch (this.type)
        {
            case LanguageType.KOREAN:
                return languageMap[key].korean;
 
            case LanguageType.ENGLISH:
                return languageMap[key].english;

            case LanguageType.JAPANESE:
                return languageMap[key].japanese;

            default:
                return key;
        }
    }
}
