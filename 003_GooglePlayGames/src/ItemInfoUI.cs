/*
 * Fills an item detail popup with the item icon, a main stat line with its bonuses, and one line
 * per set bonus. Three public entry points choose the mode. Owned inventory items get the action
 * buttons and a lock toggle. Equipped items get the buttons and a green highlight on the reached
 * set bonus. Items given only by script data hide every button and show value ranges. Both SetInfo
 * overloads read tables through ScriptMgr and build text with the Util helpers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ItemInfoUI : MonoBehaviour
{
    public GetChaItemUI itemUI;
    public Text         valueStr;
    public Text[]       setStr;
    public GameObject   btnPanel;
    public ItemInfoBtnUI infoBtnUI;
    public InvenLockUI  lockBtn;

    void Awake()
    {
        infoBtnUI.SetParent(gameObject);
    }

    void OnLock()
    {
        AudioMgr.Instance.OnButtonClicked();
    }

    public void SetInvenInfo(ItemInfo info)
    {
        btnPanel.gameObject.SetActive(true);
        SetInfo(info);
        infoBtnUI.gameObject.SetActive(true);
        infoBtnUI.SetInven(info);
        // The lock toggle appears only for ratings whose enum value is above 0, and synthesis is
        // offered only while the item is unlocked.
        lockBtn.gameObject.SetActive((int)info.rating > 0);
        lockBtn.Init(info, infoBtnUI);
        infoBtnUI.SetSynthesis(info.isLock == false);
    }

    /// <summary>
    /// For items known only from script data, the buttons and the lock toggle are hidden, and the
    /// text shows ranges rather than a rolled value.
    /// </summary>
    public void SetItemInfo( ItemScript _script, ItemParts _parts, ItemRating _rating, int awaking )
    {
        btnPanel.gameObject.SetActive(false);
		SetInfo( _script, _parts, _rating, awaking );
        infoBtnUI.gameObject.SetActive(false);
        lockBtn.gameObject.SetActive(false);
    }

    public void SetEquipItemInfo(ItemInfo info)
    {
        btnPanel.gameObject.SetActive(true);
        // Passing checkSet true makes SetInfo colour the reached set-bonus line green.
        SetInfo(info, true);
        infoBtnUI.gameObject.SetActive(true);
        infoBtnUI.SetEquip(info);
		lockBtn.gameObject.SetActive( false );
    }

    void SetInfo(ItemInfo info, bool checkSet = false)
    {
        // Every set line is cleared first, so lines past this item's set list stay blank, and
        // accessories, which return early, show none.
        Array.ForEach(setStr, (a)=> a.text = string.Empty);

        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem( info.parts, info.rating, info.index);
        itemUI.Set( script, info.parts, info.rating, info.awakening, 0, true);
        AbilityType type = script.type;
        // Necklaces and rings show the stored value alone. When lv is above 0, a red line adds the
        // extra option type that GetAcceAddOption picks, with lv itself as the amount: lv 3 shows
        // that ability plus 3.
        if( info.parts == ItemParts.NECK || info.parts == ItemParts.RING )
		{
            string v = string.Format("{0}", info.value.ToString("N0"));
            string s = string.Format("{0} {1}{2}", Util.GetAbilityName(type), v, Util.GetAbilitySuffix(type));
            valueStr.text = s;
            if( info.lv > 0 ) {
                AbilityType addType = Util.GetAcceAddOption( info.parts );
                string addS = string.Format("\n<color=#ff0000>{0} {1}{2}</color>", Util.GetAbilityName(addType), info.lv, Util.GetAbilitySuffix(addType));
                valueStr.text = s + addS;
            }
		}
		else
		{
            // Other parts show the rolled value and, in green, the level bonus, which is lv times
            // the script's per-level value: lv 3 with value 10 shows (+30).
            string v = string.Format("{0} <color=#00ff00>(+{1})</color>", info.value.ToString("N0"), (info.lv * script.value));
            string s = string.Format("{0} {1}{2}", Util.GetAbilityName(type), v, Util.GetAbilitySuffix(type));
            valueStr.text = s;
		}


        // add1 and add2 index ItemAddAbilityScript. A negative index means no extra option; any
        // other index appends a red line.
        if (info.add1 >= 0)
        {
            AbilityScript a1 = Singleton<ScriptMgr>.Instance.ItemAddAbilityScript[info.add1];
            string s1 = string.Format("\n<color=#ff0000>{0} {1}{2}</color>", Util.GetAbilityName(a1.type), a1.value, Util.GetAbilitySuffix(a1.type));
            valueStr.text += s1;
        }


        if (info.add2 >= 0)
        {
            AbilityScript a2 = Singleton<ScriptMgr>.Instance.ItemAddAbilityScript[info.add2];
            string s2 = string.Format("\n<color=#ff0000>{0} {1}{2}</color>", Util.GetAbilityName(a2.type), a2.value, Util.GetAbilitySuffix(a2.type));
            valueStr.text += s2;
        }

		// Accessories have no set bonuses, so the method stops here.
		if( info.parts == ItemParts.NECK || info.parts == ItemParts.RING ) 
			return;

        List<SetAbilityScript> list = Singleton<ScriptMgr>.Instance.GetItemSet(info.rating, script.index);
        // Entry i writes setStr[i], so setStr must hold at least as many Text slots as the set
        // list has entries.
        for (int i=0;i<list.Count;++i)
        {
            SetAbilityScript s = list[i];

            float v = s.value;

            switch (s.type)
            {
                case ItemSetType.ABILITY:
                    {
                        string str = Util.GetSetAbilityName(s.ability, v);
                        setStr[i].text = str;
                    }
                    break;
                case ItemSetType.BUFF:
                    {
                        BuffScript buffScript = Singleton<ScriptMgr>.Instance.GetBuffScript()[s.buff];
                        string txt = string.Format("{0} <color=#ffff00>({1}%)</color>", buffScript.name, s.percent);
                        // The first format already uses the base name, so only English replaces it
                        // with nameEng, and every other language keeps the base name.
                        switch( SingletonMonoBehaviour<LanguageMgr>.Instance.type ) 
                        {
                            case LanguageType.KOREAN: 
                            case LanguageType.JAPANESE:
                            {
                                txt = string.Format("{0} <color=#ffff00>({1}%)</color>", buffScript.name, s.percent);
                            }break;
                            case LanguageType.ENGLISH:
                            {
                                txt = string.Format("{0} <color=#ffff00>({1}%)</color>", buffScript.nameEng, s.percent);
                            }break;
                        }

                        // The composed text is then used as a format string. A {0} inside the buff
                        // name receives the stun time for STUN buffs and the buff value for all
                        // other types, and text without a placeholder stays unchanged.
                        switch (buffScript.type)
                        {
                            case BuffType.STUN:
                                {
                                    txt = string.Format(txt, buffScript.time);
                                }
                                break;
                            default:
                                {
                                    txt = string.Format(txt, buffScript.value);
                                }
                                break;
                        }

                        setStr[i].text = txt;
                    }
                    break;
            }
        }

        // Colours are reset after the text is written, so a highlight from an earlier item does
        // not carry over.
        Array.ForEach(setStr, (a)=> a.color = Color.white);
		if( checkSet ) {
			// The set count picks the line to highlight: a count of 2 turns setStr[1] green, and 0
			// or less highlights nothing.
			int setCount = SingletonMonoBehaviour<InvenMgr>.Instance.GetSetCount(script.index, info.rating);
			if(setCount > 0) {
				setStr[setCount - 1].color = Color.green;
			}
		}
    }

    void SetInfo( ItemScript _script, ItemParts _parts, ItemRating _rating, int awaking )
    {
        Array.ForEach(setStr, (a)=> a.text = string.Empty);
        // The awakening int is cast to the enum only to test for LEGEND.
        ItemAwakeningType awakeType = (ItemAwakeningType)awaking;
        itemUI.Set( _script, _parts, _rating, awaking, 0, true);
        AbilityType type = _script.type;
        // The default text is the min~max range, such as 100~150.
        string s = string.Format("{0}~{1}", _script.min.ToString("N0"), _script.max.ToString("N0") );
        // Accessories show only max. A LEGEND accessory adds 15%, rounded to the nearest integer
        // by Convert.ToInt32, so max 200 shows 230.
        if( _parts == ItemParts.NECK || _parts == ItemParts.RING ) {
            s = string.Format("{0}", _script.max.ToString("N0") );
            if( awakeType == ItemAwakeningType.LEGEND) {
                int max = Convert.ToInt32(_script.max + (_script.max * 15f * 0.01f));
                s = string.Format("{0}", max.ToString("N0"));
            }
        }
        string s2 = string.Format("{0} {1}{2}", Util.GetAbilityName(type), s, Util.GetAbilitySuffix(type));
        // A LEGEND non-accessory shows a single value: max plus the level bonus at
        // Define.MAX_ITEM_LV, then 15% more. If that sum is 140, 21 is added for 161.
        if( awakeType == ItemAwakeningType.LEGEND && _parts != ItemParts.NECK && _parts != ItemParts.RING) {
            int max = Convert.ToInt32(_script.max + (Define.MAX_ITEM_LV * _script.value));
            max += Convert.ToInt32(max * 15 * 0.01f);
            s2 = string.Format("{0} {1}{2}", Util.GetAbilityName(type), max, Util.GetAbilitySuffix(type));
        }
        valueStr.text = s2;

        // As in the other overload, accessories get no set lines.
        if( _parts == ItemParts.NECK || _parts == ItemParts.RING ) 
            return;

        List<SetAbilityScript> list = Singleton<ScriptMgr>.Instance.GetItemSet( _rating, _script.index);
        for (int i=0;i<list.Count;++i)
        {
            SetAbilityScript setAbility = list[i];

            float v = setAbility.value;

            switch (setAbility.type)
            {
                case ItemSetType.ABILITY:
                    {
                        string str = Util.GetSetAbilityName(setAbility.ability, v);
                        setStr[i].text = str;
                    }
                    break;
                case ItemSetType.BUFF:
                    {
                        BuffScript buffScript = Singleton<ScriptMgr>.Instance.GetBuffScript()[setAbility.buff];
                        string txt = string.Format("{0} <color=#ffff00>({1}%)</color>", buffScript.name, setAbility.percent);
                        switch( SingletonMonoBehaviour<LanguageMgr>.Instance.type ) 
                        {
                            case LanguageType.KOREAN: 
                            case LanguageType.JAPANESE:
                            {
                                txt = string.Format("{0} <color=#ffff00>({1}%)</color>", buffScript.name, setAbility.percent);
                            }break;
                            case LanguageType.ENGLISH:
                            {
                                txt = string.Format("{0} <color=#ffff00>({1}%)</color>", buffScript.nameEng, setAbility.percent);
                            }break;
                        }

                        switch (buffScript.type)
                        {
                            case BuffType.STUN:
                                {
                                    txt = string.Format(txt, buffScript.time);
                                }
                                break;
                            default:
                                {
                                    txt = string.Format(txt, buffScript.value);
                                }
                                break;
                        }

                        setStr[i].text = txt;
                    }
                    break;
            }
        }

        // Colours reset to white, and this overload has no highlight step after the reset.
        Array.ForEach(setStr, (a)=> a.color = Color.white);
    }
}
