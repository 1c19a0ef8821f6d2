/*
 * Runs the legend boss entry screen. It fetches a ranking list, shows three randomly drawn rival
 * players as cards, and tracks the challenge count that decides whether the card buttons work.
 * Awake requests the first list, and the button requests a fresh one after a rewarded ad. Each
 * list passes through UpdateList into the RenewSelect coroutine. OnEnable asks for the challenge
 * count, and CheckEnter writes it into the label and into each card's button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegendBossEnterUI : SingletonMonoBehaviour<LegendBossEnterUI> {
    public Text enterStr;
    int count = 0;
    public LegendPlayerUI[] selects;
    public RankCharInfoUI infoUI;
    public Button btn;
    bool isUpdate = false;
    /// <summary>
    /// Number of rivals drawn, also used as the denominator in the count label.
    /// </summary>
    int max = 3;

    public void OnInfo(string name, int ranking, ItemInfo[] equips, ItemInfo relics) {
        infoUI.gameObject.SetActive(true);
        infoUI.Set(name, ranking, equips, relics);
    }

    private void Awake() {
        // Cards stay hidden and disabled until a list and a count arrive.
        Array.ForEach(selects, s => s.gameObject.SetActive(false));
        Array.ForEach(selects, s => s.SetBtn(false));
        SingletonMonoBehaviour<GetRankingList>.Instance.Get100LvRanking(UpdateList);
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
        btn.onClick.AddListener( ()=>{ OnClicked(); });
    }

    void OnClicked() {
        // The list is refreshed only through the callback passed to OnShowAds.
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
            SingletonMonoBehaviour<GetRankingList>.Instance.Get100LvRanking(UpdateList);
        }, null);
    }

    void ChangeLanguage() {
        enterStr.text = string.Format("{0} {1}/{2}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("도전횟수"), count, max);
    }

    private void OnEnable() {
        SingletonMonoBehaviour<UpdateDragonDB>.Instance.GetLegendBossCount(CheckEnter);
    }

    void CheckEnter(int _count) {
        count = _count;
        enterStr.text = string.Format("{0} {1}/{2}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("도전횟수"), count, max);
        // A count of zero disables every card's fight button, while the info buttons stay usable.
        Array.ForEach(selects, s => s.SetBtn(count > 0));
    }

    IEnumerator RenewSelect(List<RankingListInfo> list) {
        string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();
        var intlist = new List<int>();
        // The player's own entry is removed so they never face themselves.
        list = list.FindAll(l => l.id != id);
        // With fewer than max other players, the draw below could never end.
        if (list.Count < max) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            yield break;
        }
        Util.RandomNoOverlap(ref intlist, max, 0, list.Count);

        // All cards are hidden first, then revealed one by one 0.1 seconds apart.
        Array.ForEach(selects, s => s.gameObject.SetActive(false));
        for (int i = 0; i < selects.Length; i++) {
            LegendPlayerUI select = selects[i];

            select.gameObject.SetActive(true);
            // Each card reads intlist[i], so selects.Length must not exceed max.
            var info = list[intlist[i]];
            select.Set(info);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void UpdateList(List<RankingListInfo> list) {
        if (list.Count <= 0) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }
        isUpdate = true;
        // Stopping by name works because the coroutine is started by name, so a newer list cancels
        // a reveal that is still running.
        StopCoroutine("RenewSelect");
        StartCoroutine("RenewSelect", list);
    }

    void OnDestroy() {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
