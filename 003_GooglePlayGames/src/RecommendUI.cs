/*
 * Lets the player recommend another player once by nick, and pays recommendDia diamonds when the
 * server confirms it. The panel also shows how often others recommended this player, fetched from
 * the server on every enable, and pays receiveDia diamonds per recommendation when claimed. Each
 * coroutine posts a form to its endpoint and reads the "error" field of the JSON reply, where 0
 * means success. The local RECOMMED_USED player preference blocks a second recommendation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;

public class RecommendUI : MonoBehaviour
{
    public Text nameStr;
    public Text recommendStr;
    public Text receiverStr;
    public Button btn;
    public Button receivebtn;
    public Text receiveStr;

    /// <summary>
    /// Count of recommendations received, as last read from the server. At zero or less, claiming
    /// does nothing.
    /// </summary>
    int receive;

    string url = "http://game-server.example/item/recommend.php";
    string geturl = "http://game-server.example/item/getrecommendation.php";
    string reseturl = "http://game-server.example/item/resetrecommend.php";

    /// <summary>
    /// Diamonds per received recommendation and for making one. ChangeLanguage formats both into
    /// the labels.
    /// </summary>
    int receiveDia = 50;
    int recommendDia = 100;

    private void Awake()
    {
        btn.onClick.AddListener(() => 
        {
            OnClicked();
        });

        receivebtn.onClick.AddListener(() =>
        {
            OnReceive();
        });

        ChangeLanguage();
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    private void ChangeLanguage()
    {
        recommendStr.text = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("1회 추천 가능(다이아 {0}개)"), recommendDia);
        receiverStr.text = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("추천인 보상 지급(다이아 {0}개)"), receiveDia);
    }

    private void OnEnable()
    {
        // Runs on every enable, so reopening the panel refreshes the received count.
        StartCoroutine("StartGetRecommed");
    }

    IEnumerator StartRecommed()
    {
        WWWForm form = new WWWForm();
        string nick = nameStr.text;
        form.AddField("nick", nick);
        WWW www = new WWW(url, form);
        yield return www;
        // Clearing the mark before reading the reply means an unparsable reply or a non-zero error
        // leaves the player free to try again.
        PlayerPrefs.DeleteKey("RECOMMED_USED");
        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            double err = json.GetNumber("error");
            if (err == 0)
            {
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(recommendDia);

                string str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("{0}님을 추천했습니다"), nick);
                SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str, Color.white);
                SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
                PlayerPrefs.SetString("RECOMMED_USED", "COMPLETE");
                PlayerPrefs.Save();
            }
            else
            {
                Debug.Log(www.error);
                SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("아이디를 찾지 못했습니다"));
            }
        }
        else
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("아이디를 찾지 못했습니다"));
        }
    }

    private void OnClicked()
    {
        if (string.IsNullOrEmpty(nameStr.text))
            return;

        string nick = SingletonMonoBehaviour<GameOption>.Instance.nick;
        // string.Equals compares exactly, so the own-nick check is case-sensitive.
        if (string.Equals(nick, nameStr.text))
        {
            //자기 자신은 추천할 수 없다.

            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("자신은 추천할 수 없습니다"));
            return;
        }

        string used = PlayerPrefs.GetString("RECOMMED_USED");
        // Any non-empty stored value counts as already used.
        if (!string.IsNullOrEmpty(used))
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("이미 추천했습니다"));
            return;
        }

        // Marked used while the request runs, so a second tap meanwhile is refused; the answer sets it again on success.
        PlayerPrefs.SetString("RECOMMED_USED", "COMPLETE");
        StartCoroutine("StartRecommed");
    }

    IEnumerator StartGetRecommed()
    {
        WWWForm form = new WWWForm();
        string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();
        form.AddField("id", id);
        WWW www = new WWW(geturl, form);
        yield return www;
        JSONObject json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double err = json.GetNumber("error");
            if (err == 0)
            {
                // The count arrives as a string. A non-numeric value makes int.Parse throw, and
                // the label keeps its old text.
                receive = int.Parse(json.GetString("recommendation"));
                receiveStr.text = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("추천 받은 횟수 : {0}"), receive);
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }

    private void OnReceive()
    {
        if (receive <= 0)
            return;

        StartCoroutine("StartResetRecommed");
    }

    IEnumerator StartResetRecommed()
    {
        WWWForm form = new WWWForm();
        string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();
        form.AddField("id", id);
        // Nothing to claim while the request runs, so a second tap meanwhile claims nothing more.
        int count = receive;
        receive = 0;
        WWW www = new WWW(reseturl, form);
        yield return www;
        // Restored as soon as the reply arrives, so on failure the same count stays claimable.
        receive = count;
        JSONObject json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double err = json.GetNumber("error");
            if (err == 0)
            {
                // Example: 3 recommendations pay 50 × 3 = 150 diamonds, then the count and the
                // label drop to 0.
                int dia = receiveDia * receive;
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(dia);

                string str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("{0}다이아를 수령했습니다"), dia);
                SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str, Color.cyan);
                SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");

                receive = 0;
                receiveStr.text = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("추천 받은 횟수 : {0}"), receive);
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
