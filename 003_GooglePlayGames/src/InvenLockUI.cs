/*
 * Toggles an item's lock flag on each click, showing red when locked and white otherwise. The new
 * state is written to the item and saved in PlayerPrefs. Synthesis is enabled on the linked info
 * button only while the item is unlocked. Init must run before the first click.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvenLockUI : MonoBehaviour
{
    private Button btn;
    public Image image;
    private bool isLocked;
    private ItemInfo info;
    private ItemInfoBtnUI infoBtnUI;

    // Awake
    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => OnClicked());
    }

    // 초기화
    public void Init(ItemInfo _info, ItemInfoBtnUI _infoBtnUI)
    {
        info = _info;
        infoBtnUI = _infoBtnUI;

        isLocked = info.isLock;
        image.color = isLocked ? Color.red : Color.white;
    }

    // 클릭 시
    public void OnClicked()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        isLocked = !isLocked;
        image.color = isLocked ? Color.red : Color.white;
        info.isLock = isLocked;

        // The key joins the part number and item id, so each item keeps its own saved state,
        // stored as True or False.
        PlayerPrefs.SetString("INVEN_LOCK" + (int)info.parts + info.id, isLocked.ToString());
        PlayerPrefs.Save();

        infoBtnUI.SetSynthesis(!isLocked);
    }
}
