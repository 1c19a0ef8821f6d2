/*
 * Fills three text fields with the player's health, attack and defense and with the abilities of
 * the equipped neck and ring items. Set runs whenever the panel is enabled. It is also public so
 * other UI can refresh the panel after equipment changes. Each slot's text is cleared first, so an
 * empty slot shows nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvenInfoMgrUI : SingletonMonoBehaviour<InvenInfoMgrUI>
{
    public Text valueStr;
    public Text valueNeckStr;
    public Text valueRingStr;

    // 이놔블
    void OnEnable()
    {
        Set();
    }

    // 셋
    public void Set()
    {
        Player player = SingletonMonoBehaviour<MainUI>.Instance.player;
        ItemInfo[] equips = SingletonMonoBehaviour<InvenMgr>.Instance.equips;

        valueNeckStr.text = string.Empty;
        ItemInfo info = equips[(int)ItemParts.NECK];
        // An index of -1 marks an empty slot, so the item script lookup is skipped.
        if (info.index != -1)
        {
            ItemScript item = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);

            float value = info.value;
            // Text is the ability name, a space, the value rounded by N0, then the suffix with no
            // space; under an en-US culture, 1234.6 becomes 1,235.
            string s = string.Format("{0} {1}{2}", Util.GetAbilityName(item.type), value.ToString("N0"), Util.GetAbilitySuffix(item.type));
            valueNeckStr.text = s;
        }

        valueRingStr.text = string.Empty;
        info = equips[(int)ItemParts.RING];
        if (info.index != -1)
        {
            ItemScript item = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);

            float value = info.value;
            string s = string.Format("{0} {1}{2}", Util.GetAbilityName(item.type), value.ToString("N0"), Util.GetAbilitySuffix(item.type));
            valueRingStr.text = s;
        }

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        // AppendLine puts health, attack and defense on separate rows; each label is looked up
        // through LanguageMgr by its key.
        string str = string.Format("{0} {1}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("체력"), player.maxHp.ToString("N0"));
        stringBuilder.AppendLine(str);
        str = string.Format("{0} {1}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격력"), player.GetTotalAtt().ToString("N0"));
        stringBuilder.AppendLine(str);
        str = string.Format("{0} {1}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("방어력"), player.GetTotalDef().ToString("N0"));
        stringBuilder.AppendLine(str);

        valueStr.text = stringBuilder.ToString();        
    }
}
