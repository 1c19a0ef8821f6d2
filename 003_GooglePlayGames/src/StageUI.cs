/*
 * One stage button, open only if the previous stage in its group is cleared. A click records the
 * group and stage and asks StageMgrUI to show the entry popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageUI : MonoBehaviour {
    public Image lockImage;
    Button btn;
    int stage = 0;
    int select = 0;
    bool isValidSelectRound = false;
    public Text stagestr;

    void Awake() {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    public void Init(int _select, int _stage, bool isValid = true) {
        select = _select;
        stage = _stage;
        // For stage 0 the key ends in STAGE-1, the group's own unlock flag, so the first stage
        // opens together with the group.
        string value = PlayerPrefs.GetString("STAGE_CLEARSELECT" + select + "STAGE" + (stage - 1), "False");
        bool isOpen = string.Equals("CLEAR", value);
        lockImage.enabled = isOpen == false;
        btn.enabled = isOpen;
        stagestr.text = (stage + 1).ToString();
        isValidSelectRound = isValid;
    }

    void OnClicked() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.selectStage = select;
        SingletonMonoBehaviour<GameOption>.Instance.stage = stage;
        SingletonMonoBehaviour<StageMgrUI>.Instance.Selected(isValidSelectRound);
    }
}
