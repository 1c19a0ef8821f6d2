/*
 * Shows the detail panel for one tower floor: its number, round count, reward amount, reward
 * picture and an enter button. TowerMgrUI calls Set with a list index and a flag saying whether
 * that floor is the one that can be entered; only then is the button shown. A click still needs at
 * least one tower entry left in GameOption. It then sets the game mode to tower and loads the
 * tower scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerInfoUI : MonoBehaviour
{
    public Text indexStr, roundStr, rewardStr;
    public Image rewardimage;
    public Image[] ratings;
    public Button btn;
    public Text enterStr, failedStr;
    bool isClear;

    void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
        // The entry count and the weakening percent are read only in Awake, so later Set calls do
        // not refresh them.
        enterStr.text = string.Format("x{0}", SingletonMonoBehaviour<GameOption>.Instance.towerEnter);
        failedStr.text = string.Format("{0} {1}%", 
            SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("몬스터 약화"), 
            SingletonMonoBehaviour<GameOption>.Instance.towerFailed);
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        // The button is hidden when the floor is not enterable, and this check also blocks the
        // scene load for such floors.
        if (!isClear)
            return;


        if (SingletonMonoBehaviour<GameOption>.Instance.towerEnter <= 0)
        {
            return;
        }


        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.TOWER;
        SingletonMonoBehaviour<Main>.Instance.LoadingScene("tower");
    }

    public void Set(int index, bool _isClear)
    {
        isClear = _isClear;
        btn.gameObject.SetActive(isClear);

        //혹시 모를 ...
        System.Array.ForEach(ratings, r =>
        {
            r.gameObject.SetActive(false);
        });

        // The rating icons and the image scale are reset first, so a previous item reward does not
        // leave its enlarged image or stars on another floor.
        rewardimage.transform.localScale = Vector3.one;

        TowerScript script = Singleton<ScriptMgr>.Instance.GetTowerScript()[index];
        // The label shows script.index plus one, so a floor with index 4 reads as 5 followed by
        // the localized floor word.
        indexStr.text = string.Format("{0}{1}", script.index + 1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("층"));
        roundStr.text = string.Format("{0}{1}", script.list.Count, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("라운드"));
        // script.gold is shown as the reward amount for every reward type, not only gold.
        rewardStr.text = string.Format("x{0}", script.gold);
        switch (script.type)
        {
            case RewardType.GOLD:
            case RewardType.DIA:
            case RewardType.TIKET:
            case RewardType.REINFORCEMENT:
            case RewardType.DRAGON_POINT:
                rewardimage.sprite = Util.GetRewardImage(script.type);
                break;
            case RewardType.SCROLL:
                MakingItemScript makingItem = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(makingItem.image, SpritesType.SPRITES);
                break;
            case RewardType.MATERIAL:
                MaterialScript material = Singleton<ScriptMgr>.Instance.MaterialScript[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(material.image, SpritesType.SPRITES);
                break;
            case RewardType.ITEM:
                rewardimage.transform.localScale = Vector3.one * 1.5f;
                System.Array.ForEach(ratings, r =>
                {
                    r.gameObject.SetActive(true);
                });

                rewardimage.sprite = Util.GetRewardItem(script.parts);

                // All icons are turned on first, then the ones from position rating down to 1 are
                // hidden. For example, rating 2 hides icons 2 and 1 and leaves icon 0 and those
                // above 2 visible.
                for (int i = (int)script.rating; i > 0; i--)
                {
                    ratings[i].gameObject.SetActive(false);
                }
                break;
            case RewardType.MAKING_RELICS:
                RelicsScript relics = Singleton<ScriptMgr>.Instance.GetRelicsScript()[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(relics.image, SpritesType.SPRITES);
                break;
            case RewardType.RELICS:
                MakingItemScript makingRelics = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[script.rewardindex];
                rewardimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(makingRelics.image, SpritesType.SPRITES);
                break;
        }
    }
}
