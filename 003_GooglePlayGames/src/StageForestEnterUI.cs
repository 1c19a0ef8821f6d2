/*
 * Entry panel for a forest stage. It shows the stage's experience and relic drop chance, and
 * enters the stage at a fixed level of 2. The chance is the reward set's second entry plus a
 * per-stage bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageForestEnterUI : MonoBehaviour {
    public Text expStr;
    public Text percentStr;
    public Text stageStr;
    public Button enterbtn;
    int stage = 0;
    int select = 0;
    void OnEnable() {
        select = SingletonMonoBehaviour<GameOption>.Instance.selectStage;
        stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
        stageStr.text = string.Format("STAGE {0}", stage + 1);
        var list = Singleton<ScriptMgr>.Instance.stageMap;
        StageScript script = list[select][stage];
        ChangeLanguage();
        LanguageMgr.OnChangeLanguage += ChangeLanguage;

        StageSelectScript sscript = Singleton<ScriptMgr>.Instance.StageSelectScript[select];
        int index = sscript.rewardScriptIndex;
        var pscript = Singleton<ScriptMgr>.Instance.StageRewardPercentSetScript[index].list;
        // Entry 1 of the group's reward percent set is taken as the base relic chance.
        StageRewardPercentScript cscript = pscript[1];
        float percent = cscript.percent;
        // With a base of 1 and a bonus of 2, stage index 3 (shown as STAGE 4) reads 1 + 3 * 2 =
        // 7%.
        int relicsAdd = stage * Define.ADD_RELICS_PERCENT;
        // This label is written only on enable; ChangeLanguage refreshes just the experience text.
        percentStr.text = string.Format("{0} : {1}%", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("유물 조각 드랍확률"), percent + relicsAdd);
    }
    void ChangeLanguage() {
        var list = Singleton<ScriptMgr>.Instance.stageMap;
        StageScript script = list[select][stage];
        expStr.text = string.Format("{0} : {1}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("획득 경험치"), script.exp);
    }

    void Awake() {
        enterbtn.onClick.AddListener(() => { OnEnter(); });
    }

    void OnEnter() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.NORMAL;
        SingletonMonoBehaviour<GameOption>.Instance.selectStage = select;
        // This panel has no level picker, so the level is fixed.
        SingletonMonoBehaviour<GameOption>.Instance.stagelv = 2;

        SingletonMonoBehaviour<GameOption>.Instance.SetStage(stage);
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("ingame");
    }

    void OnDisable() {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
