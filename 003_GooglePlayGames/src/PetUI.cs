/*
 * One button in the pet list; Init must store its pet script before Check runs. Check reads the
 * pet's level from InvenMgr and shows a lock cover with no level text below 0, or "LV.n"
 * otherwise. It switches to the second image above level 10. A click reports the pet's index to
 * PetMgrUI, and ActiveClicked toggles the selection highlight.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetUI : MonoBehaviour
{
    public Image image, clicked, close;
    public Text lvStr;

    Button btn;
    PetScript script;
    bool isValid;
    // Use this for initialization
    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => OnClicked());
    }

    public void Init(PetScript _script)
    {
        script = _script;
    }

    public void Check()
    {
		PetInfo info = SingletonMonoBehaviour<InvenMgr>.Instance.petlist [script.index];
		isValid = info.lv >= 0;
        close.enabled = !isValid;
        if(isValid)
            lvStr.text = string.Format("LV.{0}", info.lv);
        else
            lvStr.text = string.Empty;
		if (info.lv > 10) {
			image.sprite = Singleton<ScriptMgr>.Instance.GetSprite (script.image2, SpritesType.SPRITES);
		} else
        	image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<PetMgrUI>.Instance.OnClicked(script.index);
    }

    public void ActiveClicked(bool active)
    {
        clicked.enabled = active;
    }
}
