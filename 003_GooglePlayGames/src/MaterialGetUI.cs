/*
 * A single stage button in the material source list. Set stores the stage select and stage, shows
 * a one-based stage label and the localised select name, and enables the button only when
 * PlayerPrefs records the stage as cleared. Clicking writes the choice into GameOption and opens
 * the stage-entry dialog.
 */
using UnityEngine;

using UnityEngine.UI;
public partial class MaterialGetUI : MonoBehaviour
{
    public Text stageStr;
    public Text selectStr;
    public Button btn;

    public Image closeimage;

    int stage;
    int select;

    StageSelectScript script;
    void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }
    void ChangeLanguage()
    {
        // Uses script, which is assigned in Set, so it depends on Set having run before any
        // language change reaches this button.
        selectStr.text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage(script.name);
    }
    void OnClicked()
    {
        SingletonMonoBehaviour<GameOption>.Instance.selectStage = select;
        SingletonMonoBehaviour<GameOption>.Instance.stage = stage;
        // Selects below STAGE_FOREST_START_INDEX count as normal stages. The flag is passed to
        // ShowStageEnter.
        bool isNormal = select < Define.STAGE_FOREST_START_INDEX;
        SingletonMonoBehaviour<UImgr>.Instance.ShowStageEnter(isNormal);
    }

    public void Set(StageGetInfo info)
    {
        select = info.select;
        stage = info.stage;

        script = Singleton<ScriptMgr>.Instance.StageSelectScript[select];

        ChangeLanguage();

        // Stage indices are zero-based, so stage 0 is shown as "STAGE 1".
        stageStr.text = string.Format("STAGE {0}", stage + 1);

        // For select 2 and stage 4 the key is "STAGE_CLEARSELECT24" followed by "STAGE4", that is
        // "STAGE_CLEARSELECT2STAGE4". A missing key yields "False".
        string findStage = PlayerPrefs.GetString("STAGE_CLEARSELECT" + select + "STAGE" + stage, "False");

        // Only the exact value "CLEAR" counts as cleared. Any other value disables the button and
        // shows the lock image.
        bool isClear = string.Equals("CLEAR", findStage);
        btn.enabled = isClear;
        closeimage.enabled = !isClear;
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }

}
