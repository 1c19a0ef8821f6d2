using System;
using UnityEngine;

/// <summary>
/// The legend boss challenge: the player and the ranked player picked in LegendBossEnterUI
/// (GameOption.pvpNpc, fighting beside the player as a PlayerNpc) have 120 seconds against a
/// legend boss. Every hit scores (LegendBoss.OnDamagedEffect); at the end the result panel shows
/// the score and pays legendary stones: the boss's gold for all of its hp, in proportion for less.
/// </summary>
public class LegendBossGameMode : BaseGameMode
{
    private const float LIMIT_TIME = 120.0f;

    private CharScript script;
    private RankingListInfo npcinfo;
    private float time;
    private bool isPlay;

    public LegendBossGameMode()
    {
        mode = GameModeType.LEGEND_BOSS;
    }

    public override RankingListInfo GetNpcInfo()
    {
        return npcinfo;
    }

    public override void Init()
    {
        UImgr.Instance.ActiveReady();

        npcinfo = GameOption.Instance.pvpNpc;
        int index = Util.Rand(0, ScriptMgr.Instance.legendbossScript.Count);
        script = ScriptMgr.Instance.legendbossScript[index];
        time = LIMIT_TIME;

        NextInit(index);

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }
    }

    private void NextInit(int index)
    {
        string name = script.name;
        switch (LanguageMgr.Instance.type)
        {
            case LanguageType.JAPANESE: name = script.nameJap; break;
            case LanguageType.ENGLISH: name = script.nameEng; break;
        }
        UImgr.Instance.SetStage(name);
        SetTitle();

        SpawnNpc(index);
        Invoke("GameStart", 2.0f);

        GameMgr.Instance.NextInit();
        UImgr.Instance.NextStage();
        IngameUI.Instance.Next();
    }

    public override void GameStart()
    {
        base.GameStart();

        GameMgr.Instance.GameStart();
        isPlay = true;
    }

    void Update()
    {
        if (!isPlay)
        {
            return;
        }

        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 0;
            isPlay = false;
            Clear();
        }
        SetTitle();
    }

    private void SetTitle()
    {
        StageMgr.Instance.SetTitle(string.Format("{0}{1}", Mathf.CeilToInt(time), LanguageMgr.Instance.GetLanguage("초")));
    }

    /// <summary>
    /// The boss and the ranked player destroy themselves when they go, so both are made from their
    /// prefabs. The ranked player fights with the player's row, equipped as the ranking stored it.
    /// </summary>
    private void SpawnNpc(int index)
    {
        GameObject obj = ResourceMgr.Instance.ResourcesLoad("Npc/" + script.prefab);
        LegendBoss boss = obj.GetComponent<LegendBoss>();
        boss.position = StageMgr.Instance.npcPoint.position;
        boss.scriptIndex = index;
        boss.Initialize();

        if (npcinfo == null)
        {
            return;
        }

        obj = ResourceMgr.Instance.ResourcesLoad("Char/PlayerNpc");
        PlayerNpc npc = obj.GetComponent<PlayerNpc>();
        npc.position = StageMgr.Instance.petPoint2.position;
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

    public override void PlayerDie(BaseCharacter player)
    {
        isPlay = false;
        Invoke("Failed", 1.5f);
    }

    public override void NpcDie(BaseCharacter npc)
    {
        isPlay = false;
        Invoke("Clear", 1.5f);
    }

    public override void Clear()
    {
        base.Clear();

        ShowResult();
    }

    public override void Failed()
    {
        base.Failed();

        ShowResult();
    }

    /// <summary>
    /// 25,000 points on a boss of 50,000 hp and 10 gold pay 5 stones.
    /// </summary>
    private void ShowResult()
    {
        int score = GameOption.Instance.legendScore;
        int gold = Convert.ToInt32(Math.Floor((double)script.gold * Math.Min(score, script.hp) / script.hp));
        UImgr.Instance.ShowLegendBossResult(score.ToString("N0"), gold);
    }
}
