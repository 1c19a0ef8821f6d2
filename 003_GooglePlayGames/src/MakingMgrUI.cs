/*
 * Builds the making list for one item part. At Awake it loads the making data and creates a
 * MakingUI button for each item of ratings 3, 4 and 5. Each time it is enabled, or Check is
 * called, every button re-tests its materials.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingMgrUI : MonoBehaviour
{
    public Transform parent;
    public ItemParts parts;
    List<MakingUI> uis = new List<MakingUI>();

    private void Awake()
    {
        Singleton<ScriptMgr>.Instance.LoadMaking();
        List<ItemRatingScript> list = Singleton<ScriptMgr>.Instance.itemMap[parts];

        for (int r = 3; r <= 5; ++r)
        {
            // itemMap[parts] is read by rating value here, so list[r] holds the items passed on
            // with rating r.
            List<ItemScript> ratinglist = list[r].list;
            for (int i = 0; i < ratinglist.Count; ++i)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MakingBtn");
                obj.transform.SetParent(parent, false);
                MakingUI ui = obj.GetComponent<MakingUI>();
                ui.Init(ratinglist[i], parts, (ItemRating)r, this);
                uis.Add(ui);
            }
        }
    }

    private void OnEnable()
    {
        Check();
    }

    public void Check()
    {
        uis.ForEach((u) =>
        {
            u.Check();
        });
    }
}
