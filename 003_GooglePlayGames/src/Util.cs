/*
 * Collects stateless helpers that turn game enums into display text, colours and sprites, move
 * resources in and out of the shared GameOption singleton, and supply random numbers, rotations
 * and UI pointer checks. Text goes through the LanguageMgr singleton with a fixed lookup key per
 * enum value, and sprites come from the ScriptMgr singleton by sprite name. Most mappers start
 * from a default value and let a switch overwrite it, so an unmatched enum value yields that
 * default rather than an error. The spend helpers check the balance before they deduct anything,
 * and the reward helpers add to the matching GameOption counter.
 */
using System;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Util {
    /// <summary>
    /// Returns the UNIQUE sprite for every awakening type except LEGEND. The UNIQUE sprite is
    /// fetched first as the default, so a LEGEND call looks up two sprites.
    /// </summary>
    public static Sprite GetAwakeningImage(ItemAwakeningType type) {
        Sprite sprite = Singleton<ScriptMgr>.Instance.GetSprite("UNIQUE", SpritesType.SPRITES);

        switch(type) {
            case ItemAwakeningType.LEGEND:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("LEGEND", SpritesType.SPRITES);
                break;
        }

        return sprite;
    }

    /// <summary>
    /// Maps ratings 1 to 6 to their localized label by lookup key, and any other rating to an empty
    /// string.
    /// </summary>
    public static string GetRatingName(ItemRating rating) {
        string str = string.Empty;
        switch (rating) {
            case ItemRating.RATING_6:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("6성");
                break;
            case ItemRating.RATING_5:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("5성");
                break;
            case ItemRating.RATING_4:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("4성");
                break;
            case ItemRating.RATING_3:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("3성");
                break;
            case ItemRating.RATING_2:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("2성");
                break;
            case ItemRating.RATING_1:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("1성");
                break;
        }

        return str;
    }

    /// <summary>
    /// Formats a gold amount for the shop by language. ENGLISH divides by 1122.43 and JAPANESE by
    /// 10.15, both shown with two decimals, and every other language shows the plain amount with
    /// group separators. For example, 1000 gives "0.89" in ENGLISH, "98.52" in JAPANESE and "1,000"
    /// otherwise, with separators taken from the current culture.
    /// </summary>
    public static string GetShopExchangeRate(int gold) {
        LanguageType type = Util.GetLanguageType();
        string value = gold.ToString("N0");

        switch(type) {
            case LanguageType.ENGLISH:
                // The divisor is a float literal here, while the JAPANESE branch divides by a
                // double.
                value = (gold / 1122.43f).ToString("N2");
                break;
            case LanguageType.JAPANESE:
                value = (gold / 10.15).ToString("N2");
                break;

        }

        return value;
    }

    /// <summary>
    /// Prefers the language saved under PlayerPrefs key "LANGUAGE_TYPE". When nothing is saved it
    /// falls back to the device language.
    /// </summary>
    public static LanguageType GetLanguageType() {
        LanguageType type;

        string strType = PlayerPrefs.GetString("LANGUAGE_TYPE");

        if(!string.IsNullOrEmpty(strType)) {
            // Enum.Parse throws if the stored text is not the exact name of a LanguageType member,
            // so the value saved under this key must be such a name.
            type = (LanguageType)Enum.Parse(typeof(LanguageType), strType);
        } else {
            SystemLanguage nType = Application.systemLanguage;

            // Only an English device maps to ENGLISH. Every other system language, Japanese
            // included, falls back to KOREAN.
            switch(nType) {
                case SystemLanguage.English:
                    type = LanguageType.ENGLISH;
                    break;
                default:
                    type = LanguageType.KOREAN;
                    break;
            }
        }

        return type;
    }
    
    /// <summary>
    /// NECK gives ATT_PER and RING gives DEF_PER. Any other part keeps the ATT_PER default.
    /// </summary>
    public static AbilityType GetAcceAddOption(ItemParts parts) {
        AbilityType type = AbilityType.ATT_PER;

        switch(parts) {
            case ItemParts.NECK:
                type = AbilityType.ATT_PER;
                break;
            case ItemParts.RING:
                type = AbilityType.DEF_PER;
                break;
        }

        return type;
    }

    /// <summary>
    /// Returns 2 to the power count, so 0 gives 1 and 3 gives 8. From count 31 the result exceeds
    /// int.MaxValue and Convert.ToInt32 throws OverflowException.
    /// </summary>
    public static int GetRewardWinning(int count) {
        return Convert.ToInt32(Math.Pow(2, count));
    }

    /// <summary>
    /// Returns the localized label for levels 0 to 2 and sets the colour through the out parameter:
    /// white, green, then red. Any other level gives an empty string with white.
    /// </summary>
    public static string GetDragonLvText(int lv, out Color color) {
        string text = string.Empty;
        color = Color.white;

        switch (lv) {
            case 0:
                text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("쉬움");
                break;
            case 1:
                text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("보통");    
                color = Color.green;
                break;
            case 2:
                text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("어려움");    
                color = Color.red;
                break;
        }

        return text;
    }

    /// <summary>
    /// Every type listed below is shown with a percent sign. Any other type, such as ATT, DEF, HP,
    /// DEX or MAX_DAMAGE, gets an empty suffix and is shown as a flat number.
    /// </summary>
    public static string GetAbilitySuffix(AbilityType type) {
        string suffix = string.Empty;

        switch (type) {
            case AbilityType.ATT_PER:
            case AbilityType.DEF_PER:
            case AbilityType.CRI_CHANCE:
            case AbilityType.CRI:
            case AbilityType.PENETRATE:
            case AbilityType.AVOID:
            case AbilityType.HP_PER:
            case AbilityType.ATT_SPD:
            case AbilityType.GOLD:
            case AbilityType.DOUBLE:
            case AbilityType.COUNTER:
            case AbilityType.STUN_TOLERANCE:
                suffix = "%";
                break;
        }

        return suffix;
    }

    /// <summary>
    /// Each case looks up a fixed language key. A type with no case returns an empty string.
    /// </summary>
    public static string GetAbilityName(AbilityType type) {
        string str = string.Empty;

        switch(type) {
            case AbilityType.ATT:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격력");
                break;
            case AbilityType.ATT_PER:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격력 증가");
                break;
            case AbilityType.DEF:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("방어력");
                break;
            case AbilityType.DEF_PER:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("방어력 증가");
                break;
            case AbilityType.CRI:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("치명타");
                break;
            case AbilityType.CRI_CHANCE:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("치명타 확률");
                break;
            case AbilityType.PENETRATE:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("방어력 관통 확률");
                break;
            case AbilityType.GOLD:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("골드 획득");
                break;
            case AbilityType.AVOID:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("회피");
                break;
            case AbilityType.HP_PER:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("체력 증가");
                break;
            case AbilityType.HP:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("체력");
                break;
            case AbilityType.ATT_SPD:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격속도");
                break;
            case AbilityType.DOUBLE:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("더블공격");
                break;
            case AbilityType.COUNTER:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("반격");
                break;
            case AbilityType.DEX:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("명중");
                break;
            case AbilityType.MAX_DAMAGE:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격 최대치");
                break;
            case AbilityType.STUN_TOLERANCE:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("경직 내성");
                break;
        }

        return str;
    }

    /// <summary>
    /// Each key holds a {0} placeholder that receives v rounded to a whole number with group
    /// separators, so 12.6 becomes "13". Types without a case, such as HP or DOUBLE, return an
    /// empty string.
    /// </summary>
    public static string GetSetAbilityName(AbilityType type, float v) {
        string str = string.Empty;

        switch(type) {
            case AbilityType.ATT:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격력이 {0} 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.ATT_PER:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격력이 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.DEF:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("방어력이 {0} 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.DEF_PER:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("방어력이 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.CRI:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("치명타가 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.CRI_CHANCE:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("치명타 확률이 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.PENETRATE:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("관통 확률이 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.GOLD:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("골드 획득이 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.AVOID:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("회피가 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.HP_PER:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("체력이 {0}% 증가합니다"), v.ToString("N0"));
                break;
            case AbilityType.ATT_SPD:
                str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공격속도가 {0}% 증가합니다"), v.ToString("N0"));
                break;
        }

        return str;
    }

    public static string GetItemName(ItemParts parts) {
        // The helmet label is the default, which is why the HELMET case is empty. Any part without
        // a case also falls back to it.
        string str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("투구");
        switch (parts) {
            case ItemParts.HELMET:
                break;
            case ItemParts.ARMOR:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("갑옷");
                break;
            case ItemParts.WEAPON:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("무기");
                break;
            case ItemParts.RING:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("반지");
                break;
            case ItemParts.NECK:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("목걸이");
                break;
        }

        return str;
    }

    /// <summary>
    /// Null or empty input gives false. Any other text goes to Convert.ToBoolean, which accepts
    /// "True" or "False" in any letter case and throws FormatException for anything else.
    /// </summary>
    public static bool ConvertToBoolean(string s) {
        if (string.IsNullOrEmpty(s))
            return false;

        return Convert.ToBoolean(s);
    }

    /// <summary>
    /// AWAKENING is magenta and LEGEND is orange, built as RGB (1, 0.5, 0). Any other type stays
    /// white.
    /// </summary>
    public static UnityEngine.Color GetAwakeningColor(ItemAwakeningType type) {
        UnityEngine.Color color = Color.white;

        switch (type) {
            case ItemAwakeningType.AWAKENING:
                color = Color.magenta;
                break;
            case ItemAwakeningType.LEGEND:
                color = new Color(1, 0.5f, 0);
                break;
        }

        return color;
    }

    /// <summary>
    /// Only ratings 4 to 6 get a colour (cyan, magenta, red). Lower ratings stay white.
    /// </summary>
    public static Color GetRatingColor(ItemRating rating) {
        Color color = Color.white;

        switch (rating) {
            case ItemRating.RATING_6:
                color = Color.red;
                break;
            case ItemRating.RATING_5:
                color = Color.magenta;
                break;
            case ItemRating.RATING_4:
                color = Color.cyan;
                break;
        }

        return color;
    }

    public static Color GetRewardColor(RewardType type) {
        // Yellow is the default, covering GOLD and any type without a case, such as TOWER_ENTER.
        Color color = Color.yellow;
        switch (type) {
            case RewardType.DIA:
                color = Color.cyan;
                break;
            case RewardType.TIKET:
                color = Color.white;
                break;
            case RewardType.REINFORCEMENT:
            case RewardType.DRAGON_POINT:
                color = Color.red;
                break;
        }

        return color;
    }

    public static Sprite GetRewardItem(ItemParts parts) {
        // The weapon sprite is the default, so WEAPON and any part without a case get it.
        Sprite sprite = Singleton<ScriptMgr>.Instance.GetSprite("weapon", SpritesType.SPRITES);
        switch (parts) {
            case ItemParts.HELMET:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("helmet", SpritesType.SPRITES);
                break;
            case ItemParts.ARMOR:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("armor", SpritesType.SPRITES);
                break;
            case ItemParts.NECK:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("neck", SpritesType.SPRITES);
                break;
            case ItemParts.RING:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("ring", SpritesType.SPRITES);
                break;
        }

        return sprite;
    }

    public static Sprite GetRewardImage(RewardType type) {
        // The gold sprite is the default, so GOLD and any type without a case, such as
        // TOWER_ENTER, get it.
        Sprite sprite = Singleton<ScriptMgr>.Instance.GetSprite("gold_03", SpritesType.SPRITES);
        switch (type) {
            case RewardType.DIA:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("diamond", SpritesType.SPRITES);
                break;
            case RewardType.TIKET:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("tiket", SpritesType.SPRITES);
                break;
            case RewardType.REINFORCEMENT:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("mission_btn_icon_soulgem", SpritesType.SPRITES);
                break;
            case RewardType.DRAGON_POINT:
                sprite = Singleton<ScriptMgr>.Instance.GetSprite("ff_02_t", SpritesType.SPRITES);
                break;
        }

        return sprite;
    }

    /// <summary>
    /// Spends an amount of one resource in two passes. The first pass returns false without
    /// changing anything if the balance is smaller than the amount. The second pass deducts by
    /// adding the negated amount. A balance equal to the amount passes, so 100 spent from 100
    /// leaves 0. A type with no case passes the check, deducts nothing and still returns true.
    /// </summary>
    public static bool UseGoldRewardType(int gold, RewardType type) {
        switch (type) {
            case RewardType.GOLD:
                if (SingletonMonoBehaviour<GameOption>.Instance.gold < gold) {
                    return false;
                }
                break;
            case RewardType.DIA:
                if (SingletonMonoBehaviour<GameOption>.Instance.dia < gold) {
                    return false;
                }
                break;
            case RewardType.TIKET:
                if (SingletonMonoBehaviour<GameOption>.Instance.tiket < gold) {
                    return false;
                }
                break;
            case RewardType.REINFORCEMENT:
                if (SingletonMonoBehaviour<GameOption>.Instance.reinforcement < gold) {
                    return false;
                }
                break;
            case RewardType.DRAGON_POINT:
                if (SingletonMonoBehaviour<GameOption>.Instance.dragonPoint < gold) {
                    return false;
                }
                break;
        }

        // This pass runs only after the check above succeeds, so a failed check never leaves a
        // resource partly deducted.
        switch (type) {
            case RewardType.GOLD:
                SingletonMonoBehaviour<GameOption>.Instance.AddGold(-gold);
                break;
            case RewardType.DIA:
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(-gold);
                break;
            case RewardType.TIKET:
                SingletonMonoBehaviour<GameOption>.Instance.AddTiket(-gold);
                break;
            case RewardType.REINFORCEMENT:
                SingletonMonoBehaviour<GameOption>.Instance.AddReinforcement(-gold);
                break;
            case RewardType.DRAGON_POINT:
                SingletonMonoBehaviour<GameOption>.Instance.AddDragonPoint(-gold);
                break;
        }

        return true;
    }

    /// <summary>
    /// Follows the same check-then-deduct order as the int overload, but takes a BigInteger amount
    /// for costs that may not fit in an int.
    /// </summary>
    public static bool UseGoldRewardType(BigInteger gold, RewardType type) {
        switch (type) {
            case RewardType.GOLD:
                if (SingletonMonoBehaviour<GameOption>.Instance.gold < gold) {
                    return false;
                }
                break;
            case RewardType.DIA:
                if (SingletonMonoBehaviour<GameOption>.Instance.dia < gold) {
                    return false;
                }
                break;
            case RewardType.TIKET:
                if (SingletonMonoBehaviour<GameOption>.Instance.tiket < gold) {
                    return false;
                }
                break;
            case RewardType.REINFORCEMENT:
                if (SingletonMonoBehaviour<GameOption>.Instance.reinforcement < gold) {
                    return false;
                }
                break;
            case RewardType.DRAGON_POINT:
                if (SingletonMonoBehaviour<GameOption>.Instance.dragonPoint < gold) {
                    return false;
                }
                break;
        }

        switch (type) {
            case RewardType.GOLD:
                SingletonMonoBehaviour<GameOption>.Instance.AddGold(-gold);
                break;
            case RewardType.DIA:
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(-gold);
                break;
            case RewardType.TIKET:
                SingletonMonoBehaviour<GameOption>.Instance.AddTiket(-gold);
                break;
            case RewardType.REINFORCEMENT:
                SingletonMonoBehaviour<GameOption>.Instance.AddReinforcement(-gold);
                break;
            case RewardType.DRAGON_POINT:
                SingletonMonoBehaviour<GameOption>.Instance.AddDragonPoint(-gold);
                break;
        }

        return true;
    }

    /// <summary>
    /// TOWER_ENTER has a name here, but it has no case in the colour, image or spend helpers.
    /// </summary>
    public static string GetRewardName(RewardType type) {
        string str = string.Empty;
        switch (type) {
            case RewardType.GOLD:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("골드");
                break;
            case RewardType.DIA:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("다이아");
                break;
            case RewardType.TIKET:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("토벌권");
                break;
            case RewardType.REINFORCEMENT:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화석");
                break;
            case RewardType.DRAGON_POINT:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("드래곤 포인트");
                break;
            case RewardType.TOWER_ENTER:
                str = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("등반의 탑 열쇠");
                break;
        }

        return str;
    }

    /// <summary>
    /// Adds the amount to the counter that matches type. A type with no case is ignored.
    /// </summary>
    public static void GetReward(BigInteger gold, RewardType type) {
        switch (type) {
            case RewardType.GOLD:
                SingletonMonoBehaviour<GameOption>.Instance.AddGold(gold);
                break;
            case RewardType.DIA:
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(gold);
                break;
            case RewardType.TIKET:
                SingletonMonoBehaviour<GameOption>.Instance.AddTiket(gold);
                break;
            case RewardType.REINFORCEMENT:
                SingletonMonoBehaviour<GameOption>.Instance.AddReinforcement(gold);
                break;
            case RewardType.DRAGON_POINT:
                SingletonMonoBehaviour<GameOption>.Instance.AddDragonPoint(gold);
                break;
            case RewardType.TOWER_ENTER:
                // The explicit BigInteger-to-int cast throws OverflowException when the amount
                // lies outside the int range.
                SingletonMonoBehaviour<GameOption>.Instance.AddTowerEnter((int)gold);
                break;
        }
    }

    /// <summary>
    /// Has the same mapping as the BigInteger overload, and TOWER_ENTER needs no cast here.
    /// </summary>
    public static void GetReward(int gold, RewardType type) {
        switch (type) {
            case RewardType.GOLD:
                SingletonMonoBehaviour<GameOption>.Instance.AddGold(gold);
                break;
            case RewardType.DIA:
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(gold);
                break;
            case RewardType.TIKET:
                SingletonMonoBehaviour<GameOption>.Instance.AddTiket(gold);
                break;
            case RewardType.REINFORCEMENT:
                SingletonMonoBehaviour<GameOption>.Instance.AddReinforcement(gold);
                break;
            case RewardType.DRAGON_POINT:
                SingletonMonoBehaviour<GameOption>.Instance.AddDragonPoint(gold);
                break;
            case RewardType.TOWER_ENTER:
                SingletonMonoBehaviour<GameOption>.Instance.AddTowerEnter(gold);
                break;
        }
    }

    /// <summary>
    /// Builds a rotation about the Z axis that turns the +X direction toward the XY offset p1 - p2,
    /// plus addRotate degrees. For example, p1 (0,1) and p2 (0,0) give atan2(1,0), which is 90
    /// degrees. The Z components of both points are ignored.
    /// </summary>
    public static Quaternion GetQuaternionToDest(Vector3 p1, Vector3 p2, float addRotate = 0) {
        float axisY = p1.y - p2.y;
        float axisX = p1.x - p2.x;
        float angle = Mathf.Atan2(axisY, axisX) * Mathf.Rad2Deg;
        return Quaternion.Euler(0, 0, addRotate + angle);
    }

    /// <summary>
    /// Performs list.Count swaps between two randomly chosen indices, which may be the same index.
    /// An empty list is left unchanged. The list is changed in place.
    /// </summary>
    public static void ShuffleList<T>(ref List<T> list) {
        int i, j;
        T temp;

        for(int k = 0; k < list.Count; k++) {
            // The int overload of Random.Range excludes its upper bound, so both indices stay in 0
            // to Count - 1.
            i = UnityEngine.Random.Range(0, list.Count);
            j = UnityEngine.Random.Range(0, list.Count);

            temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }

    }

    /// <summary>
    /// Appends count distinct ints drawn from min up to max - 1 to the list, without clearing it
    /// first. The range must hold at least count values, or the redraw loop can never fill every
    /// slot.
    /// </summary>
    public static void RandomNoOverlap(ref List<int> list, int count, int min, int max) {
        int[] ranMon = new int[count];
        for (int i = 0; i < count; i++) {
            ranMon[i] = Rand(min, max);
            // Compares the new draw with every earlier slot. On a match, stepping i back makes the
            // outer loop's increment revisit the same slot and draw again.
            for (int j = 0; j <= i; j++) {
                if (ranMon[i] == ranMon[j] && j != i) {
                    i--;
                }
            }
        }

        // List<T>.Capacity throws ArgumentOutOfRangeException if set below the current Count, so a
        // list passed in with more than count items fails here.
        list.Capacity = count;
        for (int k = 0; k < count; k++) {
            list.Add(ranMon[k]);
        }
    }

    /// <summary>
    /// Builds a rotation about the Y axis from the offset p1 - p2 in the XZ plane, using Z as the
    /// second atan2 argument. For example, p1 (1,0,0) and p2 at the origin give 0 degrees. The Y
    /// components are ignored.
    /// </summary>
    public static Quaternion GetDotVector(Vector3 p1, Vector3 p2) {
        float axisY = p1.z - p2.z;
        float axisX = p1.x - p2.x;

        float angle = Mathf.Atan2(axisY, axisX) * Mathf.Rad2Deg;
        return Quaternion.Euler(0, angle, 0);
    }

    /// <summary>
    /// Rolls a percent chance. value is read on a 0 to 100 scale, so 30 succeeds when the roll is
    /// at most 30, about 30 percent of the time. Any value of 0 or less always fails. Since the
    /// float roll can reach 100 inclusive, any value of 100 or more always succeeds.
    /// </summary>
    public static bool Rand(float value) {
        if (value <= 0)
            return false;

        float rand = UnityEngine.Random.Range(0, 100.0f);

        if (rand <= value) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The float overload of Random.Range includes both min and max.
    /// </summary>
    public static float Rand(float min, float max) {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// The int overload of Random.Range excludes max, so Rand(1, 7) returns 1 to 6.
    /// </summary>
    public static int Rand(int min, int max) {
        return UnityEngine.Random.Range(min, max);
    }
    
	/// <summary>
	/// Color is a struct, so only the local copy gets the new alpha. The caller's colour is
	/// unchanged.
	/// </summary>
	public static Color ChangeAlpha(Color color, float alpha) {
        Color c_color = color;
        c_color.a = alpha;

        return c_color;
    }

    /// <summary>
    /// Reports whether the pointer is over UI or any raycast target, using three checks in turn.
    /// The first is the default pointer, the second is each active touch by its fingerId, and the
    /// last is a RaycastAll at the mouse position that counts any hit from any registered
    /// raycaster. EventSystem.current must exist, or the first call dereferences null.
    /// </summary>
    public static bool IsPointerOverGameObject() {
        if(EventSystem.current.IsPointerOverGameObject()) {
            return true;
        }

        // The parameterless check above covers only the default pointer, so each touch is tested
        // again by its own finger id.
        if(Input.touchCount > 0) {
            foreach(Touch touch in Input.touches) {
                if(EventSystem.current.IsPointerOverGameObject(touch.fingerId)) {
                    return true;
                }
            }
        }

        // This fallback raycasts at the mouse position through all registered raycasters, so it
        // can report true where the first check did not.
        var eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventData, results);

        return results.Count > 0;
    }
}
