/*
 * Runs each time the tower result panel is enabled. It plays a fanfare, shows and grants the
 * current floor's reward, calls TowerClear on GameOption, and then reveals the aniObj objects one
 * after another. The button shows an interstitial ad and opens the loading scene after passing
 * towerselect to GameOption.SetLoad.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TowerResultUI : MonoBehaviour
{
    public Button btn;
    public Text rewardStr;
    public GetChaItemUI itemUI;
    public Image rewardimage;
    public GameObject[] aniObj;

    void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnEnable()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Fanfare");
        // ShowReward reads GameOption.tower to choose the floor whose reward is granted, so it
        // runs before TowerClear.
        ShowReward();
        SingletonMonoBehaviour<GameOption>.Instance.TowerClear();

        // Everything is hidden first so the coroutine can reveal it in order; with three objects,
        // they appear at 0, 0.5 and 1 second.
        Array.ForEach(aniObj, a =>
        {
            a.SetActive(false);
        });

        StartCoroutine("Animation");
    }

    IEnumerator Animation()
    {
        int index = 0;
        for (int i = 0; i < aniObj.Length; i++)
        {
            aniObj[index++].SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }

    void ShowReward()
    {
        int index = SingletonMonoBehaviour<GameOption>.Instance.tower;
        TowerScript script = Singleton<ScriptMgr>.Instance.towerScript[index];

        // script.gold is the quantity for every reward type; it is both displayed and passed to
        // the grant calls.
        rewardStr.text = string.Format("x{0}", script.gold);
        switch (script.type)
        {
            case RewardType.GOLD:
            case RewardType.DIA:
            case RewardType.TIKET:
            case RewardType.REINFORCEMENT:
            case RewardType.DRAGON_POINT:
                rewardimage.sprite = Util.GetRewardImage(script.type);
                Util.GetReward(script.gold, script.type);
                break;
            case RewardType.MAKING_ITEM:
            case RewardType.SCROLL:
                MakingItemScript makingScroll = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(makingScroll.image, SpritesType.SPRITES);

                // Scroll and making-item rewards take their image from the making-item table and
                // add script.gold of them by rewardindex.
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(script.rewardindex, script.gold);
                break;
            case RewardType.MATERIAL:
                MaterialScript material = Singleton<ScriptMgr>.Instance.MaterialScript[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(material.image, SpritesType.SPRITES);

                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(script.rewardindex, script.gold);
                break;
            case RewardType.ITEM:
                ItemScript item = Singleton<ItemMgr>.Instance.CreateParts(script.parts, script.rating);

                ItemScript newItem = new ItemScript(item);
                // Neck and ring parts pass max as the upper bound; other parts pass max plus one,
                // so a max of 20 becomes 21.
                if (script.parts == ItemParts.NECK || script.parts == ItemParts.RING)
                {
                    newItem.value = Util.Rand(item.min, item.max);
                }
                else
                {
                    newItem.value = Util.Rand(item.min, item.max + 1f);
                }



                SingletonMonoBehaviour<InvenMgr>.Instance.GetItem(newItem.index, script.parts, script.rating, newItem.value, 0);
                itemUI.Set(newItem, script.parts, script.rating, 0, 0, true);
                // Item rewards enlarge the image to twice its size, and armor to four times.
                rewardimage.transform.localScale = Vector3.one * 2.0f;
                if (script.parts == ItemParts.ARMOR)
                    rewardimage.transform.localScale *= 2.0f;
                break;
            case RewardType.MAKING_RELICS:
                RelicsScript relics = Singleton<ScriptMgr>.Instance.GetRelicsScript()[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(relics.image, SpritesType.SPRITES);

                // Relic-material rewards take their image from the relic table and add script.gold
                // of that material.
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterialRelics(script.rewardindex, script.gold);
                break;
            case RewardType.RELICS:
                MakingItemScript makingRelics = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(makingRelics.image, SpritesType.SPRITES);

                // This case grants one relic by rewardindex; script.gold is only displayed.
                SingletonMonoBehaviour<InvenMgr>.Instance.GetRelics(script.rewardindex);
                break;
        }
    }

    void OnClicked()
    {
		SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.SetLoad("towerselect");
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }
}
