/*
 * Shows a relic's image, localized name, bonus text and button strip. The one-argument Set hides
 * the buttons, and the two-argument Set runs it and then shows them with the given equipped flag.
 * Awake hands the panel's own object to the buttons so they can close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicsInfoUI : MonoBehaviour
{	
	public Image image;
	public Text	 nameStr, valueStr;
	public RelicsInfoBtnUI infoBtnUI;

	void Awake()
	{
		infoBtnUI.SetParent(gameObject);
	}

	public void Set(ItemInfo info)
	{	
		MakingItemScript makingscript = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[info.index];
		image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(makingscript.image, SpritesType.SPRITES);
		RelicsScript script = Singleton<ScriptMgr>.Instance.GetRelicsScript()[info.index];
		switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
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
		// The bonus scales from 1x at level 0, e.g. a script value of 5 shows 5 at level 0 and 20
		// at level 3, formatted N0 with group separators and no decimals.
		float value = (info.lv + 1) * script.value;
		valueStr.text = string.Format("+{0} {1}{2}", Util.GetAbilityName(script.type), value.ToString("N0"), Util.GetAbilitySuffix(script.type));
		SetInfoBtnUI(false, info);
	}
	
	void SetInfoBtnUI(bool active, ItemInfo info, bool isEquip = true)
	{
		infoBtnUI.gameObject.SetActive(active);
		infoBtnUI.Init(info, isEquip);
	}

	public void Set(ItemInfo info, bool isEquip)
	{
		Set(info);
		SetInfoBtnUI(true, info, isEquip);
	}
}
