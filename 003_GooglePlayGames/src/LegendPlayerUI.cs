/*
 * Shows one rival card on the legend boss screen, rebuilding that player's equipment and relic
 * from the ranking record's encoded strings. Set resets the equipment to defaults, parses the
 * record over them, then picks the helmet sprite. The info button hands the parsed data to
 * LegendBossEnterUI. The fight button checks entry and then switches to the legend boss scene with
 * this record as the opponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegendPlayerUI : MonoBehaviour {
    public Text nameStr;
    public Text lvStr;
    public Button btn;
    public Button infobtn;
    public SpriteRenderer helmet;

    ItemInfo[] equips = null;
    RankingListInfo pvpNpcRank = null;
    int ranking = 0;
    ItemInfo relics = new ItemInfo();

    void Awake() {
        btn.onClick.AddListener(() => { OnClicked(); });
        infobtn.onClick.AddListener(() => { OnInfo(); });

        int count = System.Enum.GetValues(typeof(ItemParts)).Length;
        // One slot per ItemParts value; Reset and Set index this array, so they must run after
        // Awake.
        equips = new ItemInfo[count];
    }

    void Reset() {
        for (int i = 0; i < equips.Length; i++) {
            ItemInfo info = new ItemInfo();
            info.index = 0;
            info.parts = (ItemParts)i;
            equips[i] = info;
        }
        // Neck and ring slots start empty (-1) and skip the value lookup below.
        equips[(int)ItemParts.NECK].index = -1;
        equips[(int)ItemParts.RING].index = -1;
        for (int i = 0; i < equips.Length; i++) {
            var e = equips[i];
            if (e.index != -1) {
                var v = Singleton<ScriptMgr>.Instance.GetItem(e.parts, e.rating, e.index);
                // Every other slot defaults to its index 0 item with the minimum value from the
                // item script.
                e.value = v.min;
            }
        }
    }
    void OnInfo() {
        SingletonMonoBehaviour<LegendBossEnterUI>.Instance.OnInfo(nameStr.text, ranking, equips, relics);
    }
    public void SetBtn(bool active) {
        // Only the fight button is toggled; the info button stays clickable.
        btn.enabled = active;
    }

    void OnClicked() {
        SingletonMonoBehaviour<UpdateDragonDB>.Instance.CheckLegendEnter(LoadingLegendBoss);
    }

    void LoadingLegendBoss() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.LEGEND_BOSS;
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("legendboss");
        SingletonMonoBehaviour<GameOption>.Instance.SetPvpNpc(pvpNpcRank);
    }

    public void Set(RankingListInfo _info) {
        Reset();
        pvpNpcRank = _info;
        ranking = _info.ranking;

        nameStr.text = _info.nick;
        lvStr.text = string.Format("LV.{0}", _info.lv.ToString());
        // Each '&'-separated record fills the part whose enum value equals its position. The final
        // piece is skipped, so the string is expected to end with '&'.
        string[] records = _info.equips.Split('&');
        for (int i = 0; i < records.Length - 1; i++) {
            var eqstrs = records[i].Split('|');
            var q = new Queue<int>();
            // Fields are '|'-separated, the last one is skipped, and commas are stripped:
            // "3|12|5|1,200|" yields rating 3, index 12, lv 5, value 1200.
            for (int j = 0; j < eqstrs.Length - 1; j++) {
                eqstrs[j] = eqstrs[j].Replace(",", string.Empty);
                q.Enqueue(int.Parse(eqstrs[j]));
            }
            ItemInfo info = new ItemInfo();
            info.parts = (ItemParts)i;
            info.rating = (ItemRating)q.Dequeue();
            info.index = q.Dequeue();
            info.lv = q.Dequeue();
            info.value = q.Dequeue();
            // The last three fields are optional and are taken in the order add1, awakening, add2.
            if (q.Count > 0)
                info.add1 = q.Dequeue();
            if (q.Count > 0)
                info.awakening = q.Dequeue();
            if (q.Count > 0)
                info.add2 = q.Dequeue();
            this.equips[i] = info;
        }
        // relics is reused across calls, so its index is reset to -1 (none) before parsing.
        relics.index = -1;
        if (!string.IsNullOrEmpty(_info.relics)) {
            records = _info.relics.Split('&');
            var eqstrs = records[0].Split('|');
            var q = new Queue<int>();
            // Unlike the equipment fields, every relic field is read and empty ones are dropped.
            // Only the first record's index and level are used.
            for (int j = 0; j < eqstrs.Length; j++) {
                eqstrs[j] = eqstrs[j].Replace(",", string.Empty);
                if (!string.IsNullOrEmpty(eqstrs[j]))
                    q.Enqueue(int.Parse(eqstrs[j]));
            }
            relics.index = q.Dequeue();
            relics.lv = q.Dequeue();
        }
        SetHelmet();
    }

    public void SetHelmet() {
        var item = equips[(int)ItemParts.HELMET];
        // Legend-awakened helmets come from the legend item table; all others come from the
        // regular table by rating and index.
        if (item.awakening == (int)ItemAwakeningType.LEGEND) {
            var script = Singleton<ScriptMgr>.Instance.GetItemLegend(ItemParts.HELMET, item.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
        else {
            var script = Singleton<ScriptMgr>.Instance.GetItem(ItemParts.HELMET, item.rating, item.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
    }
}
