/*
 * Spends the number of tickets shown in countStr and hands that count to the stage clear screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiketUseUI : MonoBehaviour {
    public Button btn;
    public Text countStr;

    void Awake() {
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnClicked() {
        if (string.IsNullOrEmpty(countStr.text)) return;
        int count = int.Parse(countStr.text);
        // A count of zero or less does nothing.
        if (count <= 0) return;
        bool isValid = Util.UseGoldRewardType(count, RewardType.TIKET);
        // A false result stops here with a shortage notice and leaves the panel open.
        if (!isValid) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("토벌권이 부족합니다"));
            return;
        }
        SingletonMonoBehaviour<UImgr>.Instance.ShowStageClear(count, true);
        // An interstitial ad is shown only when Util.Rand(5f) returns true, after the clear screen
        // opens.
        if (Util.Rand(5f))
            SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
        gameObject.SetActive(false);
    }
}
