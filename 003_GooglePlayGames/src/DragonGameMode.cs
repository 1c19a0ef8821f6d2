using UnityEngine;

/// <summary>
/// The dragon raid on the difficulty GameOption.stage names (DragonEnterUI): 60 seconds against
/// the dragon, every hit scoring (Dragon.OnDamagedEffect). Standing when the time runs out, or
/// killing the dragon, clears the difficulty (DRAGON_LV_CLEAR, which opens the next one in
/// DragonEnterUI); falling ends the raid uncleared. Either way the result panel sends the score.
/// </summary>
public class DragonGameMode : BaseGameMode
{
    private const float LIMIT_TIME = 60.0f;

    private int stage;
    private float time;
    private bool isPlay;

    public DragonGameMode()
    {
        mode = GameModeType.DRAGON;
    }

    public override void Init()
    {
        UImgr.Instance.ActiveReady();

        stage = GameOption.Instance.stage;
        time = LIMIT_TIME;

        NextInit();

        int pet = InvenMgr.Instance.currpet;
        if (pet != -1)
        {
            SpawnPet(StageMgr.Instance.petPoint, GameMgr.Instance.GetPlayer(), pet, InvenMgr.Instance.petlist[pet].lv);
        }
    }

    public override void NextInit()
    {
        Color c = Color.white;
        UImgr.Instance.SetStage(Util.GetDragonLvText(stage, out c));
        SetTitle();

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

    /// <summary>
    /// The seconds left, counted up to the whole second: 59.2 shows as 60.
    /// </summary>
    private void SetTitle()
    {
        StageMgr.Instance.SetTitle(string.Format("{0}{1}", Mathf.CeilToInt(time), LanguageMgr.Instance.GetLanguage("초")));
    }

    /// <summary>
    /// The dragon destroys itself when it goes, so it is made from the prefab its row names.
    /// </summary>
    private void SpawnNpc()
    {
        CharScript script = ScriptMgr.Instance.dragonScript[0];
        GameObject obj = ResourceMgr.Instance.ResourcesLoad("Npc/" + script.prefab);
        Dragon dragon = obj.GetComponent<Dragon>();
        dragon.position = StageMgr.Instance.npcPoint.position;
        dragon.scriptIndex = 0;
        dragon.Initialize();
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

        PlayerPrefs.SetString("DRAGON_LV_CLEAR" + stage, "CLEAR");
        PlayerPrefs.Save();

        UImgr.Instance.ShowDragonResult(true);
    }

    public override void Failed()
    {
        base.Failed();

        UImgr.Instance.ShowDragonResult(false);
    }
}
