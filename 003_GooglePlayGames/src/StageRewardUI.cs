/*
 * One reward slot. Each Set call works out a count, adds the reward to the player's inventory or
 * currency, shows its sprite and count, and flashes the white overlay. The first Set rolls from a
 * StageRewardPercentScript with multipliers and buffs; the second grants a fixed reward type and
 * amount. Calling Set twice grants twice.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageRewardUI : MonoBehaviour
{
    public Image image, white;
    public Text countStr;

    /// <summary>
    /// multi scales most types. When istiket is true, materials skip the ad buff multiplier.
    /// material is the material index and is used only for MATERIAL.
    /// </summary>
    public void Set(StageRewardPercentScript script,int material, int multi, bool istiket)
    {
        // Both bounds come from the script, with script.max + 1 passed as the upper argument.
        int count = Util.Rand(script.min, script.max + 1);
        switch (script.reward)
        {
            case RewardType.MAKING_ITEM:
                // Making items are granted inside this switch, and the block after it skips them.
                count *= multi;
                MakingItemScript m = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[script.rewardindex];
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(m.image, SpritesType.SPRITES);
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(script.rewardindex, count);
                break;
            case RewardType.GOLD:
                // Gold is scaled by GetGold here and granted later through Util.GetReward.
                count = GetGold(count);
                break;
            case RewardType.DIA:
            case RewardType.REINFORCEMENT:
                count *= multi;
                break;
            case RewardType.ITEM:
                int stage = SingletonMonoBehaviour<GameOption>.Instance.selectStage;
                // Integer division pairs the stages: selectStage 4 and 5 both give rating value 2.
                ItemRating rating = (ItemRating)(stage / 2);
                ItemRating r = Singleton<ItemMgr>.Instance.GetRating(rating, ItemRating.RATING_1);

                int itemcount = System.Enum.GetValues(typeof(ItemParts)).Length;

                // Any ItemParts value can be chosen.
                ItemParts part = (ItemParts)Util.Rand(0, itemcount);
                ItemScript item = Singleton<ItemMgr>.Instance.CreateParts(part, r);
                


                // The copy gets the rolled value, while item keeps the script's min and max.
                ItemScript newItem = new ItemScript(item);
                // Neck and ring values use item.max as the upper argument; other parts use
                // item.max + 1.
                if (part == ItemParts.NECK || part == ItemParts.RING)
                {
                    newItem.value = Util.Rand(item.min, item.max);
                }
                else
                {
                    newItem.value = Util.Rand(item.min, item.max + 1);
                }

                SingletonMonoBehaviour<InvenMgr>.Instance.GetItem(newItem.index,part,r,newItem.value);

                if (part == ItemParts.ARMOR)
                {
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmor(item.image, r); 
                    // Armor sprites come from a separate lookup by rating and are drawn at twice
                    // the size.
                    image.transform.localScale = Vector3.one * 2;
                }
                else
                {
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(item.image, SpritesType.ITEM);
                }
                break;
        }

        // Materials are granted here, after the switch: count times multi, then times the ad buff
        // converted to an int, unless istiket is set.
        if(script.reward == RewardType.MATERIAL)
        {
            count *= multi;
            if (!istiket)
            {
                count *= System.Convert.ToInt32(SingletonMonoBehaviour<AdBuffCollTimeMgr>.Instance.Get(AdBuffType.MATERIAL));
            }

            int index = material;
            MaterialScript materialScript = Singleton<ScriptMgr>.Instance.MaterialScript[index];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(materialScript.image, SpritesType.SPRITES);
            SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(index, count);
        }
        else
        {
            // Items and making items were already granted in the switch.
            if (script.reward == RewardType.ITEM
                || script.reward == RewardType.MAKING_ITEM)
            {

            }
            else if (script.reward == RewardType.RELICS)
            {
                List<RelicsScript> list = Singleton<ScriptMgr>.Instance.GetRelicsScript();
                int index = Util.Rand(0, list.Count);
                RelicsScript relicsScript = list[index];
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(relicsScript.image, SpritesType.SPRITES);
                // Relic counts get no multiplier. A random index into the relic list picks the
                // relic.
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterialRelics(index, count);
            }
            else
            {
                // Gold, dia, reinforcement and any other type are granted here, with the count
                // already scaled.
                Util.GetReward(count, script.reward);
                image.sprite = Util.GetRewardImage(script.reward);
            }
        }

        

        countStr.text = string.Format("x{0}", count);

        ActiveWhite();
    }

    /// <summary>
    /// Scales a base gold count by stage progress, then by the player's gold stat as a percent,
    /// then by the gold ad buff. Stages from STAGE_UNDEAD_START_INDEX on return the count
    /// unchanged. Example: map[0] and map[1] each hold 10 stages, selectStage is 2 and stage is 3,
    /// so (20 + 4) / 2 = 12 and a base of 5 becomes 60. A gold stat of 50 then adds 30 for 90, and
    /// a buff of 0 adds nothing.
    /// </summary>
    public int GetGold(int count)
    {
        int stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
        int selectStage = SingletonMonoBehaviour<GameOption>.Instance.selectStage;
        if (selectStage >= Define.STAGE_UNDEAD_START_INDEX)
        {
            
        }
        else
        {
            var map = Singleton<ScriptMgr>.Instance.stageMap;
            int allstage = 0;
            for (int i = 0; i < selectStage; i++)
            {
                allstage += map[i].Count;
            }
            allstage = allstage + (stage + 1);
            // Integer halving; the floor of 1 keeps stage 0 of the first map from zeroing the
            // reward.
            allstage /= 2;
            if (allstage <= 0)
                allstage = 1;

            count *= allstage;

            BaseCharacter player = SingletonMonoBehaviour<Main>.Instance.GetPlayer();
            count += System.Convert.ToInt32(count * player.info.gold * 0.01f);


            // This bonus uses the count already raised by the gold stat.
            count += System.Convert.ToInt32(count * SingletonMonoBehaviour<AdBuffCollTimeMgr>.Instance.Get(AdBuffType.GOLD));
        }

        return count;
    }

    /// <summary>
    /// Fixed-amount variant: gold and tickets ignore multi, and materials get no ad buff. Types not
    /// listed get no grant and keep the current sprite, but the count is still shown.
    /// </summary>
    public void Set(RewardType type, int count, int material, int multi = 1)
    {
        switch (type)
        {
            case RewardType.GOLD:
            case RewardType.TIKET:
                Util.GetReward(count, type);
                image.sprite = Util.GetRewardImage(type);
                break;
            case RewardType.DIA:
            case RewardType.REINFORCEMENT:
                count *= multi;
                Util.GetReward(count, type);
                image.sprite = Util.GetRewardImage(type);
                break;
            case RewardType.MATERIAL:
                count *= multi;
                int index = material;
                MaterialScript script = Singleton<ScriptMgr>.Instance.MaterialScript[index];
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(index, count);
                break;
            case RewardType.MAKING_ITEM:
                count *= multi;
                int index2 = material;
                MakingItemScript m = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[index2];
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(m.image, SpritesType.SPRITES);
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(index2, count);
                break;
        }


        countStr.text = string.Format("x{0}", count);
        ActiveWhite();
    }

    void ActiveWhite()
    {
        white.enabled = true;
        // Invoke looks up DeActiveWhite by name, so renaming it would leave the overlay on.
        Invoke("DeActiveWhite", 0.1f);
    }

    void DeActiveWhite()
    {
        white.enabled = false;
    }
}
