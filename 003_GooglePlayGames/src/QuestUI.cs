/*
 * A quest row showing the title, progress text, a fill bar and the reward. Its button is enabled
 * only once progress reaches the quest's target. Claiming subtracts the target as many times as it
 * fits, both locally and in QuestMgr. It then grants the reward once per completion and shows a
 * coloured message.
 */
using UnityEngine;

using UnityEngine.UI;
public partial class QuestUI : MonoBehaviour
{

    [Header("Refer")]
    public Text title;
    public Text valueStr;
    public Image[] rewardImages;
    public Image questImage;
    public Text reward;

    QuestScript script;
    /// <summary>
    /// Local copy of the progress. Set and OnClicked keep it in step with the QuestMgr value.
    /// </summary>
    int value;
    /// <summary>
    /// Position in the quest list, cast back to QuestType when the QuestMgr counter is reduced.
    /// </summary>
    int id;

    public Image bar;

    public Button btn;

    void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }
    void ChangeLanguage()
    {
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                title.text = script.nameJap;
                break;
            case LanguageType.ENGLISH:
                title.text = script.nameEng;
                break;
            case LanguageType.KOREAN:
                title.text = script.name;
                break;
        }
    }

    public void Init(int _id, QuestScript _script)
    {
        script = _script;

        // The title uses the script's name for the current language, so script must be assigned
        // before this call.
        ChangeLanguage();
      
        id = _id;
        questImage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        System.Array.ForEach(rewardImages, r => { r.sprite = Util.GetRewardImage(script.type); });
        reward.text = script.reward.ToString();
        reward.color = Util.GetRewardColor(script.type);
        SetValue();
    }

    public void Set(int _value)
    {
        value = _value;
        SetValue();
    }

    void OnClicked()
    {

        if (value < script.value)
            return;

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("coin");
        int count = 0;
        // Claims every completed cycle at once. With value 25 and target 10 the loop runs twice,
        // leaving 5, and the reward is multiplied by 2.
        while (true)
        {
            value -= script.value;
            count++;
            // Each pass also reduces the stored counter, so QuestMgr and PlayerPrefs end with the
            // same remainder as the local value.
            QuestMgr.Instance.Subtract((QuestType)id, script.value);

            if (value < script.value)
                break;
        }
        int r = script.reward * count;
        Util.GetReward(r, script.type);

        SetValue();

        string msg = string.Format("{0} +{1}", Util.GetRewardName(script.type), r);
        Color col = Util.GetRewardColor(script.type);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(msg, col);
    }

    void CheckBtn()
    {
        bool isBtn = value < script.value;
        btn.enabled = !isBtn;
    }

    void SetValue()
    {
        valueStr.text = value + " / " + script.value;
        // Fill is the ratio of progress to target, so 5 of 10 gives 0.5. The conversion to float
        // avoids integer division.
        bar.fillAmount = System.Convert.ToSingle(value) / script.value;
        CheckBtn();
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
