/*
 * Slot that shows how many of one relic material are held, as "x{count}"; a click opens the screen
 * for getting it. Init must come before Check, which only re-reads the count from InvenMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingRelicsInvenUI : MonoBehaviour
{
    public Image image;
    public Text countStr;
    RelicsScript script;
    Button btn;


    private void Awake()
    {
        // Needs a Button on the same object.
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }

    public void Init(RelicsScript _script)
    {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        SetCount();
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<UImgr>.Instance.ShowMatGetStage(script);
    }


    public void Check()
    {
        SetCount();
    }


    public void SetCount()
    {
        BigInteger count = SingletonMonoBehaviour<InvenMgr>.Instance.GetMakingRelics(script.index);
        countStr.text = string.Format("x{0}", count);
    }
}
