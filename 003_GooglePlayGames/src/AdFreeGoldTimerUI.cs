/*
 * Grants a growing amount of one reward type each time its PlayerPrefs cooldown pays out. The
 * amount is script.gold plus script.add for each earlier claim, with the claim count kept per
 * reward type and capped at script.max.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdFreeGoldTimerUI : PlayerPrefsTimer {
    public Text goldStr;
    AdFreeGoldTimerScript script;
    public Image image;
    public Text nameStr;

    /// <summary>
    /// Must run before Reward, which reads script. The cooldown is kept per reward type.
    /// </summary>
    public void Init(AdFreeGoldTimerScript _script) {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        nameStr.text = script.name;
        // With gold 100, add 20 and two stored claims the label reads + 140.
        goldStr.text = string.Format("+ {0}", script.gold + PlayerPrefs.GetInt("AdFreeGoldTimerUI" + script.type) * script.add);
        str = string.Format("AdFreeGoldTimerUI_TIME{0}", script.type);
        timerUI.Init(time, str);
    }

    protected override void Reward() {        
        int saveCount = PlayerPrefs.GetInt("AdFreeGoldTimerUI" + script.type);
        int gold = script.gold + (saveCount) * script.add;
         
        string str = string.Empty;
        Util.GetReward(gold, script.type);
        str = string.Format("{0} +{1}", Util.GetRewardName(script.type), gold);
        Color color = Util.GetRewardColor(script.type);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str, color);

        // Once saveCount reaches max it stops rising, so every later reward stays at gold plus max
        // times add.
        if (saveCount < script.max) {
            PlayerPrefs.SetInt("AdFreeGoldTimerUI" + script.type, ++saveCount);
            PlayerPrefs.Save();
        }
        // Recomputed with the new count so the label shows the next reward, e.g. 160 after the 140
        // grant above.
        gold = script.gold + saveCount * script.add;
        goldStr.text = string.Format("+ {0}", gold);
    }
}
