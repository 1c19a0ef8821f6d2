/*
 * Shows one PVP opponent candidate. Set parses the entry's equipment string into equips and shows
 * the helmet sprite. The info button passes name, rank and equips to RankingSelectMgrUI, and the
 * main button starts a PVP match against the stored entry. Awake must run before Set, because it
 * creates equips with one slot per ItemParts value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class RankingSelectUI : MonoBehaviour
{
    public Text nameStr;
    public Text lvStr;
    public Text rankStr;
    public Button btn;
    public Button infobtn;
    public SpriteRenderer helmet;

    ItemInfo[] equips;
    RankingListInfo pvpNpcRank;
    int ranking;

    private void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        infobtn.onClick.AddListener(() =>
        {
            OnInfo();
        });

        int length = Enum.GetValues(typeof(ItemParts)).Length;
        equips = new ItemInfo[length];
    }

    private void Reset()
    {
        // Slot i is treated as part (ItemParts)i, so ItemParts values are expected to run from 0
        // to length - 1.
        for (int i = 0; i < equips.Length; i++)
        {
            ItemInfo info = new ItemInfo();
            info.index = 0;
            info.parts = (ItemParts)i;
            equips[i] = info;
        }
        // NECK and RING start empty with index -1 and are skipped below. Every other slot starts
        // at index 0 and takes the item's minimum value.
        equips[(int)ItemParts.NECK].index = -1;
        equips[(int)ItemParts.RING].index = -1;

        for (int i = 0; i < equips.Length; i++)
        {
            ItemInfo info = equips[i];
            if (info.index == -1) continue;
            ItemScript item = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
            info.value = item.min;
        }
    }

    private void OnInfo()
    {
        SingletonMonoBehaviour<RankingSelectMgrUI>.Instance.OnInfo(nameStr.text, ranking, equips);
    }

    private void OnClicked()
    {
        int count = SingletonMonoBehaviour<GameOption>.Instance.battleEnter;
        // With no entries left the click is ignored, and no message is shown.
        if (count <= 0) return;

        // Before any Set there is no opponent, so the manager draws new candidates from above
        // instead.
        if (pvpNpcRank == null)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("다시 선택해주세요!"));
            SingletonMonoBehaviour<RankingSelectMgrUI>.Instance.OnUp();
            return;
        }

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.PVP;
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("pvp");
        SingletonMonoBehaviour<GameOption>.Instance.SetPvpNpc(pvpNpcRank);
    }

    public void Set(RankingListInfo _info)
    {
        Reset();

        pvpNpcRank = _info;
        this.ranking = _info.ranking;
        nameStr.text = _info.nick;
        
        rankStr.text = string.Format("{0}{1}", this.ranking + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        lvStr.text = _info.lv.ToString();

        // Parts are separated by '&' and fields by '|', each with a trailing separator, so the
        // last split piece is skipped at both levels. Commas inside a field are removed before
        // int.Parse. Example: "2|15|7|1,000|&" gives slot 0 rating 2, index 15, lv 7 and value
        // 1000, and leaves add1, awakening and add2 unset.
        string[] infos = _info.equips.Split('&');
        for(int i = 0; i < infos.Length -1; i++)
        {
            string[] parts = infos[i].Split('|');
            Queue<int> nums = new Queue<int>();
            for (int j = 0; j < parts.Length -1; j++)
            {
                parts[j] = parts[j].Replace(",", string.Empty);
                nums.Enqueue(int.Parse(parts[j]));
            }

            ItemInfo info = new ItemInfo();
            info.parts = (ItemParts)i;
            // Fewer than four numbers make Dequeue throw. Any further numbers fill add1, awakening
            // and add2, in that order.
            info.rating = (ItemRating)nums.Dequeue();
            info.index = nums.Dequeue();
            info.lv = nums.Dequeue();
            info.value = nums.Dequeue();

            if (nums.Count > 0)
                info.add1 = nums.Dequeue();
            if (nums.Count > 0)
                info.awakening = nums.Dequeue();
            if (nums.Count > 0)
                info.add2 = nums.Dequeue();

            equips[i] = info;
        }
        SetHelmet();
    }

    public void SetHelmet()
    {
        ItemInfo info = equips[(int)ItemParts.HELMET];
        // Legend helmets are looked up by index alone, while other helmets also need the rating.
        if (info.awakening == (int)ItemAwakeningType.LEGEND)
        {
            LegendItemScript script = Singleton<ScriptMgr>.Instance.GetItemLegend(ItemParts.HELMET, info.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
        else
        {
            ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(ItemParts.HELMET, info.rating, info.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
    }
}
