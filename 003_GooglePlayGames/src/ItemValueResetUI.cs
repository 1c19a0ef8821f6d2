/*
 * Shows an item's value with its level bonus and the range its value can roll in. It also toggles
 * an effect object that is hidden each time the panel opens and shown on click.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ItemValueResetUI : MonoBehaviour
{
    public Text valueStr;
    public Text rangeStr;
    public GetChaItemUI itemUI;
    public GameObject eff;

    private void Awake()
    {
        Singleton<ScriptMgr>.Instance.LoadItemUpgrade();
    }

    private void OnEnable()
    {
        eff.gameObject.SetActive(false);
    }

    public void OnClicked()
    {
        eff.gameObject.SetActive(true);
    }

    public void Set(ItemInfo _info)
    {
        ItemInfo info = _info;
        itemUI.Set(info, true);

        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
        string vStr = string.Format("{0} (+{1})", info.value.ToString("N0"), info.lv * script.value );
        valueStr.text = vStr;

        if(info.awakening > 0)
        {
            // Awakened items show the range raised by 15% and rounded to the nearest integer; e.g.
            // min 20 gives 23 and max 99 gives (99+1)×1.15 = 115.
            int min = Convert.ToInt32(script.min + (script.min * 15f * 0.01f));
            int max = Convert.ToInt32(script.max + 1 + (script.max + 1) * 15f * 0.01f);
            rangeStr.text = string.Format("({0}~{1})", min, max);
        }
        else
        {
            rangeStr.text = string.Format("({0}~{1})", script.min, script.max + 1);
        }
    }
}
