/*
 * Shows one boss-stage entry. Init takes a CharScript and fills in the sprite, the localized name
 * and the gold text. It also wires a child LockTimerServerUI whose start and end actions disable
 * and re-enable the button. A click goes to the timer's CheckClicked, and Active, which Init
 * passed to the timer, sets up boss mode and loads the boss scene. Awake must run before Init,
 * because Init uses the timer that Awake finds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class BossUI : MonoBehaviour
{
    public Image image;
    public GameObject lockObj;
    public Text nameStr;
    public Text diaStr;
    private LockTimerServerUI timerUI;
    public Button btn;
    private CharScript script;

    void Awake()
    {
        btn.onClick.AddListener( () =>
        {
            OnClicked();
        } );
        timerUI = GetComponentInChildren<LockTimerServerUI>();
        lockObj.SetActive( false );

        // The event is static, so OnDestroy must remove this handler. ChangeLanguage reads script,
        // so it relies on Init having run.
        LanguageMgr.OnChangeLanguage += new LanguageMgr.OnChangeType( ChangeLanguage );
    }

    void ChangeLanguage()
    {
        switch( SingletonMonoBehaviour<LanguageMgr>.Instance.type )
        {
            case LanguageType.JAPANESE: nameStr.text = script.nameJap; break;
            case LanguageType.ENGLISH: nameStr.text = script.nameEng; break;
            // Korean uses the base name field; any other language value leaves the text as it was.
            case LanguageType.KOREAN: nameStr.text = script.name; break;
        }
    }
    void TimeCheck( bool isCheck )
    {
        btn.enabled = !isCheck;
    }

    public void Init( CharScript _script )
    {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite( script.image, SpritesType.SPRITES );

        ChangeLanguage();
        diaStr.text = script.gold.ToString();
        
        timerUI.SetAction( () =>
        {
            TimeCheck( true );
        },
        () =>
        {
            TimeCheck( false );
        } );
        timerUI.Init( Define.STAGE_BOSS_CLEAR_TERM, "BOSS_STAGE" + script.index, Active );
        Check();
    }

    void Check()
    {
        // Stage 0 is never locked by this check; stage n reads the clear flag of stage n-1, so
        // index 3 reads "BOSS_CLEAR2".
        if(script.index > 0 )
        {
            string str = PlayerPrefs.GetString( "BOSS_CLEAR" + (script.index-1 )  );

            bool isCheck = string.Equals( "CLEAR", str );
            lockObj.SetActive( !isCheck );
            // The button works only when the previous stage is cleared and the timer reports no
            // running lock.
            btn.enabled = isCheck & !timerUI.IsTimeCheck();
        }
    }

    void Active()
    {
        // The timer is updated before the scene load, so the cooldown for this stage starts as the
        // fight is entered.
        timerUI.UpdateTimer();
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.BOSS;
        SingletonMonoBehaviour<GameOption>.Instance.SetStage( script.index );

        SingletonMonoBehaviour<Main>.Instance.LoadingScene( "boss" );
    }
    void OnClicked()
    {
        timerUI.CheckClicked();
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }

}
