/*
 * Fills two parallel text columns with a character's stats: localized labels in nameStr and
 * formatted values in valueStr, one line per stat, in the same order. Values use N0 number
 * formatting. The first four stats also carry a green bonus percent derived from the level. The
 * method only reads from the character and writes nothing back.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class InvenMoreInfoMgrUI : MonoBehaviour
{
    public Text nameStr;
    public Text valueStr;
    
    public void Set(BaseCharacter target, int lv)
    {
        // Integer division gives one percent per full five levels: lv 12 gives 2, shown as (+2%);
        // lv 0 to 4 gives 0, and the suffix is skipped.
        int percentage = lv / 5;
        StringBuilder text = new StringBuilder();
        StringBuilder value = new StringBuilder();
        // Each step adds a label to one builder and its value to the other, which keeps the rows
        // aligned; a new stat needs a line in both.
        text.AppendLine(LanguageMgr.Instance.GetLanguage("체력"));

        // Health, attack and defense come from maxHp and the total getters. The bonus suffix uses
        // Unity rich-text color tags, which only render if rich text is on for valueStr.
        string status = string.Format("{0}", target.maxHp.ToString("N0"));
        if(0 < percentage)
        {
            status = string.Format("{0} <color=#00ff00>(+{1}%)</color>", status, percentage);
        }
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("공격력"));
        status = string.Format("{0}", target.GetTotalAtt().ToString("N0"));
        if (0 < percentage)
        {
            status = string.Format("{0} <color=#00ff00>(+{1}%)</color>", status, percentage);
        }
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("방어력"));
        status = string.Format("{0}", target.GetTotalDef().ToString("N0"));
        if (0 < percentage)
        {
            status = string.Format("{0} <color=#00ff00>(+{1}%)</color>", status, percentage);
        }
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("치명타"));
        // Crit values get a trailing percent sign, and crit is the last stat that gets the level
        // bonus.
        status = string.Format("{0}%", target.info.cri.ToString("N0"));
        if (0 < percentage)
        {
            status = string.Format("{0} <color=#00ff00>(+{1}%)</color>", status, percentage);
        }
        value.AppendLine(status);

        // From here on, each stat shows only its raw percent, with no level bonus.
        text.AppendLine(LanguageMgr.Instance.GetLanguage("치명타 확률"));
        status = string.Format("{0}%", target.info.crichance.ToString("N0"));
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("골드 획득"));
        status = string.Format("{0}%", target.info.gold.ToString("N0"));
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("관통"));
        status = string.Format("{0}%", target.info.penetrate.ToString("N0"));
        value.AppendLine(status);


        text.AppendLine(LanguageMgr.Instance.GetLanguage("회피"));
        status = string.Format("{0}%", target.info.avoid.ToString("N0"));
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("공격속도"));
        // The last four stats are read from addinfo rather than info.
        status = string.Format("{0}%", target.addinfo.attspd.ToString("N0"));
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("더블공격"));
        status = string.Format("{0}%", target.addinfo.doubleAtt.ToString("N0"));
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("반격"));
        status = string.Format("{0}%", target.addinfo.counter.ToString("N0"));
        value.AppendLine(status);

        text.AppendLine(LanguageMgr.Instance.GetLanguage("경직 내성"));
        status = string.Format("{0}%", target.addinfo.stun_tolerance.ToString("N0"));
        value.AppendLine(status);

        // Both texts are replaced whole on each call.
        nameStr.text = text.ToString();
        valueStr.text = value.ToString();
    }
}
