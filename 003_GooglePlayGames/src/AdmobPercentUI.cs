/*
 * On each click, shows an interstitial ad when Util.Rand, given rand, returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdmobPercentUI : MonoBehaviour {
    public float rand;
    Button btn;

    void Awake() {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnClicked();
        });
    }

    public void OnClicked() {
        if (Util.Rand(rand)) {
            SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
        }
    }
}
