/*
 * Shows a newly hatched pet. Set looks up the pet's script and its buff and fills the name in the
 * current language. It formats the buff value into the localized buff template, draws the pet at
 * form 0 and plays the fanfare.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetGetchaUI : MonoBehaviour
{
    public Text nameStr, valueStr;
    public MainPet mainpet;

    public void Set (int index)
    {
        PetScript script = Singleton<ScriptMgr>.Instance.PetScript[index];
        BuffScript buff = Singleton<ScriptMgr>.Instance.GetBuffScript()[script.buff];

		switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
		{
			case LanguageType.JAPANESE:
                nameStr.text = script.nameJap;
				valueStr.text = string.Format(buff.nameJap, buff.value);
				break;
			case LanguageType.ENGLISH:
                nameStr.text = script.nameEng;
                valueStr.text = string.Format(buff.nameEng, buff.value);
				break;
			case LanguageType.KOREAN:
                nameStr.text = script.name;
				valueStr.text = string.Format(buff.name, buff.value);
				break;
		}
		mainpet.Set(index, 0);
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Fanfare");
    }
}
