/*
 * Coordinates synthesis: it holds both pools, the running count of enrolled units, and the chosen
 * part and rating. Enrollment and Release keep count in step with the pools. OnAuto fills up to
 * the next full batch. OnSynthesis accepts only whole batches: it commits the enrollment, closes
 * the panel, grants items at rating value minus one, then reports progress and a leaderboard
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class SynthesisToTalMgrUI : SingletonMonoBehaviour<SynthesisToTalMgrUI>
{
    public EnrollmentMgrUI enrollmentMgrUI;
    public SynthesisMgrUI synthesisMgrUI;

    public Button autobtn;

    public Button synthesisBtn;

    int count;

    ItemParts parts;
    ItemRating rating;

    void Awake()
    {
        // Both pools are built once here, before any Set call can index them.
        enrollmentMgrUI.Init();
        synthesisMgrUI.Init();

        autobtn.onClick.AddListener(() => OnAuto());
        synthesisBtn.onClick.AddListener(() => OnSynthesis());
    }

    void OnEnable()
    {
        // count restarts at zero each time the panel is enabled.
        count = 0;
    }

    void OnAuto()
    {
        int mod = count % Define.MAX_SYNTHESIS_COUNT;
        // remain is how many more units complete the current batch; an exact multiple gives 0, so
        // only the multiple-of-three pass in OnAuto runs.
        int remain = mod > 0 ? Define.MAX_SYNTHESIS_COUNT - mod : 0;

        enrollmentMgrUI.OnAuto(remain);
    }

    void OnSynthesis()
    {
        if (count <= 0)
            return;

        // A partial batch is rejected with a localized message and nothing is committed.
        if(count % Define.MAX_SYNTHESIS_COUNT != 0)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("합성 재료가 부족합니다"));
            return;
        }
        enrollmentMgrUI.OnSynthesis();
        gameObject.SetActive(false);

        // One item is granted per full batch; a count of twice the batch size gives 2.
        int synthesissCount = count / Define.MAX_SYNTHESIS_COUNT;

        SingletonMonoBehaviour<InvenMgr>.Instance.GetItem((ItemRating)((int)rating - 1), parts, synthesissCount);

        Singleton<QuestMgr>.Instance.Add(QuestType.ITEM_SYNTHESIS, synthesissCount);

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        SingletonMonoBehaviour<EffectMgr>.Instance.LaunchGetCha(Color.white);

		Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100, (bool success) => { });

        // The running total lives in PlayerPrefs and reads as 0 when the key is missing. It is
        // saved before the score is reported.
        int save = PlayerPrefs.GetInt("LEADERBOARD_SYNTHESIS");
        save++;
        PlayerPrefs.SetInt("LEADERBOARD_SYNTHESIS", save);
        PlayerPrefs.Save();

        Social.ReportScore(save, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => { });
    }

    public void Set(ItemParts _parts, ItemRating _rating)
    {
        parts = _parts;
        rating = _rating;

        enrollmentMgrUI.Set(parts, rating);
        synthesisMgrUI.Set(parts, rating);
    }

    /// <summary>
    /// index is the item's script index, used as the synthesis slot position.
    /// </summary>
    public void Enrollment(int index)
    {
        synthesisMgrUI.Enrollment(index);
        count++;
    }

    public void Release(int index)
    {
        enrollmentMgrUI.Release(index);
        count--;
    }
}
