/*
 * One inventory slot for a making item. Init stores the script and sets the sprite and count,
 * Check rereads the count from InvenMgr, and clicking the Button on the same object opens the
 * stage popup for that item.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakingItemInvenUI : MonoBehaviour
{
    public Image image;
    public Text countStr;

    MakingItemScript script;

    Button btn;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<UImgr>.Instance.ShowMatGetStage(script);
    }

    public void Init(MakingItemScript _script)
    {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        SetCount();
    }

    public void Check()
    {
        SetCount();
    }

    public void SetCount()
    {
        // The count is a BigInteger shown with all its digits, e.g. x1500.
        System.Numerics.BigInteger cnt = SingletonMonoBehaviour<InvenMgr>.Instance.GetMakingItems(script.index);
        countStr.text = string.Format("x{0}", cnt);
    }
}
