/*
 * Shows one cost of a recipe as an icon and "x{count}", white when it can be paid and red
 * otherwise. Set must be called first, since IsValid and Use read script. IsValid compares the
 * held amount of gold, dia, reinforcement or a material with count. Use subtracts count from that
 * same store and recolours the text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingRewardUI : MonoBehaviour
{
    public Image image;
    public Text countStr;
    RewardScript script;

    public bool IsValid()
    {
        // Reward types outside these four fall through to true, so they never block. Example: GOLD
        // with count 100 and 80 gold held returns false.
        switch (script.reward)
        {
            case RewardType.GOLD:
                if (SingletonMonoBehaviour<GameOption>.Instance.gold < script.count)
                {
                    return false;
                }
                break;
            case RewardType.DIA:
                if (SingletonMonoBehaviour<GameOption>.Instance.dia < script.count)
                {
                    return false;
                }
                break;
            case RewardType.REINFORCEMENT:
                if (SingletonMonoBehaviour<GameOption>.Instance.reinforcement < script.count)
                {
                    return false;
                }
                break;
            case RewardType.MATERIAL:
                BigInteger cnt = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(script.index);
                if (cnt < script.count)
                {
                    return false;
                }
                break;
        }
        return true;
    }

    public void Set(RewardScript _script)
    {
        script = _script;

        switch (script.reward)
        {
            case RewardType.GOLD:
            case RewardType.DIA:
            case RewardType.REINFORCEMENT:
                image.sprite = Util.GetRewardImage(script.reward);
                break;
            case RewardType.MATERIAL:
                // Material icons come from the material script at script.index; the other three
                // types use fixed reward images.
                MaterialScript m = Singleton<ScriptMgr>.Instance.MaterialScript[script.index];
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(m.image, SpritesType.SPRITES);
                break;
        }
        countStr.text = string.Format("x{0}", script.count);

        countStr.color = IsValid() ? Color.white : Color.red;
    }

    /// <summary>
    /// Does not call IsValid, so the store is reduced by count even when too little is held; other
    /// reward types change nothing.
    /// </summary>
    public void Use()
    {
        switch (script.reward)
        {
            case RewardType.GOLD:
                SingletonMonoBehaviour<GameOption>.Instance.AddGold(-script.count);
                break;
            case RewardType.DIA:
                SingletonMonoBehaviour<GameOption>.Instance.AddDia(-script.count);
                break;
            case RewardType.REINFORCEMENT:
                SingletonMonoBehaviour<GameOption>.Instance.AddReinforcement(-script.count);
                break;
            case RewardType.MATERIAL:
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(script.index, -script.count);
                break;
        }
        countStr.color = IsValid() ? Color.white : Color.red;
    }
}
