using UnityEngine;
using UnityEngine.UI;

public class ButtonOnOffSingle : MonoBehaviour {
    public GameObject target;
    Button btn;

    void Awake() {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            ActiveTarget();
        });
    }

    /// <summary>
    /// Subclasses override this to block the toggle; a lock on the same object (ButtonOnOffLockUI)
    /// blocks it too.
    /// </summary>
    public virtual bool IsValid() {
        ButtonOnOffLockUI lockUI = GetComponent<ButtonOnOffLockUI>();
        return lockUI == null || lockUI.IsValid();
    }

    /// <summary>
    /// The click sound plays even when IsValid refuses the toggle.
    /// </summary>
    public void ActiveTarget() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        if (!IsValid()) {
            return;
        }
        target.SetActive(!target.activeSelf);
    }

}
