using UnityEngine;

/// <summary>
/// Infinity mode: the tower npcs one after another without end, going round the table again
/// stronger each time (TowerNpc.InfinityInit). Every npc beaten gives an infinity box; when the
/// player falls the result panel shows the boxes won.
/// </summary>
public class InfinityGameMode : BaseGameMode
{
    private int round;

    public InfinityGameMode()
    {
        mode = GameModeType.INFINITY;
    }

    public override void Init()
    {
        UImgr.Instance.ActiveReady();

        round = 0;
        NextInit();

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

        UImgr.Instance.ShowEventResult();
    }

    public override void NpcDie(BaseCharacter npc)
    {
        round++;

        GameMgr.Instance.AddMaterial();
        InvenMgr.Instance.AddMaterial((int)MaterialType.INFINITY_BOX, 1);
        InfinityIngameUI.Instance.AddBox(1);

        GameMgr.Instance.Next();
    }

    public override void NextInit()
    {
        StageMgr.Instance.SetTitle($"ROUND {round + 1}");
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
    /// Round 7 of a table of 5 npcs is npc 2 on its second time round (multi 1).
    /// </summary>
    private void SpawnNpc()
    {
        int count = ScriptMgr.Instance.towerNpcScript.Count;
        int index = round % count;
        GameObject obj = ObjectPoolMgr.Instance.GetTowerNpc(index);
        TowerNpc npc = obj.GetComponent<TowerNpc>();
        npc.position = StageMgr.Instance.npcPoint.position;
        npc.scriptIndex = index;
        npc.Initialize();
        npc.InfinityInit(round / count);
    }
}
