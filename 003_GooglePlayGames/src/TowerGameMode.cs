/*
 * Runs a tower climb in which each round spawns the NPC listed for that round in the tower script.
 * The number of rounds therefore equals the length of that list. Init loads the script, starts the
 * first round through NextInit, spawns the player's pet and counts the tower entry. NpcDie
 * advances round and either moves on through GameMgr.Next or schedules Clear. A player death
 * schedules Failed, which also reports the failure to GameOption.
 */
using UnityEngine;

public class TowerGameMode : BaseGameMode
{
    private int round;
    private int maxRound;
    private TowerScript script;

    public TowerGameMode()
    {
        mode = GameModeType.TOWER;
    }

    public override void Init()
    {
        int tower = GameOption.Instance.tower;
        script = ScriptMgr.Instance.towerScript[tower];
        // This is set before NextInit because the title uses it; with five entries the rounds run
        // 0 to 4 and the fifth kill clears the tower.
        maxRound = script.list.Count;
        NextInit();

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }

        GameOption.Instance.AddTowerEnter();
    }

    public override void PlayerDie(BaseCharacter player)
    {
        Invoke("Failed", 1.5f);
    }

    public override void Failed()
    {
        base.Failed();

        UImgr.Instance.ShowTowerDefeat();
        GameOption.Instance.TowerFailed();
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
        StageMgr.Instance.SetTitle($"ROUND {round + 1}/{maxRound}");
        UImgr.Instance.SetRound(round);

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
        // round indexes the script directly, so it must stay below list.Count; NpcDie keeps it
        // there by clearing instead of advancing once round reaches maxRound.
        SpawnScript spawnScript = script.list[round];
        int index = spawnScript.index;
        GameObject obj = ObjectPoolMgr.Instance.GetTowerNpc(index);
        TowerNpc npc = obj.GetComponent<TowerNpc>();
        npc.position = StageMgr.Instance.npcPoint.position;
        npc.scriptIndex = index;
        npc.Initialize();

        // The NPC's pet comes from its character script, where -1 means none; otherwise a pooled
        // pet is placed at the second pet point and linked to the NPC.
        CharScript charScript = ScriptMgr.Instance.towerNpcScript[index];
        if (charScript.pet != -1)
        {
            obj = ObjectPoolMgr.Instance.GetPet();
            Pet pet = obj.GetComponent<Pet>();
            pet.transform.position = StageMgr.Instance.petPoint2.position;
            pet.transform.localRotation = StageMgr.Instance.petPoint2.localRotation;
            pet.Initialize(npc, charScript.pet, charScript.petlv);

            npc.SetPet(pet);
        }
    }

    public override void Clear()
    {
        base.Clear();

        //메세지 창 띄우는 곳.
        UImgr.Instance.ShowTowerResult();
    }

    private void Next()
    {
        GameMgr.Instance.Next();
    }



}
