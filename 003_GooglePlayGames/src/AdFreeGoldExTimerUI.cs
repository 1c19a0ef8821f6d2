/*
 * Offers a timed trade: pay gold units of goldtype and receive exgold units of exgoldtype, with
 * the cooldown kept by the inherited PlayerPrefs timer. OnClicked stops early when the balance is
 * too low, and Reward still pays through Util before granting anything, so the cost is checked
 * twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdFreeGoldExTimerUI : PlayerPrefsTimer {
    public int gold;
    public int exgold;
    public RewardType goldtype;
    public RewardType exgoldtype;

    public Text goldStr;
    public Text exgoldStr;

    protected override void Awake() {
        base.Awake();

        // Both labels are filled once from the inspector values and are not refreshed later.
        goldStr.text = gold.ToString();
        exgoldStr.text = exgold.ToString();
    }

    /// <summary>
    /// Nothing is granted when the payment fails.
    /// </summary>
    protected override void Reward() {
        if (!Util.UseGoldRewardType(gold, goldtype)) {
            return;
        }
        string str = Util.GetRewardName(exgoldtype);
        // The reward name follows the plus sign and the amount comes last; with exgold 50 the text
        // ends in a space and 50.
        string valueStr = string.Format("+{0} {1}", str, exgold);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(valueStr, Color.white);

        Util.GetReward(exgold, exgoldtype);
    }

    public override void OnClicked() {
        // Only GOLD, DIA and TIKET balances are checked; any other goldtype goes straight to the
        // base click handling.
        switch (goldtype) {
            case RewardType.GOLD:
            if (SingletonMonoBehaviour<GameOption>.Instance.gold < gold) {
                    return;
                }
            break;
            case RewardType.DIA:
            if (SingletonMonoBehaviour<GameOption>.Instance.dia < gold) {
                return;
            }
            break;
            case RewardType.TIKET:
            if (SingletonMonoBehaviour<GameOption>.Instance.tiket < gold) {
                return;
            }
            break;
        }
        base.OnClicked();
    }
}
