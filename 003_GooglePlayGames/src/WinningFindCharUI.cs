/*
 * One ranking entry shows its rank as ranking + 1 followed by a localized suffix. It decodes the
 * entry's equipment and relic strings into ItemInfo values and draws the helmet sprite. A click
 * hands the nick, ranking, equips and relic to WinningUI.OnInfo. The rank text is rebuilt whenever
 * LanguageMgr raises OnChangeLanguage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class WinningFindCharUI : MonoBehaviour
{
    public Text rankStr;
    Button btn;
    public SpriteRenderer helmet;

    ItemInfo[] equips;

    int ranking;

    RankingListInfo rankinfo;

    /// <summary>
    /// The same relic object is reused across Set calls; Set resets its index to -1 each time.
    /// </summary>
    ItemInfo relics = new ItemInfo();

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => OnClicked());

        int length = System.Enum.GetValues(typeof(ItemParts)).Length;
        equips = new ItemInfo[length];

        // Registered on a static event; OnDestroy removes it.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage()
    {
        // ranking is zero-based, so ranking 0 shows as 1.
        rankStr.text = string.Format("{0}{1}", ranking + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
    }


    /// <summary>
    /// Rebuilds default slots before each decode, so parts missing from the string keep their
    /// defaults.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < equips.Length; i++)
        {
            ItemInfo info = new ItemInfo();
            info.index = 0;
            info.parts = (ItemParts)i;
            equips[i] = info;
        }


        // 반지 2개.
        equips[(int)ItemParts.NECK].index = -1;
        equips[(int)ItemParts.RING].index = -1;

        // Default slots take the minimum value from their item script.
        for (int i = 0; i < equips.Length; i++)
        {
            ItemInfo info = equips[i];
            if (info.index != -1)
            {
                ItemScript s = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
                info.value = s.min;
            }
        }
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<WinningUI>.Instance.OnInfo(rankinfo.nick, ranking, equips, relics);
    }

    public void Set(RankingListInfo _info)
    {
        rankinfo = _info;
        Reset();
        ranking = _info.ranking;
        ChangeLanguage();

        string[] split1 = _info.equips.Split('&');

        // Uses the same format as the player lookup: the trailing '&' piece and the last '|' piece
        // of each entry are skipped.
        for (int i = 0; i < split1.Length - 1; i++)
        {
            string[] split2 = split1[i].Split('|');
            Queue<int> queue = new Queue<int>();

            for (int j = 0; j < split2.Length - 1; j++)
            {
                // Commas are removed before parsing, so "1,200" becomes 1200.
                split2[j] = split2[j].Replace(",", string.Empty);

                queue.Enqueue(int.Parse(split2[j]));
            }

            ItemInfo info = new ItemInfo();
            info.parts = (ItemParts)i;
            info.rating = (ItemRating)queue.Dequeue();
            info.index = queue.Dequeue();
            info.lv = queue.Dequeue();
            info.value = queue.Dequeue();
            // Optional fields are read in order while numbers remain.
            if (queue.Count > 0)
            {
                info.add1 = queue.Dequeue();
            }

            if (queue.Count > 0)
            {
                info.awakening = queue.Dequeue();
            }

            if (queue.Count > 0)
            {
                info.add2 = queue.Dequeue();
            }
            
            equips[i] = info;
        }

        // Reset before decoding so an entry without relics does not keep the previous entry's
        // relic.
        relics.index = -1;

        if (!string.IsNullOrEmpty(_info.relics))
        {
            split1 = _info.relics.Split('&');
            string[] split2 = split1[0].Split('|');
            Queue<int> queue = new Queue<int>();


            // Only the first relic entry is used; empty pieces are dropped, and the first two
            // numbers are index and level.
            for (int i = 0; i < split2.Length; i++)
            {
                split2[i] = split2[i].Replace(",", string.Empty);
                if (!string.IsNullOrEmpty(split2[i]))
                {
                    queue.Enqueue(int.Parse(split2[i]));
                }
            }

            relics.index = queue.Dequeue();
            relics.lv = queue.Dequeue();
        }

        SetHelmet();
    }

    public void SetHelmet()
    {
        // The slots are null until Reset fills them, so this needs Set to run first. Legend
        // awakening takes the sprite from the legend script by index; otherwise it comes from the
        // regular item script by rating and index.
        ItemInfo e = equips[(int)ItemParts.HELMET];
        if (e.awakening == (int)ItemAwakeningType.LEGEND)
        {
            LegendItemScript l = Singleton<ScriptMgr>.Instance.GetItemLegend(ItemParts.HELMET, e.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(l.image, SpritesType.ITEM);
        }
        else
        {
            ItemScript s = Singleton<ScriptMgr>.Instance.GetItem(ItemParts.HELMET, e.rating, e.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(s.image, SpritesType.ITEM);
        }
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed entry.
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
