/*
 * Runs a one-fight ranked match against an opponent taken from the ranking list. Init picks the
 * opponent, shows both names and scores, and counts a ranking quest. It then spawns the player's
 * pet and calls NextInit, which spawns the opponent with its equipment and pet and schedules
 * GameStart. A win changes the stored score by +3 and a loss by -1. npcinfo keeps the chosen
 * opponent for GetNpcInfo.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PvPGameMode : BaseGameMode
{
    private RankingListInfo npcinfo;
    private RankingListInfo myinfo;

    public PvPGameMode()
    {
        mode = GameModeType.PVP;
    }

    public override RankingListInfo GetNpcInfo()
    {
        return this.npcinfo;
    }

    public override void Init()
    {
        myinfo = GetRankingList.Instance.myInfo;
        List<RankingListInfo> list = GetRankingList.Instance.GetReadyList();

        // rank is used as a zero-based index into the ready list, so the list order must match the
        // ranking values.
        int rank = myinfo.ranking;
        List<RankingListInfo> template = new List<RankingListInfo>();
        if (rank == 0)
        {
            // 1등.
        }
        else
        {
            // 내 앞에 있는 녀석들 10명을 리스트에 넣어준다.

            int minRank = rank - 10;
            if (minRank < 0)
            {
                minRank = 0;
            }

            // With rank 3 this adds indices 0 to 2, and with rank 25 it adds 15 to 24.
            for (int i = minRank; i < rank; i++)
            {
                template.Add(list[i]);
            }
        }

        // 내뒤에 있는 녀석들 10명을 리스트에 넣어준다. ( 내가 1등이더라도 내 다음 순위 10명을 리스트에 넣어준다. )
        int maxRank = (rank + 1) + (10);
        // The clamp stops the loop at the last entry; with rank 3 and 50 entries it adds indices 4
        // to 13.
        if (maxRank >= list.Count)
        {
            maxRank = list.Count;
        }

        for (int i = rank + 1; i < maxRank; i++)
        {
            template.Add(list[i]);
        }

        // Both windows are empty only when the player has no neighbours, so every entry except the
        // player's own nick becomes a candidate.
        if (template.Count <= 0)
        {
            list = list.FindAll(l => l.nick != myinfo.nick );
            template = list;
        }

        // The opponent chosen in RankingSelectUI, else a random neighbour (the quick entry).
        int index = Util.Rand(0, template.Count);
        // The random index is drawn even when pvpNpc is set, and is then not used.
        npcinfo = GameOption.Instance.pvpNpc ?? template[index];

        PvPGameUI.Instance.SetName(GameOption.Instance.nick, npcinfo.nick);
        PvPGameUI.Instance.SetScore(myinfo.score, npcinfo.score);
        QuestMgr.Instance.Add(QuestType.RANKING, 1);

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }

        NextInit();
    }

    private void SpawnNpc()
    {
        GameObject obj = ObjectPoolMgr.Instance.GetPvPNpc();
        PvPNpc npc = obj.GetComponent<PvPNpc>();
        npc.position = StageMgr.Instance.npcPoint.position;
        npc.Initialize();
        npc.EquipAttach(npcinfo);
        if (npcinfo.currpet !=  -1)
        {
            SpawnPet(StageMgr.Instance.petPoint2, npc, npcinfo.currpet, npcinfo.petlv);
        }
    }

    public override void PlayerDie(BaseCharacter player)
    {
        // base.Failed runs at once, and the overriding Failed follows 1.5 seconds later without
        // calling base, so the base step runs once per loss.
        base.Failed();
        Invoke("Failed", 1.5f);
    }

    public override void NpcDie(BaseCharacter npc)
    {
        // This is the same split as PlayerDie: base.Clear now, then the score update and victory
        // screen later.
        base.Clear();
        Invoke("Clear", 1.5f);
    }

    public override void NextInit()
    {
        StageMgr.Instance.SetTitle(LanguageMgr.Instance.GetLanguage("랭킹전"));
        UImgr.Instance.ActiveReady();

        SpawnNpc();
        Invoke("GameStart", 2.0f);
    }

    public override void GameStart()
    {
        base.GameStart();

        GameMgr.Instance.GameStart();

        // The battle entry is counted when the fight starts.
        GameOption.Instance.AddBattleEnter();
    }

    public override void Clear()
    {
        int getScore = 3;
        UpdateDB.Instance.RefreshScore(getScore);
        // With a stored score of 100 the victory screen shows 103 and a gain of 3.
        UImgr.Instance.ShowVictory(myinfo.score + getScore, getScore);
    }

    public override void Failed()
    {
        int getScore = -1;
        UpdateDB.Instance.RefreshScore(getScore);
        UImgr.Instance.ShowPvPDefeat(myinfo.score + getScore, getScore);
    }

}
