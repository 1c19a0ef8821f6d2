using UnityEngine;

/// <summary>
/// The event stage: one round for each event npc. The npcs never strike back; a hit may drop an
/// event pocket (EventNpc.OnDamagedEffect, counted in GameMgr's IngameInfo). After the last npc the
/// result panel shows the pockets picked up.
/// </summary>
public class EventGameMode : BaseGameMode
{
    private int round;
    private int maxRound;

    public EventGameMode()
    {
        mode = GameModeType.EVENT;
    }

    public override void Init()
    {
        UImgr.Instance.ActiveReady();

        round = 0;
        maxRound = ScriptMgr.Instance.eventNpcScript.Count;

        NextInit();

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }
    }

    public override void NpcDie(BaseCharacter npc)
    {
        round++;

        if (round >= maxRound)
        {
            Invoke("Clear", 1.5f);
            return;
        }

        GameMgr.Instance.Next();
    }

    public override void NextInit()
    {
        // round is zero-based, so the first fight reads ROUND 1/2.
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

    /// <summary>
    /// An event npc destroys itself when the round is over, so it is made from the prefab its row
    /// names.
    /// </summary>
    private void SpawnNpc()
    {
        CharScript script = ScriptMgr.Instance.eventNpcScript[round];
        GameObject obj = ResourceMgr.Instance.ResourcesLoad("Npc/" + script.prefab);
        EventNpc npc = obj.GetComponent<EventNpc>();
        npc.position = StageMgr.Instance.npcPoint.position;
        npc.scriptIndex = round;
        npc.Initialize();
    }

    public override void Clear()
    {
        base.Clear();

        UImgr.Instance.ShowEventResult();
    }
}
