using UnityEngine;

/// <summary>
/// One fight against the boss GameOption.stage names (BossUI). Killing it pays its diamonds and
/// marks it cleared (BossResultUI.Set), which opens the next boss; losing shows the defeat panel.
/// </summary>
public class BossGameMode : BaseGameMode
{
    private int stage;
    private CharScript script;

    public BossGameMode()
    {
        mode = GameModeType.BOSS;
    }

    public override void Init()
    {
        UImgr.Instance.ActiveReady();

        stage = GameOption.Instance.stage;
        script = ScriptMgr.Instance.bossScript[stage];

        NextInit();

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }
    }

    public override void NextInit()
    {
        string name = script.name;
        switch (LanguageMgr.Instance.type)
        {
            case LanguageType.JAPANESE: name = script.nameJap; break;
            case LanguageType.ENGLISH: name = script.nameEng; break;
        }
        StageMgr.Instance.SetTitle(name);
        UImgr.Instance.SetStage(name);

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
    /// The boss destroys itself when it goes (Boss.ReleasePoolMgr), so it is made from its prefab
    /// rather than taken from a pool.
    /// </summary>
    private void SpawnNpc()
    {
        GameObject obj = ResourceMgr.Instance.ResourcesLoad("Npc/" + script.prefab);
        Boss boss = obj.GetComponent<Boss>();
        boss.position = StageMgr.Instance.npcPoint.position;
        boss.scriptIndex = stage;
        boss.Initialize();
    }

    public override void PlayerDie(BaseCharacter player)
    {
        Invoke("Failed", 1.5f);
    }

    public override void NpcDie(BaseCharacter npc)
    {
        Invoke("Clear", 1.5f);
    }

    public override void Clear()
    {
        base.Clear();

        UImgr.Instance.ShowBossResult(script.gold);
    }

    public override void Failed()
    {
        base.Failed();

        UImgr.Instance.ActiveDefeat();
    }
}
