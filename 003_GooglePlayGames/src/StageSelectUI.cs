/*
 * Button for a stage group, enabled only when the group's unlock flag
 * STAGE_CLEARSELECT{index}STAGE-1 reads CLEAR.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectUI : MonoBehaviour {
	public Image closeImage;
	Button btn;
    public int index;

	void Awake () {
		btn = GetComponent<Button>();
		btn.onClick.AddListener(() => { OnClicked(); });
		Init();
	}

    /// <summary>
    /// Runs on Awake; calling it again rereads the flag.
    /// </summary>
    public void Init() { 
        string value = PlayerPrefs.GetString("STAGE_CLEARSELECT" + index + "STAGE" + -1, "False");
        bool isValid = string.Equals("CLEAR", value);
        btn.enabled = isValid;
        closeImage.enabled = isValid == false;
    }

	void OnClicked () {
        // The group is stored before StageMgrUI builds its buttons.
        SingletonMonoBehaviour<GameOption>.Instance.selectStage = index;
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<StageMgrUI>.Instance.OnClicked(index);
	}
}
