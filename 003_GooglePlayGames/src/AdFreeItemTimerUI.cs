/*
 * Gives one random piece of equipment after a rewarded ad, gated by the server lock timer under
 * the AD_ITEM key. A click first checks that the inventory has room, then hands off to
 * CheckClicked, which may call Reward. Reward counts free slots per item part, picks a part that
 * still has room for each item, and opens the get panel with items capped at maxRating.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdItemInfo {
    public ItemParts parts;
}

public class AdFreeItemTimerUI : LockTimerServerUI {
    Button btn;
    int count = 1;
    int max;
    
    Dictionary<ItemParts, int> maps = new Dictionary<ItemParts, int>();

    public ItemRating maxRating;

    void Awake() {
        // Parts are later cast from 0 up to this count, so the ItemParts values must run from 0
        // without gaps.
        max = System.Enum.GetValues(typeof(ItemParts)).Length;
        Init(lockTime, "AD_ITEM", Reward);
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnClicked();
        });
    }

    /// <summary>
    /// Once the ad was watched: free slots are counted per part first, so GetRandParts only picks
    /// parts that still have room.
    /// </summary>
    void Reward() {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        UpdateTimer();
        // maps is rebuilt on every reward so the free-slot counts reflect the inventory at this
        // moment.
        maps.Clear();


        for (int i = 0; i < max; i++) {
            maps.Add((ItemParts)i, SingletonMonoBehaviour<InvenMgr>.Instance.GetValidInvenCount((ItemParts)i));
        }        
        List<GetChaInfo> list = new List<GetChaInfo>();

        for (int i = 0; i < count; i++) {
            GetChaInfo info = new GetChaInfo();
            ItemParts parts = GetRandParts();
            info.parts = parts;
            info.maxRating = maxRating;

            list.Add(info);
        }

        // isAudio is false because the itemGet effect already played above.
        SingletonMonoBehaviour<UImgr>.Instance.ShowGetCha(ref list, false);
        });
    }

    /// <summary>
    /// Draws parts at random until one still has a free slot and takes that slot from maps, so
    /// several items in one reward never overfill a part. It relies on OnClicked having confirmed
    /// inventory room beforehand.
    /// </summary>
    ItemParts GetRandParts() {
        int maxCount = System.Enum.GetValues(typeof(ItemParts)).Length;
        int r;
        ItemParts parts;
        while (true) {
            r = Util.Rand(0, maxCount);
            parts = (ItemParts)r;
            int count = maps[parts];
            if (count > 0) {
                maps[parts]--;
                break;
            }
        }
        return parts;
    }

    void OnClicked() {
        // The inventory check runs before the lock timer is consulted, so a full bag never reaches
        // Reward.
        bool isVaild = SingletonMonoBehaviour<InvenMgr>.Instance.IValidTotalInven(count);
        if (!isVaild) {            
            // The message is looked up through LanguageMgr by its Korean key.
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("가방이 꽉 찼습니다"));
            return;
        }
        CheckClicked();
    }
}
