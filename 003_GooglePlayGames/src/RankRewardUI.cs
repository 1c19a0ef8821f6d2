/*
 * Shows a general rank and a dragon rank with their rewards and grants those rewards. Awake hides
 * the objects in aniObj, starts the coroutine that reveals them, zeroes both amount labels and
 * calls GameOption's DailyReset. Set then writes both rank labels and passes each reward string to
 * Reward, which gives items and materials to InvenMgr and currency to Util.GetReward.
 */
using System;
using System.Numerics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankRewardUI : MonoBehaviour
{
    public Text dragonRankStr;
    public Text rankStr;
    public Text dragonRewardStr;
    public Text rankRewardStr;
    public Image dragonimage;
    public Image rankimage;

    public GameObject[] aniObj;

    private void Awake()
    {
        System.Array.ForEach(aniObj, a => a.SetActive(false));
        StartCoroutine("Animation");

        rankRewardStr.text = "0";
        dragonRewardStr.text = "0";

        SingletonMonoBehaviour<GameOption>.Instance.DailyReset();
    }

    public void Set(string reward, int ranking, string dragonreward, int dragonranking)
    {
        SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffectType.CHARGING, UnityEngine.Vector3.zero);

        // ranking is zero-based, so 0 is shown as 1 followed by the localized text for that key.
        rankStr.text = string.Format("{0}{1}", ranking + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        Reward(reward, rankRewardStr, rankimage);

        dragonRankStr.text = string.Format("{0}{1}", dragonranking + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));
        Reward(dragonreward, dragonRewardStr, dragonimage);
    }

    private void Reward(string reward, Text rewardStr, Image image)
    {
        // Entries are separated by '|' and fields by ','. The loop stops at the first empty entry,
        // so "ITEM,3,0,2,1|" grants one item and ignores the empty piece after the trailing bar.
        // The first field must parse as a RewardType, or Enum.Parse throws.
        string[] infos = reward.Split('|');

        for (int i = 0; i < infos.Length; i++)
        {
            if (string.IsNullOrEmpty(infos[i]))
                break;

            string[] type_number = infos[i].Split(',');
            RewardType t = (RewardType)Enum.Parse(typeof(RewardType), type_number[0]);
            if( t == RewardType.ITEM)
            {
                int index = int.Parse(type_number[1]);
                ItemParts parts = (ItemParts)int.Parse(type_number[2]);
                ItemRating rating = (ItemRating)int.Parse(type_number[3]);
                int lv = int.Parse(type_number[4]);

                ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(parts, rating, index);
                ItemScript item = new ItemScript(script);
                // NECK and RING roll between min and max, while every other part passes max + 1 as
                // the upper bound.
                if (parts == ItemParts.NECK || parts == ItemParts.RING)
                    item.value = Util.Rand(script.min, script.max);
                else
                    item.value = Util.Rand(script.min, script.max + 1f);

                SingletonMonoBehaviour<InvenMgr>.Instance.GetItem(item.index, parts, rating, item.value, lv);
            }
            else if( t == RewardType.MATERIAL)
            {
                int createRating = int.Parse(type_number[1]);
                int addIndex = int.Parse(type_number[2]);

                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(createRating, addIndex);
            }
            else
            {
                BigInteger dia = BigInteger.Parse(type_number[1]);
                Util.GetReward(dia, t);

                // Only currency entries change the label and image, so with several currency
                // entries the last one stays on screen. Item and material entries leave the "0"
                // set in Awake.
                rewardStr.text = dia.ToString();
                image.sprite = Util.GetRewardImage(t);
            }
        }
    }

    private IEnumerator Animation()
    {
        // index and i advance together, so the objects in aniObj turn on in array order, with a
        // 0.5 second pause after each one.
        for (int index = 0, i = 0; i < aniObj.Length; i++)
        {
            aniObj[index++].SetActive(true);

            yield return new WaitForSeconds(0.5f);
        }
    }
}
