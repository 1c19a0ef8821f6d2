/*
 * Lets the player pick a dragon difficulty level and enter dragon mode. Awake wires the enter,
 * previous and next buttons and shows the level label. OnEnable asks UpdateDragonDB for the
 * attempt count, which CheckEnter then shows. The enter button first checks saved clear flags in
 * PlayerPrefs, then passes Active to UpdateDragonDB.CheckTime. Active stores the level and mode in
 * GameOption and loads the dragon scene through Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DragonEnterUI : MonoBehaviour {

    public Button prev, next, btn;
    public Text lvStr;
    public Text enterStr;

    /// <summary>
    /// Selected level. OnPrev and OnNext keep it between 0 and max - 1.
    /// </summary>
    int lv = 0;
    /// <summary>
    /// Last attempt count reported by UpdateDragonDB. ChangeLanguage reuses it when it redraws the
    /// label.
    /// </summary>
    int count = 0;
    int max = Define.MAX_DRAGON_LV;

    void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
        prev.onClick.AddListener(() => { OnPrev(); });
        next.onClick.AddListener(() => { OnNext(); });

        Color c = Color.white;
        lvStr.text = Util.GetDragonLvText(lv,out c);
        lvStr.color = c;

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("dragon");

        // The event is static, so OnDestroy must remove this handler, or a language change would
        // call into a destroyed component.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage()
    {
        enterStr.text = string.Format("{0} {1}/{2}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("도전횟수"), count, Define.MAX_DRAGON_ENTER);
    }

    void OnEnable()
    {
        SingletonMonoBehaviour<UpdateDragonDB>.Instance.GetCount(CheckEnter);
    }

    void CheckEnter(int _count)
    {
        count = _count;
        enterStr.text = string.Format("{0} {1}/{2}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("도전횟수"), count, Define.MAX_DRAGON_ENTER);
    }

    void OnPrev()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        if (lv <= 0)
        {
            return;
        }
        
        lv--;

        Color c = Color.white;
        lvStr.text = Util.GetDragonLvText(lv, out c);
        lvStr.color = c;
    }

    void OnNext()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        // The upper stop is max - 1; with max = 3, for example, lv never goes past 2.
        if (lv >= max - 1)
        {
            return;
        }
        
        lv++;

        Color c = Color.white;
        lvStr.text = Util.GetDragonLvText(lv, out c);
        lvStr.color = c;
    }

    void Active()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.stage = lv;
        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.DRAGON;
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("dragon");
    }

    void OnClicked()
    {
        // Level 0 never needs a clear. For a higher level, entry is refused only when neither this
        // level nor the one below has a saved "CLEAR" flag. For example, lv 2 opens if
        // DRAGON_LV_CLEAR2 or DRAGON_LV_CLEAR1 holds "CLEAR".
        if(lv>0)
        {
            string saveClear = PlayerPrefs.GetString("DRAGON_LV_CLEAR" + (lv));
            if (!string.Equals("CLEAR", saveClear))
            {
                string saveClear2 = PlayerPrefs.GetString("DRAGON_LV_CLEAR" + (lv-1));
                if (!string.Equals("CLEAR", saveClear2))
                {
                    string levelStr = string.Empty;
                    // Only levels 1 and 2 get a localized name in the brackets; any other level
                    // leaves them empty.
                    switch (lv)
                    {
                        case 1: levelStr = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("쉬움"); break;
                        case 2: levelStr = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("보통"); break;
                    }
                    
                    string str = string.Format("[{0}] {1}", levelStr,SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("난이도를 클리어해야 합니다"));
                    SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str);
                    return;
                }
            }
        }

        // Active is private and referenced only here, so it runs only when UpdateDragonDB calls it
        // back.
        SingletonMonoBehaviour<UpdateDragonDB>.Instance.CheckTime(Active);
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
