/*
 * Difficulty level picker with left and right arrows. The arrows work only for a cleared stage and
 * keep the level within 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageLvUI : MonoBehaviour {
    public Button left;
    public Button right;
    int lv = 0;
    int max = 3;
    public Text lvStr;
    bool isClear = false;

    void Awake() {
        left.onClick.AddListener(() => { OnLeft(); });
        right.onClick.AddListener(() => { OnRight(); });
    }

    public void Init(int _lv, bool _isClear) {
        // Init does not clamp: a start of 5 shows 5, a left press drops it to 4, and right presses
        // are refused until it falls below 3.
        lv = _lv;
        lvStr.text = lv.ToString();
        isClear = _isClear;
    }

    public int GetLv() {
        return lv;
    }

    void OnLeft() {
        if (!isClear) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("스테이지를 클리어해야 합니다!"));
            return;
        }
        if (lv <= 1) {
            return;
        }
        lv--;
        lvStr.text = lv.ToString();
    }

    void OnRight() {
        if (!isClear) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("스테이지를 클리어해야 합니다!"));
            return;
        }
        if (lv >= max) {
            return;
        }
        lv++;
        lvStr.text = lv.ToString();
    }
}
