/*
 * Decides at login whether the player may continue. A device on the local ban list is stopped at
 * once. Otherwise the GPGS name is posted to the account endpoint, and the JSON reply sends the
 * intro to nickname entry, to the main game, or back to its reset. A stored nickname is written to
 * PlayerPrefs under "NICK" and to GameOption before Main starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdAccount : SingletonMonoBehaviour<IdAccount>
{
    string url = "http://gameserver.example/item/account.php";
    List<string> list = new List<string>();
    void Awake()
    {
        // Device identifiers refused before any server call. Init compares each one exactly, case
        // included, with SystemInfo.deviceUniqueIdentifier.
        list.Add("ea1754cdbff4b3daa45938322d311c72");
    }

    public void Init ()
    {

        
        string id = SystemInfo.deviceUniqueIdentifier;
        for (int i = 0; i < list.Count; i++)
        {
            bool isSame = string.Equals(id, list[i]);
            if (isSame)
            {
                UImgr.Instance.ShowEx("계정이 정지되었습니다!");
                IntroUI.Instance.Reset();
                return;
            }
        }

        StartCoroutine("StartAccountDB");
    }
    IEnumerator StartAccountDB()
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        // Without a GPGS name there is nothing to send, so the intro is reset.
        if (string.IsNullOrEmpty(id))
        {
            IntroUI.Instance.Reset();
            yield break;
        }
        
        form.AddField("id", id);

        WWW www = new WWW(url, form);
        yield return www;

        Boomlagoon.JSON.JSONObject json = Boomlagoon.JSON.JSONObject.Parse(www.text);
        if (json != null)
        {
            // error 0 means the request succeeded; isalready 1 means an account already exists for
            // this id.
            double error = json.GetNumber("error");
            if (error == 0)
            {
                double isalready = json.GetNumber("isalready");
                if (isalready == 1)
                {
                    Debug.Log("isalready");
					string block = json.GetString ("block");
					// block arrives as a string, and any value above zero bans the account.
					if (int.Parse (block) > 0) {
                        UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("계정이 정지되었습니다!"));
						IntroUI.Instance.Reset ();
						yield break;
					}

                    string nick = json.GetString("nick");
                    if (string.IsNullOrEmpty(nick))
                    {
                        IntroUI.Instance.SetNick();
                        yield break;
                    }

                    PlayerPrefs.SetString("NICK", nick);
                    PlayerPrefs.Save();
                    GameOption.Instance.SetNick(nick);
                    //닉네임 있으니까
                    if (!string.IsNullOrEmpty(nick))
                    {
                        Main.Instance.OnStart();
                    }
                    else
                    {
                        IntroUI.Instance.SetNick();
                    }
                   
                }
                else
                {
                    // With no account yet, the player goes to nickname entry, where NickAccountUI
                    // posts the chosen name.
                    Debug.Log("new account");
                    IntroUI.Instance.SetNick();
                }
            }
            else
            {
                UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("다시 시도해주세요"));
                Debug.Log(www.error);
                IntroUI.Instance.Reset();
            }
        }
        else
        {
            // A reply that fails to parse as JSON is shown as server maintenance, with the raw
            // reply text below the message.
            UImgr.Instance.ShowEx("서버 점검중 입니다\n" + www.text, Color.white);
            IntroUI.Instance.Reset();
        }
    }

    public void LoginFailed ()
    {
        Application.Quit();
    }
}
