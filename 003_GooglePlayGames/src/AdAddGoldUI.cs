/*
 * Shows a gold amount in a popup and wires its two buttons to report back through one callback;
 * only the cancel button also hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdAddGoldUI : MonoBehaviour {
    public Text goldStr;
    int gold;
    public Button okBtn;
    public Button cancelBtn;

    void OnClicked() {
        
    }

    public void Show(int _gold, System.Action clicked) {
        gold = _gold;
        goldStr.text = gold.ToCalcValue();
        // Clearing the listeners first stops repeated Show calls from stacking handlers, so each
        // click runs clicked once.
        okBtn.onClick.RemoveAllListeners();
        okBtn.onClick.AddListener(() => {
            OnClicked();
            clicked.Invoke();
        });
        cancelBtn.onClick.RemoveAllListeners();
        cancelBtn.onClick.AddListener(() => {
            gameObject.SetActive(false);
            clicked.Invoke();
        });
    }
}
