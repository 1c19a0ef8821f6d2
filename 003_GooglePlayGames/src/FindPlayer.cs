/*
 * Builds the stats of a right-facing player character from given equipment, a relic, a level and a
 * collection string. The order matters: ChangeEquip calls SetInfo first, then applies gear and
 * collection bonuses, and only then level bonuses. The level step therefore scales whatever hp,
 * att and def hold after equipment. The number of completed collections is written into the given
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class FindPlayer : BaseCharacter {
    PlayerParts spriteParts;

    protected override void Awake() {
        base.Awake();
        viewDir = Vector3.right;
        charType = CharType.PLAYER;
        spriteParts = GetComponent<PlayerParts>();
    }

    public void ChangeEquip(ItemInfo[] equips, ItemInfo relics, int lv, string collection, Text collectionStr) {
        SetInfo();
        EquipApply(equips, relics, collection, collectionStr);
        LvApply(lv);
    }

    private void LvApply(int lv) {
        // Every 5 levels is one percent. For lv 23, m = 4, so att 500 gains Convert.ToInt32(500 *
        // 4 * 0.01) = 20 and AddCritical receives 4. Levels below 5 add nothing.
        int m = lv / 5;
        int add = Convert.ToInt32(info.hp * m * 0.01f);
        AddHp(add);
        add = Convert.ToInt32(info.att * m * 0.01f);
        AddAtt(add);
        add = Convert.ToInt32(info.def * m * 0.01f);
        AddDef(add);
        AddCritical(m);
        // hpPer applies to info.hp as it stands after AddHp. maxHp then takes the final value.
        info.hp += Convert.ToInt32(info.hp * info.hpPer * 0.01f);
        info.maxHp = info.hp;
    }

    private void EquipApply(ItemInfo[] equips, ItemInfo relics, string collection, Text collectionStr) {
        SingletonMonoBehaviour<InvenMgr>.Instance.EquipApply(this, equips, relics);

        List<int> collectionlist = new List<int>();
        List<CollectionScript> scriptlist = Singleton<ScriptMgr>.Instance.collectionScript;
        for (int i = 0; i < scriptlist.Count; ++i) {
            collectionlist.Add(0);
        }

        // One digit per collection script, and '1' means complete. A shorter string leaves the
        // rest incomplete, and digits past the scripts are not read. A character that is not a
        // digit throws.
        char[] c = collection.ToCharArray();
        for (int i = 0; i < c.Length && i < scriptlist.Count; ++i) {
            collectionlist[i] = int.Parse(c[i].ToString());
        }

        // Only the digit 1 counts; other digits are parsed but ignored.
        int collectionCount = 0;
        for (int i = 0; i < scriptlist.Count; ++i) {
            if (collectionlist[i] == 1) {
                var script = scriptlist[i];
                Singleton<ItemUpstateMgr>.Instance.UpState(this, script.type, script.value, 1);
                ++collectionCount;
            }
        }
        // The label is the localized text for the key, then completed over total, such as 3 / 12
        // when three of twelve scripts are marked 1.
        collectionStr.text = string.Format("{0}\n{1} / {2}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("컬렉션 완료"), collectionCount, scriptlist.Count);
    }
}
