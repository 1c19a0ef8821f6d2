/*
 * Sends player state and account actions to a game server as HTTP POST forms, each through a
 * coroutine started by a public method on a singleton that persists across scenes. RefreshDB first
 * packs inventory, pets, collection flags, crafting items and the equipped relic into delimited
 * strings held in fields, then posts them with currency values and the device identifier. The
 * other coroutines post the id from GetNameGPGS and act on the reply's JSON "error" or other
 * fields, by applying a server-set level, quitting the app or running a callback. Replies with a
 * nonzero error are only logged.
 */
using BackEnd;
using Boomlagoon.JSON;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using UnityEngine;
using UnityEngine.Networking;

public class UpdateDB : SingletonMonoBehaviour<UpdateDB>
{
    /// <summary>
    /// These strings are filled by Set and read by StartRefreshDB, so Set has to run before each
    /// upload or the previous call's values are posted.
    /// </summary>
    string equips;
    string petlist;
    string collection;
    string gold;
    string dia;
    string tiket;
    string reinforcement;
    string dragonPoint;
    string soul;
    string makingitems;
    string relicsEquips;
    string shopUrl =
       "http://game-server.example/item/updateShop.php";
    string blockUrl =
       "http://game-server.example/item/updateBlock.php";
    string scoreUrl =
      "http://game-server.example/item/updateScore.php";
    string dbUrl =
        "https://game-server.example/item/updateDB.php";
    string checkBlockUrl =
       "http://game-server.example/item/checkBlock.php";
    string eventTimerResetUrl =
       "http://game-server.example/item/eventTimerReset.php";
    string fixlvUrl =
       "http://game-server.example/item/checkFixLv.php";
    string updateurl =
       "http://game-server.example/item/updateTimer.php";
    private void Awake()
    {
        // Keeps this object, and any coroutine it is running, alive across scene loads.
        DontDestroyOnLoad(this);
    }
    public void RefreshDB()
    {
        // Set runs synchronously, so the strings capture state at call time even though the upload
        // finishes later.
        Set();
        Debug.Log("updateDB");
        // The coroutine is started by name, so this string must match the method name; the
        // compiler does not check it.
        StartCoroutine("StartRefreshDB");
    }
    void Set()
    {
        var item = InvenMgr.Instance.equips;
        equips = string.Empty;
        // Each equip becomes seven pipe-terminated fields closed by "&", e.g. rating 2, index 5,
        // lv 3, value 10, add1 0, awakening 1, add2 0 gives "2|5|3|10|0|1|0|&"; the server must
        // read fields in this order.
        for (int i = 0; i < item.Length; i++)
        {
            var equip = item[i];
            equips += string.Format("{0}|", (int)equip.rating);
            equips += string.Format("{0}|", equip.index);
            equips += string.Format("{0}|", equip.lv);
            equips += string.Format("{0}|", System.Convert.ToInt32(equip.value));
            equips += string.Format("{0}|", equip.add1);
            equips += string.Format("{0}|", equip.awakening);
            equips += string.Format("{0}|", equip.add2);
            equips += "&";
        }
        var pet = InvenMgr.Instance.petlist;
        petlist = string.Empty;
        // Only pet levels are sent, each followed by "&", so levels 4 and 7 give "4&7&".
        for (int i = 0; i < pet.Count; i++)
        {
            var p = pet[i];
            petlist += string.Format("{0}", p.lv);
            petlist += "&";
        }
        collection = string.Empty;
        var col = ScriptMgr.Instance.collectionScript;
        // One character per collection entry: "1" only when the PlayerPrefs key holds "COMPLETE",
        // while missing keys default to "False" and give "0". Three entries with only the second
        // complete give "010".
        for (int i = 0; i < col.Count; i++)
        {
            var result = PlayerPrefs.GetString("COLLECTION_COMPLETE" + i, "False");
            {
                if (!string.Equals("COMPLETE", result))
                    collection += "0";
                else
                    collection += "1";
            }
        }
        makingitems = string.Empty;
        var items = InvenMgr.Instance.GetMakingItems();
        for (int i = 0; i < items.Count; i++)
        {
            makingitems += string.Format("{0}", items[i]);
            makingitems += "&";
        }
        // A single relic is sent as index and level, e.g. index 3, lv 2 gives "3|2|&".
        relicsEquips = string.Empty;
        var relics = InvenMgr.Instance.relicsEquips;
        relicsEquips += string.Format("{0}|", relics.index);
        relicsEquips += string.Format("{0}|", relics.lv);
        relicsEquips += "&";
    }

    IEnumerator StartRefreshDB()
    {
        bool hackCheck = GameOption.Instance.CheckGoldHack();

        // When CheckGoldHack reports true, nothing is sent at all.
        if (hackCheck) yield break;

        WWWForm form = new WWWForm();

        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);
        form.AddField("lv", Singleton<LvMgr>.Instance.lv);
        form.AddField("currpet", InvenMgr.Instance.currpet);
        form.AddField("equips", equips);
        form.AddField("petlist", petlist);
        form.AddField("collection", collection);
        form.AddField("gold", GameOption.Instance.gold.ToString());
        form.AddField("dia", GameOption.Instance.dia.ToString());
        form.AddField("tiket", GameOption.Instance.tiket.ToString());
        form.AddField("reinforcement", GameOption.Instance.reinforcement.ToString());
        form.AddField("dragonPoint", GameOption.Instance.dragonPoint.ToString());
        form.AddField("soul", InvenMgr.Instance.GetMaterial(ItemCode.SOUL_STONE).ToString());
        form.AddField("makingitems", makingitems);
        form.AddField("relicsEquips", relicsEquips);
        form.AddField("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);

        var www = new WWW(dbUrl, form);

        yield return www;

        // A null parse result covers empty or non-JSON replies; a zero error needs no further
        // action.
        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
            }
            else
            {
                Debug.Log(www.error);
            }
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public void RefreshScore(int score)
    {
        Debug.Log("updateScore");
        // The score travels as the coroutine argument, since the named StartCoroutine overload
        // passes a single value.
        StartCoroutine("StartRefreshScore", score);
    }

    IEnumerator StartRefreshScore(int s)
    {
        WWWForm form = new WWWForm();

        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);
        form.AddField("score", s);

        var www = new WWW(scoreUrl, form);

        yield return www;

        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }
    public void CheckFixLv()
    {
        StartCoroutine("StartCheckFixLv");
    }
    IEnumerator StartCheckFixLv()
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);

        var www = new WWW(fixlvUrl, form);
        yield return www;
        Debug.Log(www.text);
        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
                string fixlv = json.GetString("fixlv");
                // The level arrives as a string; only a positive value is applied, so a reply of
                // "0" leaves the local level unchanged.
                int lv = int.Parse(fixlv);
                if (lv > 0)
                {
                    Singleton<LvMgr>.Instance.ServerFixLv(lv);
                }
            }
            else
            {
                Debug.Log(www.error);
            }
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public void CheckBlock()
    {
        StartCoroutine("StartCheckBlock");
    }

    IEnumerator StartCheckBlock()
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        // Without an id there is nothing to check, so no request is made.
        if (string.IsNullOrEmpty(id))
            yield break;
        form.AddField("id", id);
        var www = new WWW(checkBlockUrl, form);
        yield return www;
        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            string block = json.GetString("block");
            // A positive block value shows a localized message looked up by key, leaves the public
            // chat channel and quits the app.
            if (int.Parse(block) > 0)
            {
                UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("계정이 정지되었습니다!"));
                Backend.Chat.LeaveChannel(BackEnd.Chat.ChannelType.Public);
                Application.Quit();
            }
        }
    }
    public void UpdateDataLoadTimer()
    {
        // Define.DATA_LOAD_TERM is sent as the time value for the DATA_LOAD_TIME timer.
        StartCoroutine("StartUpdateTimer", Define.DATA_LOAD_TERM);
    }
    IEnumerator StartUpdateTimer(float addtime)
    {
        WWWForm form = new WWWForm();

        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        if (string.IsNullOrEmpty(id))
        {
            // With no id, the intro UI is reset instead of sending the update.
            IntroUI.Instance.Reset();
            yield break;
        }

        form.AddField("id", id);
        form.AddField("timer", "DATA_LOAD_TIME");
        form.AddField("time", addtime.ToString());
        var www = new WWW(updateurl, form);

        yield return www;

        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
            }
            else
            {
                Debug.Log(www.error);
            }
        }

    }
    public void UpdateBlock()
    {
        StartCoroutine("StartUpdateBlock");
    }
    IEnumerator StartUpdateBlock()
    {
        WWWForm form = new WWWForm();

        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);

        var www = new WWW(blockUrl, form);

        yield return www;

        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            // The app quits only after the server confirms the block with a zero error, so a
            // failed request leaves it running.
            if (error == 0)
            {
                Application.Quit();
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }
    public void UpdateShop(string s)
    {
        StartCoroutine("StartUpdateShop", s);
    }
    IEnumerator StartUpdateShop(string s)
    {
        WWWForm form = new WWWForm();

        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);
        // The shop string is posted unchanged; its format is whatever the caller passes.
        form.AddField("shop", s);
        var www = new WWW(shopUrl, form);

        yield return www;

        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }
    public void EventTimerReset(System.Action func)
    {
        StartCoroutine("StartEventTimerReset", func);
    }
    IEnumerator StartEventTimerReset(System.Action func)
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        form.AddField("id", id);

        var www = new WWW(eventTimerResetUrl, form);

        yield return www;

        var json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
                // The callback runs only on a zero error; it is not invoked on a server error or
                // an unparseable reply.
                func();     
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }
    /// <summary>
    /// Resolves this machine's host name through DNS and returns the first IPv4 address, or "Not
    /// available" when none is listed; exceptions from the lookup reach the caller.
    /// </summary>
    public string GetLocalIP()
    {
        string localIP = "Not available";
        IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
        foreach (IPAddress ip in host.AddressList)
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                localIP = ip.ToString();
                break;
            }
        }
        return localIP;
    }
}
