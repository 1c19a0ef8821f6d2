/*
 * Fills the level ranking panel with up to 30 rows labelled "LV.n" each time it is enabled, and
 * fills a separate row with the signed-in player's own entry. It reuses a pool of RankingUI rows
 * in the same way as the dragon ranking panel, fed by GetRankingList.GetLvRanking.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public partial class LvRankingMgrUI : MonoBehaviour
{
    public RankingUI myRank;
    public Transform parent;

    List<RankingUI> uis = new List<RankingUI>();
    int max = 30;
    void OnEnable()
    {
        // Hides all pooled rows before the request, so rows beyond the new list length stay
        // hidden.
        uis.ForEach(u => u.gameObject.SetActive(false));
        SingletonMonoBehaviour<GetRankingList>.Instance.GetLvRanking(UpdateList);
    }
    void UpdateList(List<RankingListInfo> list)
    {
        if(list.Count <= 0)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }
      
        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        int count = 0;
        for (int i = 0; i < list.Count; i ++)
        {
           
            // Creates a new row only when index i is past the end of the pool, so uis[i] always
            // exists below.
            if(i >= uis.Count)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/RankingUI");

                obj.transform.SetParent(parent, false);
                RankingUI ui = obj.GetComponent<RankingUI>();
                uis.Add(ui);
            }

            RankingListInfo info = list[i];
            uis[i].gameObject.SetActive(true);
            string name = string.Format("LV.{0}",info.lv);
            uis[i].Init(info.nick, name, info.ranking);


            // The player's own entry is searched for and written to myRank once per displayed row.
            // The result is the same on every pass, and nothing is written if the player is absent
            // or the list is empty.
            RankingListInfo myInfo = list.Find(l => l.id == id);
            if (myInfo != null)
            {
             name = string.Format("LV.{0}", myInfo.lv);
            myRank.Init(myInfo.nick, name, myInfo.ranking);
            }


            count++;

            // Stops after max rows, so at most 30 entries are displayed even when the list is
            // longer.
            if (count >= max)
                break;
        }
    }
}
