/*
 * Fills a list with up to 30 ranking rows and a separate row for the signed-in player. Each enable
 * hides the pooled rows and requests the list from GetRankingList. UpdateList then reuses rows
 * from uis and creates new ones from the UI/RankingUI resource only when the pool is too short.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingListMgrUI : MonoBehaviour
{
    private List<RankingUI> uis = new List<RankingUI>();
    public RankingUI myRank;
    public Transform parent;

    int max = 30;

    private void OnEnable()
    {
        uis.ForEach(u => u.gameObject.SetActive(false));

        SingletonMonoBehaviour<GetRankingList>.Instance.GetRanking(UpdateList);
    }

    private void UpdateList(List<RankingListInfo> list)
    {
        // On an empty list a message is shown, and every row stays hidden from OnEnable.
        if (list.Count <= 0)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }

        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= uis.Count)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/RankingUI");
                obj.transform.SetParent(parent, false);
                RankingUI ui = obj.GetComponent<RankingUI>();
                uis.Add(ui);
            }

            RankingListInfo info = list[i];
            uis[i].gameObject.SetActive(true);
            string score = string.Format("{0}{1}", info.score, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
            uis[i].Init(info.nick, score, info.ranking);

            count++;
            // count always equals i + 1, so the loop stops after max rows. Rows past the list's
            // length stay hidden.
            if (count >= max)
            {
                break;
            }
        }

        string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();

        RankingListInfo my = list.Find(l => l.id == id);
        // If the player's id is not in the list, myRank keeps whatever it showed before.
        if (my == null) return;
        string myScore = string.Format("{0}{1}", my.score, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
        myRank.Init(my.nick, myScore, my.ranking);
    }
}
