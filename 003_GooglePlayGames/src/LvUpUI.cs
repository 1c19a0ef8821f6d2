/*
 * Level-up popup that lists the ticket, gold and diamond rewards for the levels gained and offers
 * a rewarded ad that grants them once more.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvUpUI : MonoBehaviour
{
    public Text lvStr;
    public Text[] rewards;
    public Text maxlvStr;
    public Text maxPanelitylvStr;

    public Button adbtn;
    int adpercent = 0;
    int uplv;

    private void Awake()
    {
        adbtn.onClick.AddListener(() => { OnAd(); });
    }

    void OnAd()
    {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() =>
        {
            adpercent = 2;
            adbtn.gameObject.SetActive(false);

            // LvMgr.LvUP grants the same row times the levels gained, so the ad grants it a second
            // time and the text shows the doubled total; e.g. uplv 2 with a gold row of 100 grants
            // 200 again and shows x400.
            LvRewardScript script = Singleton<ScriptMgr>.Instance.GetLvRewardScript()[0];
            SingletonMonoBehaviour<GameOption>.Instance.AddTiket(script.tiket * uplv);
            SingletonMonoBehaviour<GameOption>.Instance.AddGold(script.gold * uplv);
            SingletonMonoBehaviour<GameOption>.Instance.AddDia(script.dia * uplv);
            rewards[0].text = string.Format("x{0}", script.tiket * uplv * adpercent);
            rewards[1].text = string.Format("x{0}", script.gold * uplv * adpercent);
            rewards[2].text = string.Format("x{0}", script.dia * uplv * adpercent);

        });
    }

    private void OnEnable()
    {
        // Each opening resets the ad bonus and shows the button again, since the ad callback hides
        // it.
        adpercent = 0;
        adbtn.gameObject.SetActive(true);
        SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffDefine.ConfettiBlast);
    }

    public void Set(int _uplv)
    {
        uplv = _uplv;
        int lv = Singleton<LvMgr>.Instance.lv;
        lvStr.text = lv.ToString();

        LvRewardScript script = Singleton<ScriptMgr>.Instance.GetLvRewardScript()[0];
        rewards[0].text = string.Format("x{0}", script.tiket * uplv);
        rewards[1].text = string.Format("x{0}", script.gold * uplv);
        rewards[2].text = string.Format("x{0}", script.dia * uplv);
    }
}
