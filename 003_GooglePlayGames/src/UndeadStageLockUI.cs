/*
 * Blocks a button until the undead stage group's unlock flag reads CLEAR, and shows a localized
 * notice when it does not.
 */
using UnityEngine;

public class UndeadStageLockUI : ButtonOnOffLockUI {
    public override bool IsValid() {
        string value = PlayerPrefs.GetString("STAGE_CLEARSELECT" + Define.STAGE_UNDEAD_START_INDEX + "STAGE" + -1, "False");
        // A missing key yields "False", so an unset flag counts as locked.
        bool isValid = string.Equals("CLEAR", value);
        if (false == isValid) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("[불타는 화산]을 클리어해야합니다!"));
            return false;
        }
        return true;
    }
}
