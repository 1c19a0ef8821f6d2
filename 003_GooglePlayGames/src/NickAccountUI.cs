/*
 * Lets a new player choose a nickname. The button first validates the text locally, then posts the
 * GPGS id and nickname to the server, which reports whether the name is taken. An accepted name is
 * stored in PlayerPrefs under "NICK" and in GameOption, and Main starts. isChecking blocks further
 * clicks while a request runs, and is cleared on every outcome except success.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NickAccountUI : SingletonMonoBehaviour<NickAccountUI>
{
    string url = "http://gameserver.example/item/checkNick.php";
    public Text nickStr;

    bool isChecking = false;
    public Button btn;

	int maxIdLength = 10;

    /// <summary>
    /// Substrings that make a nickname invalid: offensive words, the reserved operator name, and
    /// the characters &amp;, space, comma, | and %. Of these, '%' and '&amp;' are the separators
    /// GetRankingList splits ranking rows on.
    /// </summary>
    List<string> list = new List<string>();
    void Awake()
    {
		AudioMgr.Instance.OnButtonClicked();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        list.Add("섹");
        list.Add("좆");
        list.Add("털");
        list.Add("년");
        list.Add("노무현");
        list.Add("뇌물현");
        list.Add("문제인");
        list.Add("문재앙");
        list.Add("운영자");
        list.Add("보지");
        list.Add("자지");
        list.Add("장애인");
        list.Add("병신");
        list.Add("애미");
        list.Add("씨발");
        list.Add("시발");
        list.Add("&");
        list.Add(" ");
        list.Add(",");
        list.Add("|");
        list.Add("%");
        list.Add("지랄");
        list.Add("시바");
        list.Add("염병");
        list.Add("빌어먹을");
        list.Add("ㅗ");
        list.Add("ㅗㅗ");
        list.Add("ㅅㅂ");
        list.Add("망겜");
        list.Add("핵");
    }

    void OnClicked()
    {
        if (isChecking)
        {
            return;
        }
		AudioMgr.Instance.OnButtonClicked();

		if (!CheckId ())
		{
			UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("잘못된 아이디입니다") );
			return;
		}

        // Set before the request starts, so repeated taps cannot start a second one.
        isChecking = true;
        StartCoroutine("StartCheckGameID");
    }

	/// <summary>
	/// A valid nickname is non-empty, at most 10 UTF-16 characters long (a Hangul syllable counts
	/// as one), and contains no listed substring. For example, "abcd" passes, while "ab cd" fails
	/// because of its space.
	/// </summary>
	bool CheckId ()
	{
		string str = nickStr.text;

		if (string.IsNullOrEmpty(str))
		{
			return false;
		}

		if (str.Length > maxIdLength)
		{
			return false;
		}

		for (int i = 0; i < list.Count; i++)
		{
			if (str.Contains(list[i]))
			{
				return false;
			}
		}
		return true;
	}

    IEnumerator StartCheckGameID()
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        form.AddField("id", id);
        form.AddField("nick", nickStr.text);
        Debug.Log(nickStr.text);

        WWW www = new WWW(url, form);


        yield return www;

        Debug.Log(www.text);

        Boomlagoon.JSON.JSONObject json = Boomlagoon.JSON.JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
                // Any positive isalready means another account already holds this nickname.
                int isalready = (int)json.GetNumber("isalready");
                if (isalready > 0)
                {
					UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("중복된 아이디입니다") );
                    isChecking = false;
                }
                else
                {
                    // isChecking stays set on this path, because the game is starting.
                    PlayerPrefs.SetString("NICK", nickStr.text);
                    PlayerPrefs.Save();
                    
                    GameOption.Instance.SetNick(nickStr.text);
                    Main.Instance.OnStart();

                   

                }
            }
            else
            {

				UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("다시 시도해주세요") );
                Debug.Log(www.error);
                isChecking = false;
            }
        }
        else
        {
			UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage ("다시 시도해주세요"));
            Debug.Log(www.error);
            isChecking = false;
        }
    }

   
}
