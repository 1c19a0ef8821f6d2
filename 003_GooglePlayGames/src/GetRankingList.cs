/*
 * Fetches leaderboard text from the game server, parses each '%'-separated row into a
 * RankingListInfo, filters and sorts the rows, and passes the result to an optional callback. Each
 * public Get method restarts its own coroutine by name, so a new request cancels one of the same
 * kind still waiting, and the cancelled callback never runs. Only the score ranking fills the
 * shared list field and myInfo. The dragon, level and level-100 rankings build fresh lists that
 * reach only their callback. The object survives scene loads, so the last score ranking stays
 * readable through GetReadyList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GetRankingList : SingletonMonoBehaviour<GetRankingList> 
{
    /// <summary>
    /// The score ranking kept between requests. It is cleared and refilled only after a successful
    /// response, so a failed request leaves the previous rows in place.
    /// </summary>
    List<RankingListInfo> list = new List<RankingListInfo>();
    /// <summary>
    /// The row whose id matches the signed-in GPGS name in the last score ranking. It is not
    /// cleared when a later ranking lacks the player, so it can hold an older row or stay null.
    /// </summary>
    public RankingListInfo myInfo { get; private set; }


    string url = "http://gameserver.example/item/loadRanking.php";
    string dragonUrl = "http://gameserver.example/item/loadDragonRanking.php";
    string lvUrl = "http://gameserver.example/item/loadLvRanking.php";
    void Awake()
    {
        GameObject.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Returns the same list instance that the coroutine later clears and refills, so a caller
    /// holding it sees the next update.
    /// </summary>
    public List<RankingListInfo> GetReadyList ()
    {
        return list;
    }

    /// <summary>
    /// The string forms of StopCoroutine and StartCoroutine let a running request be stopped by
    /// name before the new one starts.
    /// </summary>
    public void GetRanking(Action<List<RankingListInfo>> _func = null)
    {
        StopCoroutine("StartRankingDB");
        StartCoroutine("StartRankingDB", _func);
    }

    /// <summary>
    /// Rows are separated by newlines. The fields are 0 id, 1 nick, 2 level, 3 equips, 4 score, 5
    /// block flag, 6 current pet index, 7 pet levels separated by '&amp;', 8 collection and 9
    /// relics. On a network error the callback still runs, with the unchanged list.
    /// </summary>
    IEnumerator StartRankingDB(Action<List<RankingListInfo>> func = null)
    {
        WWW www = new WWW(url);
        yield return www;
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        if (www.error == null)
        {
            list.Clear();
            string[] allStr = www.text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < allStr.Length; i++)
            {
                string[] info = allStr[i].Split('%');
                // A short row ends parsing of every later row; it does not skip just this one.
                if (info.Length < 10)
                {
                    break;
                }
                RankingListInfo rInfo = new RankingListInfo();
               

                int block = int.Parse(info[5]);
                // Blocked accounts (any positive flag) are dropped before ranks are given, so they
                // take up no place.
                if (block > 0)
                {
                    continue;
                }
                rInfo.nick = info[1];
                if (string.IsNullOrEmpty(rInfo.nick))
                {
                    continue;
                }
                // The reserved operator nickname is kept off the board; NickAccountUI also refuses
                // it for players.
                if (rInfo.nick.Equals("운영자"))
                {
                    continue;
                }
                rInfo.id = info[0];
                rInfo.lv = int.Parse(info[2]);
                rInfo.equips = info[3];
                rInfo.score = int.Parse(info[4]);

                rInfo.currpet = int.Parse(info[6]);
                // A currpet of -1 means no pet. Otherwise it indexes the '&' list: currpet 1 with
                // "5&12&3" gives petlv 12.
                if (rInfo.currpet != -1)
                {
                    string str2 = info[7];
                    string[] str3 = str2.Split('&');
                    rInfo.petlv = int.Parse(str3[rInfo.currpet]);
                }



                rInfo.collection = info[8];


                rInfo.relics = info[9];


                if (rInfo.id == id)
                {
                    myInfo = rInfo;
                }
                list.Add(rInfo);
            }

            // Highest score comes first. Ties have no set order, because List.Sort is unstable.
            list.Sort(CompareScore);
            // ranking is zero-based, so the top row gets 0.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ranking = i;
            }
        }

        if (func != null)
        {
            func(list);
        }
    }

    /// <summary>
    /// A positive result puts info2 first, so higher scores sort earlier. For example, scores 300
    /// and 500 return 200, and the 500 row leads.
    /// </summary>
    public int CompareScore(RankingListInfo info1, RankingListInfo info2)
    {
        return info2.score - info1.score;
    }

    public void GetDragonRanking(Action<List<RankingListInfo>> _func = null)
    {
        StopCoroutine("StartDragonRankingDB");
        StartCoroutine("StartDragonRankingDB", _func);
    }

    /// <summary>
    /// Dragon rows carry only 0 id, 1 nick, 2 score and 3 block flag. Here the nickname checks run
    /// before the block flag is read.
    /// </summary>
    IEnumerator StartDragonRankingDB(Action<List<RankingListInfo>> func = null)
    {
        // Its own list: GetReadyList and myInfo stay the PvP ranking's.
        List<RankingListInfo> list = new List<RankingListInfo>();
        WWW www = new WWW(dragonUrl);
        yield return www;
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        if (www.error == null)
        {
            list.Clear();
            string[] allStr = www.text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < allStr.Length; i++)
            {
                string[] info = allStr[i].Split('%');

                RankingListInfo rInfo = new RankingListInfo();
                rInfo.id = info[0];
                rInfo.nick = info[1];
                if (string.IsNullOrEmpty(rInfo.nick))
                {
                    continue;
                }
                if (rInfo.nick.Equals("운영자"))
                {
                    continue;
                }
                rInfo.score = int.Parse(info[2]);
                int block = int.Parse(info[3]);
                if (block > 0)
                {
                    continue;
                }
                list.Add(rInfo);
            }

            list.Sort(CompareScore);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ranking = i;
               

            }
        }

        if (func != null)
        {
            func(list);
        }
    }


    public void GetLvRanking(Action<List<RankingListInfo>> _func = null)
    {
        StopCoroutine("StartLvRankingDB");
        StartCoroutine("StartLvRankingDB", _func);
    }

    /// <summary>
    /// Level rows use 0 id, 1 nick, 2 level and 3 block flag, and are ordered by level through
    /// CompareLv.
    /// </summary>
    IEnumerator StartLvRankingDB(Action<List<RankingListInfo>> func = null)
    {
        // Its own list: GetReadyList and myInfo stay the PvP ranking's.
        List<RankingListInfo> list = new List<RankingListInfo>();
        WWW www = new WWW(lvUrl);
        yield return www;
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        if (www.error == null)
        {
            list.Clear();
            string[] allStr = www.text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < allStr.Length; i++)
            {
                string[] info = allStr[i].Split('%');

                RankingListInfo rInfo = new RankingListInfo();
                rInfo.id = info[0];
                rInfo.nick = info[1];
                if (string.IsNullOrEmpty(rInfo.nick))
                {
                    continue;
                }
                if (rInfo.nick.Equals("운영자"))
                {
                    continue;
                }
                rInfo.lv = int.Parse(info[2]);
                int block = int.Parse(info[3]);
                if (block > 0)
                {
                    continue;
                }
                list.Add(rInfo);
            }

            list.Sort(CompareLv);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ranking = i;


            }
        }

        if (func != null)
        {
            func(list);
        }
    }

    

    /// <summary>
    /// Same subtraction pattern as CompareScore, applied to level, so the highest level comes
    /// first.
    /// </summary>
    public int CompareLv(RankingListInfo info1, RankingListInfo info2)
    {
        return info2.lv - info1.lv;
    }

    public void Get100LvRanking(Action<List<RankingListInfo>> _func = null)
    {
        StopCoroutine("Start100LvRankingDB");
        StartCoroutine("Start100LvRankingDB", _func);
    }

    /// <summary>
    /// Reads the same endpoint and row layout as the score ranking but keeps only players at level
    /// 100 or above. It still ranks them by score, not by level.
    /// </summary>
    IEnumerator Start100LvRankingDB(Action<List<RankingListInfo>> func = null)
    {
        // Its own list: GetReadyList and myInfo stay the PvP ranking's.
        List<RankingListInfo> list = new List<RankingListInfo>();
        WWW www = new WWW(url);
        yield return www;
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        if (www.error == null)
        {
            list.Clear();
            string[] allStr = www.text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < allStr.Length; i++)
            {
                string[] info = allStr[i].Split('%');
                if (info.Length < 10)
                {
                    break;
                }
                RankingListInfo rInfo = new RankingListInfo();
              
                int block = int.Parse(info[5]);
                if (block > 0)
                {
                    continue;
                }
                rInfo.lv = int.Parse(info[2]);
                // The level filter runs before the nickname checks, so low-level rows are dropped
                // early.
                if (rInfo.lv < 100)
                {
                    continue;
                }
                rInfo.id = info[0];
                rInfo.nick = info[1];
                if (string.IsNullOrEmpty(rInfo.nick))
                {
                    continue;
                }
                if (rInfo.nick.Equals("운영자"))
                {
                    continue;
                }
                rInfo.equips = info[3];
                rInfo.score = int.Parse(info[4]);

                rInfo.currpet = int.Parse(info[6]);
                if (rInfo.currpet != -1)
                {
                    string str2 = info[7];
                    string[] str3 = str2.Split('&');
                    rInfo.petlv = int.Parse(str3[rInfo.currpet]);
                }


                rInfo.collection = info[8];


                rInfo.relics = info[9];


                list.Add(rInfo);
            }

            list.Sort(CompareScore);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ranking = i;
            }
        }

        if (func != null)
        {
            func(list);
        }
    }

   
}
