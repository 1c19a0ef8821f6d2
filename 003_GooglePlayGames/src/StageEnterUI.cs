/*
 * Entry panel for a normal stage. On enable it reads the chosen group and stage from GameOption
 * and shows the stage's experience. It unlocks the ticket and difficulty controls only if that
 * stage was cleared. Entering writes the mode, group and chosen level back to GameOption and loads
 * the in-game scene. The ticket button swaps to the ticket panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageEnterUI : MonoBehaviour {
    public Text expStr;
    public Text stageStr;
    public Button enterbtn;
    public Button tiketbtn;
    bool isValidTiket = false;
    public Image lockimage;
    int stage = 0;
    int select = 0;
    public TiketUseUI tiketUI;
    public StageLvUI lvUI;
    void OnEnable() {
        select = SingletonMonoBehaviour<GameOption>.Instance.selectStage;
        stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
        stageStr.text = string.Format("STAGE {0}", stage + 1);

        // Group 0, stage 2 reads STAGE_CLEARSELECT0STAGE2; anything but CLEAR, including the
        // missing-key default, keeps the lock shown.
        string value = PlayerPrefs.GetString("STAGE_CLEARSELECT" + select + "STAGE" + stage, "False");
        isValidTiket = string.Equals("CLEAR", value);
        lockimage.enabled = isValidTiket == false;
        var list = Singleton<ScriptMgr>.Instance.stageMap;
        StageScript script = list[select][stage];
        // The level picker starts at the number of entries in the stage script's list.
        lvUI.Init(script.list.Count, isValidTiket);
        ChangeLanguage();
        // The handler is added on every enable and removed on disable.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }
    void ChangeLanguage() {
        var list = Singleton<ScriptMgr>.Instance.stageMap;
        StageScript script = list[select][stage];
        expStr.text = string.Format("{0} : {1}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("획득 경험치"), script.exp);
    }

    void Awake() {
        enterbtn.onClick.AddListener(() => { OnEnter(); });
        tiketbtn.onClick.AddListener(() => { OnTiket(); });
    }

    void OnEnter() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.NORMAL;
        SingletonMonoBehaviour<GameOption>.Instance.selectStage = select;
        // The picker's current value, which is still its starting count if no arrow was pressed.
        SingletonMonoBehaviour<GameOption>.Instance.stagelv = lvUI.GetLv();

        SingletonMonoBehaviour<GameOption>.Instance.SetStage(stage);
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("ingame");
    }

    void OnTiket() {
        // Groups from the undead start index onward refuse tickets before the clear check runs.
        if (select >= Define.STAGE_UNDEAD_START_INDEX) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("토벌권을\n사용할 수 없는 스테이지입니다!"));
            return;
        }
        if (!isValidTiket) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("스테이지를 클리어해야 합니다!"));
            return;
        }
        tiketUI.gameObject.SetActive(true);
        // Hiding this panel runs OnDisable, which removes the language handler.
        gameObject.SetActive(false);
    }

    void OnDisable() {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
