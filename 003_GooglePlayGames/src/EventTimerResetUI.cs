/*
 * Sells an event timer reset for dia. A click checks the remaining reset count and the balance,
 * then asks UpdateDB to perform the reset. Its callback charges the price, closes the panel,
 * resets the timer through MainUI and uses up one reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventTimerResetUI : MonoBehaviour
{
    public Text goldStr;
    public Button btn;
    public Text enterStr;

    /// <summary>
    /// Price of one reset; despite the name, it is compared with and taken from dia.
    /// </summary>
    private int gold = 1000;

    void Awake()
    {
        goldStr.text = gold.ToString();

        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnEnable()
    {
        // The remaining resets are read only when the panel opens, so the label is not refreshed
        // while the panel stays open.
        enterStr.text = string.Format("{0} {1}/{2}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("초기화 횟수"), SingletonMonoBehaviour<GameOption>.Instance.GetCurrEventEnter(), Define.MAX_EVENT_ENTER);
    }

    void Active()
    {
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("시간이 초기화되었습니다!"), Color.white);
        SingletonMonoBehaviour<GameOption>.Instance.AddDia(-gold);
        gameObject.SetActive(false);

        SingletonMonoBehaviour<MainUI>.Instance.EventTimerReset();
        SingletonMonoBehaviour<GameOption>.Instance.UseEventEnter();
    }

    void OnClicked()
    {
        // Zero or negative remaining resets end the click without any message.
        if(SingletonMonoBehaviour<GameOption>.Instance.GetCurrEventEnter() <= 0)
        {
            return;
        }

        if (SingletonMonoBehaviour<GameOption>.Instance.dia < gold) return;

        SingletonMonoBehaviour<UpdateDB>.Instance.EventTimerReset(Active);
    }
}
