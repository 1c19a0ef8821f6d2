/*
 * Displays one ad-driven buff button whose icon and localized texts come from an AdBuffScript,
 * with its cooldown run by the inherited PlayerPrefs timer under a key built from the buff type.
 * Awake runs first and marks the button bought when the stored package flag is set. Init, called
 * afterwards by AdBuffBtnMgrUI, clears that mark again for entries with index 2 or above. When the
 * inherited flow grants the reward, the matching buff is switched on in AdBuffCollTimeMgr, which
 * holds the value the game reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdBuffBtnUI : PlayerPrefsTimer {
    AdBuffScript script;
    AdBuffType type;
    
    public Image image;
    public Text nameStr;
    public Text exStr;
    public Text exStr2;
    public GameObject buyedbtn;

    protected override void Awake() {
        base.Awake();
        string data = PlayerPrefs.GetString("packagebuff");

        // Only the exact text BUYED counts as bought; any other stored value leaves the button
        // usable.
        bool isbuyed = string.Equals("BUYED", data);
        buyedbtn.SetActive(isbuyed);
        btn.enabled = !isbuyed;

        // The handler is on a static event, so the matching removal in OnDestroy keeps destroyed
        // buttons from being called.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage() {
        // Only these three languages change the texts; any other type leaves them as they were.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type) {
            case LanguageType.JAPANESE:
                nameStr.text = script.nameJap;
                exStr.text = script.exJap;
                // An empty second line hides exStr2, and no branch here shows it again.
                if (string.IsNullOrEmpty(script.ex2Jap)) {
                    exStr2.gameObject.SetActive(false);
                } else {
                    exStr2.text = script.ex2Jap;
                }
                break;
            case LanguageType.ENGLISH:
                nameStr.text = script.nameEng;
                exStr.text = script.exEng;
                if (string.IsNullOrEmpty(script.ex2Eng)) {
                    exStr2.gameObject.SetActive(false);
                } else {
                    exStr2.text = script.ex2Eng;
                }
                break;
            case LanguageType.KOREAN:
                nameStr.text = script.name;
                exStr.text = script.ex;
                if (string.IsNullOrEmpty(script.ex2)) {
                    exStr2.gameObject.SetActive(false);
                } else {
                    exStr2.text = script.ex2;
                }
                break;
        }
    }

    public void Buyed() {
        // Entries with index 2 and above are not part of the package and keep their button.
        if (script.index >= 2) {
            return;
        }

        buyedbtn.SetActive(true);
        btn.enabled = false;
    }

    public void Init(AdBuffScript _script) {
        script = _script;


        // Awake has already applied the package flag; these entries are not covered by it, so the
        // bought mark is taken off again.
        if (script.index >= 2) {
            buyedbtn.SetActive(false);
            btn.enabled = true;
        }

        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        ChangeLanguage();

        type = script.type;
        // The key format matches the one AdBuffCollTimeUI uses for the same buff type.
        str = string.Format("AdBuffType{0}", type);

        // The timer's Init runs only after str is set, and SetTime then applies the script's time.
        timerUI.Init(time, str);
        timerUI.SetTime(script.time);
    }

    protected override void Reward() {
		SingletonMonoBehaviour<UImgr>.Instance.ShowEx(nameStr.text, Color.white);
        // AdBuffCollTimeMgr looks entries up by the enum's int value, so this type must match a
        // list position there.
        SingletonMonoBehaviour<AdBuffCollTimeMgr>.Instance.Active(type);
    }

    void OnDestroy() {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
