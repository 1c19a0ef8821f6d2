/*
 * Compares the latest version reported by the server with the installed one. When the server's
 * version is newer, it shows a popup with both versions and a button to the store page. Otherwise,
 * or on any failure, the intro is reset. Check starts the request.
 */
using UnityEngine;
using System.Collections;
using System;



public class UpdateCheckUI : MonoBehaviour
{
	public GameObject _popupVersionCheckerPrefab;
    public UnityEngine.UI.Text _textVersion;
    public UnityEngine.UI.Text _playStoreVersion;
    public UnityEngine.UI.Button btn;
    string url = "http://gameserver.example/item/versionCheck2.php";

    void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

    }


    void OnClicked()
    {
        // Opens the game's store page.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.WelneVia.Item2");
    }

	 public void Check()
	{

        StartCoroutine("StartVersionCheck");
	}

    IEnumerator StartVersionCheck()
    {
        WWW www = new WWW(url);
        yield return www;

        Boomlagoon.JSON.JSONObject json = Boomlagoon.JSON.JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
                string version = json.GetString("version");
                // A version of "-1" from the server turns the check off.
                if (version.Equals("-1"))
                {
                    IntroUI.Instance.Reset();
                    yield break;
                }
                // System.Version compares numerically, field by field, so server "1.2.10" is newer
                // than installed "1.2.9" even though string order says otherwise. An equal or
                // older server version skips the popup. Both strings need two to four numeric
                // parts to parse.
                if (new Version(version) <= new Version(Application.version))
                {
                    IntroUI.Instance.Reset();
                    yield break;
                }

                _textVersion.text = string.Format("{0} {1}", LanguageMgr.Instance.GetLanguage("현재 버전"), Application.version);
                _playStoreVersion.text = string.Format("{0} {1}", LanguageMgr.Instance.GetLanguage("최신 버전"), version);

                _popupVersionCheckerPrefab.SetActive(true);
            }
            else
            {
                IntroUI.Instance.Reset();
                Debug.Log(www.error);
            }
        }
        else
        {
            IntroUI.Instance.Reset();
            Debug.Log("StartVersionCheck json==null");
        }
    }
}
