/*
 * Persistent singleton that owns the SceneMgr, runs one-time game data setup and starts scene
 * loads. Awake keeps it across scenes and creates the SceneMgr, which Update drives every frame.
 * Init, guarded to run once, seeds first-run PlayerPrefs and loads scripts and options, then
 * refreshes server data and logs in. Loaded and IsMainLoaded count finished load steps against
 * loadlist for the loading progress. LoadingScene gives GameOption a target name before switching
 * to the loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Main : SingletonMonoBehaviour<Main>
{
    private SceneMgr scenemgr;

    static Main main;
    private bool isInit;
    float curr = 0;
    List<int> loadlist = new List<int>();

    void Awake()
    {
        main = SingletonMonoBehaviour<Main>.Instance;
        DontDestroyOnLoad(this);
        scenemgr = new SceneMgr();
        scenemgr.Initialize();
    }

    public SceneType GetSceneType()
    {
        return scenemgr.GetSceneType();
    }

    /// <summary>
    /// In the main scene the player lives on MainUI; in any other scene, GameMgr supplies it.
    /// </summary>
    public BaseCharacter GetPlayer()
    {
        if(GetSceneType() == SceneType.MAIN)
        {
            return SingletonMonoBehaviour<MainUI>.Instance.player;
        }

        return SingletonMonoBehaviour<GameMgr>.Instance.GetPlayer();
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update()
    {
        if (scenemgr != null)
        {
            scenemgr.Update();
        }

    }

    public void ChangeScene(SceneType type)
    {
        scenemgr.ChangeScene(type);
    }

    public void OnStart()
    {
        Load();
    }

    void Load()
    {
        LoadingScene("main");
    }

    public void Init()
    {
        // Later calls do nothing, so the setup and login below run at most once for this Main
        // instance.
        if (isInit) return;

        isInit = true;

        DataInit();

        SingletonMonoBehaviour<UpdateDB>.Instance.RefreshDB();
        SingletonMonoBehaviour<UpdateDB>.Instance.CheckFixLv();
        SingletonMonoBehaviour<CheckRankReward>.Instance.Check();
        SingletonMonoBehaviour<MyServerLogin>.Instance.Login();

        SingletonMonoBehaviour<Resource>.Instance.Instantiate("Chat/chatMgrPrefab");
    }

    void DataInit()
    {
        string currStr = PlayerPrefs.GetString("FIRST");
        // A missing "FIRST" key means a first run: every stored pref is erased before the starter
        // data is written.
        if (string.IsNullOrEmpty(currStr))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("FIRST", "COMPLETE");

            int count = 3;
            for (int i = 0; i < count; i++)
            {
                ItemParts parts = (ItemParts)i;
                ItemRating rating = ItemRating.RATING_1;
                int index = 0;

                // Enum values join as their names, so with RATING_1 and index 0 the key ends in
                // "RATING_10". The first three ItemParts values get these keys.
                PlayerPrefs.SetString("ITEM_COLLECT" + parts + rating + index, "True");
                PlayerPrefs.SetString("ITEM_COLLECT_REWARD" + parts + rating + index, "True");
            }

            // Builds the key "STAGE_CLEARSELECT0STAGE-1".
            PlayerPrefs.SetString("STAGE_CLEARSELECT" + 0 + "STAGE" + (-1), "CLEAR");
        }

        currStr = PlayerPrefs.GetString("FIRST6");
        if (string.IsNullOrEmpty(currStr))
        {
            // This is a separate marker, so the four package keys are blanked once, even on
            // installs that already passed the first-run block.
            PlayerPrefs.SetString("FIRST6", "COMPLETE");

            PlayerPrefs.SetString("packagegold", string.Empty);
            PlayerPrefs.SetString("packagedia", string.Empty);
            PlayerPrefs.SetString("packagepet", string.Empty);
            PlayerPrefs.SetString("packagereinforcement", string.Empty);
        }

        PlayerPrefs.Save();

        // Only the count is read: six entries mean Loaded must be called six times before
        // IsMainLoaded returns true.
        loadlist.Add(1);
        loadlist.Add(1);

        loadlist.Add(1);

        loadlist.Add(1);
        loadlist.Add(1);
        loadlist.Add(1);

        Singleton<ScriptMgr>.Instance.LoadScript();
        OptionInit(true);
        SingletonMonoBehaviour<GameDataSave>.Instance.Load();
    }

    public void OptionInit(bool isLoading = true)
    {
        Singleton<LvMgr>.Instance.Init(isLoading);
        Singleton<QuestMgr>.Instance.Init(isLoading);
        SingletonMonoBehaviour<InvenMgr>.Instance.Init(isLoading);
        SingletonMonoBehaviour<GameOption>.Instance.Init(isLoading);
    }

    public void Loaded()
    {
        // curr is a float, so the ratio is fractional: after three calls, progress is 3 / 6 = 0.5.
        curr++;
        SingletonMonoBehaviour<LoadingMgr>.Instance.MainProgress(curr / loadlist.Count);
    }

    public bool IsMainLoaded()
    {
        return curr >= loadlist.Count;
    }

    IEnumerator Load(System.Action func)
    {
        func();
        yield return null;
    }

    public void LoadingScene(string load)
    {
        SingletonMonoBehaviour<GameOption>.Instance.SetLoad(load);
        // The loading scene is loaded by name; GameOption holds the real target.
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }
}
