/*
 * Offers three ranked opponents for a PVP match. The player can redraw them from players ranked
 * above (OnUp) or below (OnDown). Candidates come from GetRankingList.GetReadyList. RenewSelect
 * drops the player's own entry, draws three distinct indices and reveals one RankingSelectUI slot
 * every 0.1 seconds. UpdateList supplies the player's own rank, which the up and down filters
 * compare against, and sets isUpdate so that later enables redraw. RankingSelectUI calls OnInfo
 * and OnUp through this class's singleton instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingSelectMgrUI : SingletonMonoBehaviour<RankingSelectMgrUI>
{
    public Text rankStr;
    public Text scoreStr;
    public Text enterStr;
    public Text addStr;
    public RankingSelectUI[] selects;
    public RankCharInfoUI infoUI;
    public AdFreeRankCount chargeBtn;

    public Button upbtn;
    public Button downbtn;

    private bool isUpdate;

    int max = 3;

    private int myrank;
    private int myscore;

    public void OnInfo(string name, int ranking, ItemInfo[] equips)
    {
        infoUI.gameObject.SetActive(true);
        ItemInfo info = new ItemInfo();
        // An index of -1 matches the value RankingSelectUI.Reset uses to mark an empty slot.
        info.index = -1;
        infoUI.Set(name, ranking, equips, info);
    }

    private void Awake()
    {
        System.Array.ForEach(selects, s => s.gameObject.SetActive(false));

        upbtn.onClick.AddListener(() => 
        {
            OnUp();
        });

        downbtn.onClick.AddListener(() => 
        {
            OnDown();
        });

        CheckBattleEnter();
        CheckAddScore();
        // Both checks also run whenever GameOption invokes its rank score callbacks.
        SingletonMonoBehaviour<GameOption>.Instance.AddCheckRankScore(CheckAddScore);
        SingletonMonoBehaviour<GameOption>.Instance.AddCheckRankScore(CheckBattleEnter);

        SingletonMonoBehaviour<GetRankingList>.Instance.GetRanking(UpdateList);
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void CheckBattleEnter()
    {
        // With no entries left, the charge button replaces the up and down buttons. Charge puts
        // them back.
        bool battlego = SingletonMonoBehaviour<GameOption>.Instance.battleEnter <= 0;
        chargeBtn.gameObject.SetActive(battlego);
        upbtn.gameObject.SetActive(!battlego);
        downbtn.gameObject.SetActive(!battlego);
    }

    private void ChangeLanguage()
    {
        CheckAddScore();
        rankStr.text = string.Format("{0}{1}", myrank + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        scoreStr.text = string.Format("{0}{1}", myscore, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
    }

    private void CheckAddScore()
    {
        addStr.text = string.Format("{0} +{1}",SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("현재 추가점수") ,SingletonMonoBehaviour<GameOption>.Instance.addRankScore);
    }

    private void OnDown()
    {
        List<RankingListInfo> list = SingletonMonoBehaviour<GetRankingList>.Instance.GetReadyList();
        // A larger ranking means a lower place, so this takes everyone below the player. Example:
        // myrank 10 in a list ranked 0 to 49 gives 39 entries, so no padding is needed and
        // RenewSelect picks three of them at random.
        List<RankingListInfo> range = list.FindAll(l => l.ranking > myrank);
        if (range.Count < max)
        {
            // Padding comes from players ranked above. Unlike OnUp, this excludes entries tied at
            // myrank.
            list = list.FindAll(l => l.ranking < myrank);
            string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();

            list = list.FindAll(l => l.id != id);

            List<int> nums = new List<int>();
            // With too few players the range stays short, and RenewSelect says so.
            int remain = System.Math.Min(max - range.Count, list.Count);
            Util.RandomNoOverlap(ref nums, remain, 0, list.Count);
            for (int i = 0; i < remain; i++)
            {
                range.Add(list[nums[i]]);
            }
        }

        StartCoroutine("RenewSelect", range);
    }

    public void OnUp()
    {
        List<RankingListInfo> list = SingletonMonoBehaviour<GetRankingList>.Instance.GetReadyList();
        // Example: myrank 1 leaves only ranking 0, so two more are drawn from entries at or below
        // the player's rank, with the player's own entry removed.
        List<RankingListInfo> range = list.FindAll(l => l.ranking < myrank);
        if (range.Count < max)
        {
            list = list.FindAll(l => l.ranking >= myrank);
            string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();

            list = list.FindAll(l => l.id != id);

            List<int> nums = new List<int>();
            // With too few players the range stays short, and RenewSelect says so.
            int remain = System.Math.Min(max - range.Count, list.Count);
            Util.RandomNoOverlap(ref nums, remain, 0, list.Count);
            for (int i = 0; i < remain; i++)
            {
                range.Add(list[nums[i]]);
            }
        }

        StartCoroutine("RenewSelect", range);
    }

    public void Charge()
    {
        upbtn.gameObject.SetActive(true);
        downbtn.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        if(isUpdate)
            StartCoroutine("RenewSelect", SingletonMonoBehaviour<GetRankingList>.Instance.GetReadyList());
    }

    private void OnDisable()
    {
        // Stopping here cuts a reveal short, and OnEnable starts a fresh one.
        StopAllCoroutines();
    }

    IEnumerator RenewSelect(List<RankingListInfo> list)
    {
        string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();

        List<int> intlist = new List<int>();
        list = list.FindAll(l => l.id != id);
        // With fewer than max other players, the draw below could never end.
        if (list.Count < max)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            yield break;
        }

        // The loop reads intlist[i] for every slot, so selects must hold no more than max slots.
        Util.RandomNoOverlap(ref intlist, max, 0, list.Count);
        System.Array.ForEach(selects, s => s.gameObject.SetActive(false));
        for (int i = 0; i < selects.Length; i++)
        {
            RankingSelectUI select = selects[i];
            select.gameObject.SetActive(true);
            RankingListInfo info = list[intlist[i]];
            select.Set(info);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void UpdateList(List<RankingListInfo> list)
    {
        if (list.Count <= 0)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }

        // Set before the draw, so later enables know that ranking data exists.
        isUpdate = true;
        RankingListInfo mine = SingletonMonoBehaviour<GetRankingList>.Instance.myInfo;
        myrank = mine.ranking;
        myscore = mine.score;
        rankStr.text = string.Format("{0}{1}", myrank + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        scoreStr.text = string.Format("{0}{1}", myscore, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
        StartCoroutine("RenewSelect",list);
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
