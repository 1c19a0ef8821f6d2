/*
 * Shows the player's own rank and score, and its button opens the PVP scene once the ranking list
 * has loaded and entries remain. isLoaded ties the steps together: UpdateList acts only on the
 * first non-empty answer, OnEnable asks again only while nothing has loaded, and the button
 * refuses until a list has loaded. The charge button is visible while battleEnter is zero or less.
 * It is rechecked whenever GameOption runs its rank score callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingMgrUI : MonoBehaviour
{
    public Text rankStr;
    public Text scoreStr;

    public AdFreeRankCount chargeBtn;
    public Button btn;

    private int myrank;
    private int myscore;

    private bool isLoaded;

    private void Awake()
    {
        btn.onClick.AddListener(() => 
        {
            OnClicked();
        });

        CheckBattleEnter();
        SingletonMonoBehaviour<GameOption>.Instance.AddCheckRankScore(CheckBattleEnter);

        // Awake and the first OnEnable both request the list. The isLoaded check in UpdateList
        // turns the second answer into a no-op.
        SingletonMonoBehaviour<GetRankingList>.Instance.GetRanking(UpdateList);
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    private void OnClicked()
    {
        if(!isLoaded)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }

        int count = SingletonMonoBehaviour<GameOption>.Instance.battleEnter;
        // With no entries left the click does nothing, and chargeBtn is visible in that state
        // instead.
        if (count <= 0) return;

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.PVP;
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("pvp");
    }

    private void CheckBattleEnter()
    {
        bool battlego = SingletonMonoBehaviour<GameOption>.Instance.battleEnter <= 0;
        chargeBtn.gameObject.SetActive(battlego);
    }

    private void ChangeLanguage()
    {
        // Before the first load, myrank and myscore are 0, so this shows rank 1 and score 0.
        rankStr.text = string.Format("{0}{1}", myrank + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        scoreStr.text = string.Format("{0}{1}", myscore, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
    }

    private void OnEnable()
    {
        if (!isLoaded)
        {
            SingletonMonoBehaviour<GetRankingList>.Instance.GetRanking(UpdateList);
        }
    }

    private void UpdateList(List<RankingListInfo> list)
    {
        if (isLoaded) return;

        if (list.Count <= 0)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("리스트를 불러오지 못했습니다"));
            return;
        }
        isLoaded = true;
        // The player's own rank and score come from GetRankingList.myInfo, not from the list
        // passed in.
        RankingListInfo mine = SingletonMonoBehaviour<GetRankingList>.Instance.myInfo;
        myrank = mine.ranking;
        myscore = mine.score;
        rankStr.text = string.Format("{0}{1}", myrank + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        scoreStr.text = string.Format("{0}{1}", myscore, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점"));
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
