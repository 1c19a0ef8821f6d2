/*
 * Acts as one floor button in the tower list. Init compares the floor with GameOption.tower: only
 * the matching floor is marked enterable. Floors up to that one are white, and later floors are
 * red and locked. A click passes the floor index and that flag to TowerMgrUI, which updates the
 * info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerUI : MonoBehaviour
{
    Image image;
    public Image lockimage;
    public Text indexStr;
    Button btn;
    TowerScript script;
    bool isClear;

    void Awake()
    {
        image = GetComponent<Image>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    public void Init(TowerScript _script)
    {
        script = _script;
        indexStr.text = string.Format("{0}{1}", script.index + 1, 
            SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("층"));
        int index = SingletonMonoBehaviour<GameOption>.Instance.tower;
        isClear = script.index == index;
        image.color = script.index <= index ? Color.white : Color.red;
        lockimage.enabled = (script.index > index);
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<TowerMgrUI>.Instance.OnClicked(script.index, isClear);
    }

}
