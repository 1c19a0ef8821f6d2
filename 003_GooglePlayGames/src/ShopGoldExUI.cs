/*
 * Exchanges a set amount of one currency for another. A child LockTimerUI, keyed on str and
 * initialized with time, is started after each exchange. Clicks are checked against GameOption's
 * gold, dia or tiket balance before any spend is attempted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGoldExUI : MonoBehaviour
{
    public int gold;
    public int exgold;
    public RewardType goldtype;
    public RewardType exgoldtype;
    public Text goldStr;
    public Text exgoldStr;

    private Button btn;
    protected LockTimerUI timerUI;
    public float time = 20f;
    public string str;

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener( () =>
        {
            OnClicked();
        } );
        timerUI = GetComponentInChildren<LockTimerUI>();
        timerUI.Init( time, str);
    }

    void OnClicked()
    {

        // Only GOLD, DIA and TIKET are checked here; any other type goes straight to
        // UseGoldRewardType.
        switch (goldtype)
        {
            case RewardType.GOLD:
                if (SingletonMonoBehaviour<GameOption>.Instance.gold < gold)
                {
                    return;
                }
                break;
            case RewardType.DIA:
                if( SingletonMonoBehaviour<GameOption>.Instance.dia < gold )
                {
                    return;
                }
                break;
            case RewardType.TIKET:
                if( SingletonMonoBehaviour<GameOption>.Instance.tiket < gold )
                {
                    return;
                }
                break;
        }

        // The spend result is still checked, so a failed spend stops before the timer or the
        // reward.
        if (!Util.UseGoldRewardType( gold, goldtype ))
        {
            return;
        }
        // The lock timer starts only after a successful spend.
        timerUI.OnClicked();
        Reward();
    }

    void Reward()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay( "itemGet" );
        string rewardName = Util.GetRewardName( exgoldtype );
        string str = string.Format("+{0} {1}", rewardName, exgold);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx( str, Color.white );

        // The notice is shown before the currency is granted, so both happen in the same click.
        Util.GetReward( exgold, exgoldtype );
    }

}
