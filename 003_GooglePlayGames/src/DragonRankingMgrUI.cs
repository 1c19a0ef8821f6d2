/*
 * Fills the dragon ranking panel with up to 30 rows each time it is enabled, then fills a separate
 * row with the signed-in player's own entry. Rows come from a growing pool of instantiated
 * RankingUI objects that is reused across enables. The data arrives through a callback passed to
 * GetRankingList.GetDragonRanking.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public partial class DragonRankingMgrUI : MonoBehaviour
{
    public RankingUI myRank;
    public Transform parent;

    /// <summary>
    /// Pooled row views, indexed in the same order as the ranking list. Entries are created on
    /// demand and never destroyed.
    /// </summary>
    List<RankingUI> uis = new List<RankingUI>();
    /// <summary>
    /// Upper bound on rows shown. With 50 entries only list[0..29] are displayed.
    /// </summary>
    int max = 30;
    void OnEnable()
    {
        // Hides every pooled row first, so rows left over from a longer previous list stay hidden
        // when the new list is shorter.
        uis.ForEach(u => u.gameObject.SetActive(false));
        SingletonMonoBehaviour<GetRankingList>.Instance.GetDragonRanking(UpdateList);
    }
    void UpdateList(List<RankingListInfo> list)
    {
        // An empty result shows the localised failure notice and leaves the player's own row
        // unchanged.
        if(list.Count <= 0)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }
        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {

            // Grows the pool only when the list index reaches past the existing rows. Row i is
            // always created before uis[i] is read.
            if (i >= uis.Count)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/RankingUI");

                obj.transform.SetParent(parent, false);
                RankingUI ui = obj.GetComponent<RankingUI>();
                uis.Add(ui);
            }

            RankingListInfo info = list[i];
            uis[i].gameObject.SetActive(true);
            // Score text is the number followed by a localised suffix string looked up from the
            // language table.
            string valueStr = string.Format("{0}{1}", info.score, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
            uis[i].Init(info.nick, valueStr, info.ranking);

            count++;

            if (count >= max)
                break;
        }

        // The player's own row is matched by comparing each entry's id with the name returned by
        // the Google Play Games login manager.
        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        RankingListInfo myInfo = list.Find(l => l.id == id);
        // A player with no dragon score yet has no row of their own.
        if (myInfo == null)
            return;

        string value = string.Format("{0}{1}", myInfo.score, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
        myRank.Init(myInfo.nick, value, myInfo.ranking);
    }
}
