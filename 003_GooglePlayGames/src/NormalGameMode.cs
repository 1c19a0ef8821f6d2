/*
 * Runs one normal-mode stage as a series of rounds with one NPC each, ending after stagelv NPCs
 * have died. Init loads the stage script and round limit from GameOption and must set them before
 * NextInit. NextInit titles the round, spawns the NPC and schedules GameStart two seconds later.
 * NpcDie counts kills and either hands control to GameMgr.Next or schedules Clear, which records
 * the stage as cleared in PlayerPrefs.
 */
using UnityEngine;

public class NormalGameMode : BaseGameMode
{
    private int round;
    private int maxRound;
    private int selectStage;
    private int stage;
    private StageScript script;

    public NormalGameMode()
    {
        mode = GameModeType.NORMAL;
    }

    public override void Init()
    {
        UImgr.Instance.ActiveReady();

        selectStage = GameOption.Instance.selectStage;
        stage = GameOption.Instance.stage;
        // GetStageScript returns the scripts for the selected chapter, and stage picks one of
        // them.
        script = ScriptMgr.Instance.GetStageScript(selectStage)[stage];
        round = 0;
        maxRound = GameOption.Instance.stagelv;

        NextInit();

        BgScript bgScript = ScriptMgr.Instance.BgScript[selectStage];
        StageMgr.Instance.SetBG(ScriptMgr.Instance.GetSprite(bgScript.image, SpritesType.BG));

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }
    }

    public override void PlayerDie(BaseCharacter player)
    {
        Invoke("Failed", 1.5f);
    }

    public override void Failed()
    {
        base.Failed();

        UImgr.Instance.ShowDefeat();
    }

    public override void NpcDie(BaseCharacter npc)
    {
        round++;

        if (round >= maxRound)
        {
            Invoke("Clear", 1.5f);
            return;
        }

        Next();
    }

    public override void NextInit()
    {
        // round is zero-based, so the first round with stagelv 3 reads "ROUND 1/3".
        StageMgr.Instance.SetTitle($"ROUND {round + 1}/{maxRound}");

        // This local shadows the field and reads the selection from GameOption again.
        int selectStage = GameOption.Instance.selectStage;
        StageSelectScript stageScript = ScriptMgr.Instance.StageSelectScript[selectStage];
        UImgr.Instance.SetRound(stageScript.name, round);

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
        // Every round spawns the first entry of the stage script, so round does not change which
        // NPC appears.
        SpawnScript spawnScript = script.list[0];
        int index = spawnScript.index;
        GameObject obj = ObjectPoolMgr.Instance.GetNpc(index);
        Npc npc = obj.GetComponent<Npc>();
        npc.position = StageMgr.Instance.npcPoint.position;
        npc.scriptIndex = index;
        npc.Initialize();
    }

    public override void Clear()
    {
        base.Clear();

        // With selectStage 2 and stage 3 the key is "STAGE_CLEARSELECT2STAGE3".
        PlayerPrefs.SetString("STAGE_CLEARSELECT" + selectStage + "STAGE" + stage, "CLEAR");
        PlayerPrefs.Save();

        UImgr.Instance.ShowStageClear(1);
    }

    private void Next()
    {
        GameMgr.Instance.Next();
    }
}
