/*
 * Runs a winning-streak mode of up to five fights, one per round, against the players in
 * GameOption's winning list. Init copies that list, starts the first round, stores a time
 * STAGE_WINNING_CLEAR_TERM minutes ahead in PlayerPrefs, and clears GameOption's list. Each NpcDie
 * advances round until five wins. Win and loss both end on the same result screen, which receives
 * the number of wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WinningGameMode : BaseGameMode
{
    private List<RankingListInfo> list = new List<RankingListInfo>();
    private RankingListInfo npcinfo;
    private RankingListInfo myinfo;
    private int maxRound = 5;
    private int round;

    public WinningGameMode()
    {
        mode = GameModeType.WINNING;
    }

    public override RankingListInfo GetNpcInfo()
    {
        return npcinfo;
    }

    public override void Init()
    {
        myinfo = GetRankingList.Instance.myInfo;

        // Entries are copied one by one into this mode's own list, so clearing GameOption's list
        // further down leaves the opponents for later rounds in place.
        List<RankingListInfo> templist = GameOption.Instance.winningList;
        for (int i = 0; i < templist.Count; i++)
        {
            list.Add(templist[i]);
        }

        NextInit();

        DateTime now = DateTime.Now;
        // The timestamp is stored on entry, whatever the outcome of the fights.
        now = now.AddMinutes(Define.STAGE_WINNING_CLEAR_TERM);
        PlayerPrefs.SetString("WINNING_STAGE", now.ToString());
        PlayerPrefs.Save();

        GameOption.Instance.ClearWinningList();
        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }
    }

    public override void PlayerDie(BaseCharacter player)
    {
        // base.Failed runs at once, and the delayed Failed only shows the result; NpcDie does the
        // same with base.Clear.
        base.Failed();
        Invoke("Failed", 1.5f);
    }

    public override void NpcDie(BaseCharacter npc)
    {
        round++;

        // SpawnNpc reads list[round] for rounds 0 to 4, so the winning list needs at least
        // maxRound entries.
        if (round >= maxRound)
        {
            base.Clear();
            Invoke("Clear", 1.5f);
            return;
        }

        Next();
    }

    private void Next()
    {
        GameMgr.Instance.Next();
    }

    public override void NextInit()
    {
        StageMgr.Instance.SetTitle(LanguageMgr.Instance.GetLanguage("연승전"));
        UImgr.Instance.SetRound(round);
        UImgr.Instance.ActiveReady();

        SpawnNpc();
        Invoke("GameStart", 2.0f);

        GameMgr.Instance.NextInit();
        UImgr.Instance.NextStage();
        IngameUI.Instance.Next();
    }

    public override void GameStart()
    {
        base.GameStart();

        GameMgr.Instance.GameStart();
    }

    private void SpawnNpc()
    {
        // Each round fights the next entry, and replacing npcinfo makes GetNpcInfo return the
        // current opponent.
        npcinfo = list[round];

        // ranking is zero-based, so ranking 0 with nick "A" shows as "1위 A".
        string name = string.Format("{0}위 {1}", npcinfo.ranking + 1, npcinfo.nick);

        PvPGameUI.Instance.SetName(GameOption.Instance.nick, name);

        GameObject obj = ObjectPoolMgr.Instance.GetPvPNpc();
        PvPNpc npc = obj.GetComponent<PvPNpc>();
        npc.position = StageMgr.Instance.npcPoint.position;
        npc.Initialize();
        npc.EquipAttach(npcinfo);

        if (npcinfo.currpet != -1)
        {
            obj = ObjectPoolMgr.Instance.GetPet();
            Pet pet = obj.GetComponent<Pet>();
            pet.transform.position = StageMgr.Instance.petPoint2.position;
            pet.transform.localRotation = StageMgr.Instance.petPoint2.localRotation;
            pet.Initialize(npc, npcinfo.currpet, npcinfo.petlv);

            npc.SetPet(pet);
        }
    }

    public override void Clear()
    {
        // round counts wins, so five wins show 5.
        UImgr.Instance.ShowWinningResult(round);
    }

    public override void Failed()
    {
        // round counts wins, so losing the third fight passes 2.
        UImgr.Instance.ShowWinningResult(round);
    }
}
