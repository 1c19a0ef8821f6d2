using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result panel of a multi draw: each GetChaInfo is rolled and stored as GetChaUI does, and shown
/// in its own card. Cards are pooled and reused across draws. Tapping the panel closes it.
/// </summary>
public class GetChaMultiUI : MonoBehaviour
{
    public Transform parent;
    private Button btn;
    List<GetChaItemUI> uis = new List<GetChaItemUI>();

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }

    void OnClicked()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The effect takes the colour of the best rating drawn (the lowest enum value).
    /// </summary>
    public void SetList(List<GetChaInfo> list, bool isAudio)
    {
        uis.ForEach(u => u.gameObject.SetActive(false));
        ItemRating best = ItemRating.RATING_1;
        for (int i = 0; i < list.Count; i++)
        {
            ItemRating rating;
            ItemScript item = GetChaUI.GetCha(list[i], out rating);
            if (uis.Count <= i)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/GetChaItemUI");
                obj.transform.SetParent(parent, false);
                uis.Add(obj.GetComponent<GetChaItemUI>());
            }
            uis[i].gameObject.SetActive(true);
            uis[i].Set(item, list[i].parts, rating, 0, 0, true);
            if (rating < best)
            {
                best = rating;
            }
        }
        SingletonMonoBehaviour<EffectMgr>.Instance.LaunchGetCha(Util.GetRatingColor(best));
        if (isAudio)
        {
            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        }
    }
}
