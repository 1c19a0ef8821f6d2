/*
 * Shows one pet's name, model and buff value in a panel, or an empty state. SetCurrPet first
 * clears the panel through Disable, then stores the pet's script and level, fills both texts
 * through ChangeLanguage and shows the model at that level. An index of -1 leaves the panel
 * cleared. ChangeLanguage is also subscribed to the language-change event and rebuilds the texts
 * from the stored script. The name, value and empty fields are each null-checked before use, so
 * any of them may be left unassigned.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetInfoUI : MonoBehaviour
{
    public Image empty;
    public Text nameStr, valueStr;
    public MainPet pet;

    PetScript script;
    int lv;
    // Use this for initialization
    void Awake()
    {
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage()
    {
        // Disable sets script to null, so a panel with no pet ignores language changes.
        if(script == null)
            return;

        if(nameStr != null)
        {
           switch(SingletonMonoBehaviour<LanguageMgr>.Instance.type)
            {
                case LanguageType.JAPANESE:
                nameStr.text = script.nameJap;
                break;
                case LanguageType.ENGLISH:
                nameStr.text = script.nameEng;
                break;
                case LanguageType.KOREAN:
                nameStr.text = script.name;
                break;
            } 
        }

        BuffScript buff = Singleton<ScriptMgr>.Instance.GetBuffScript()[script.buff];

        if(valueStr != null)
        {
            switch(SingletonMonoBehaviour<LanguageMgr>.Instance.type)
            {
                case LanguageType.JAPANESE:
                // Above level 0 the base value gets a green bonus of level times the pet's add
                // value, e.g. value 5, add 2 and level 3 give "5(+6)" inside the template.
                if(lv > 0)
                {
                    string str = string.Format("{0}<color=#00ff00>(+{1})</color>", buff.value, lv * script.add);
                    valueStr.text = string.Format(buff.nameJap, str);
                }
                else
                    valueStr.text = string.Format(buff.nameJap, buff.value);
                break;
                
                case LanguageType.ENGLISH:
                if(lv > 0)
                {
                    string str = string.Format("{0}<color=#00ff00>(+{1})</color>", buff.value, lv * script.add);
                    valueStr.text = string.Format(buff.nameEng, str);
                }
                else
                    valueStr.text = string.Format(buff.nameEng, buff.value);
                break;
                
                case LanguageType.KOREAN:
                if(lv > 0)
                {
                    string str = string.Format("{0}<color=#00ff00>(+{1})</color>", buff.value, lv * script.add);
                    valueStr.text = string.Format(buff.name, str);
                }
                else
                    valueStr.text = string.Format(buff.name, buff.value);
                break;
            }
        }
    }

    public void Disable()
    {
        script = null;
        pet.gameObject.SetActive(false);

        if(nameStr != null)
            nameStr.text = string.Empty;
        
        if(valueStr != null)
            valueStr.text = string.Empty;

        if(empty != null)
            empty.enabled = true;
    }

    public void SetCurrPet(int index, int _lv)
    {
        // Clearing first means the early return for -1 leaves no stale name, value or model
        // behind.
        Disable();
        if(index == -1 )
            return;

        if(empty != null)
            empty.enabled = false;

        script = Singleton<ScriptMgr>.Instance.PetScript[index];
        lv = _lv;
		ChangeLanguage();
        pet.gameObject.SetActive(true);
        pet.Set(index, lv);
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
