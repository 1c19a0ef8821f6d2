/*
 * Grants one reward and shows it in the same call. The reward type picks how the info array is
 * read: fields from index 1 on are parsed as numbers, and index 0 is never read here. Each branch
 * adds to the inventory or currency through InvenMgr or Util, then sets the icon and an "xN"
 * count. Calling Init twice grants the reward twice.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MasterRewardUI : MonoBehaviour
{ 
    public Image image;
    public Text countStr;




    public void Init(RewardType type, string[] info)
    {
        if(type == RewardType.ITEM)
        {
            // Item layout: info[1] is the lookup key passed as min, info[2] the part, info[3] the
            // rating and info[4] the copy count. Any non-numeric field makes int.Parse throw
            // before anything is granted.
            int min = int.Parse(info[1]);
            ItemParts parts = (ItemParts)int.Parse(info[2]);
            ItemRating rating = (ItemRating)int.Parse(info[3]);
            int count = int.Parse(info[4]);
            ItemScript item = Singleton<ScriptMgr>.Instance.GetItem(parts, rating, min);
            // The looked-up script is copied, so the rolled value is set on the copy and not on
            // the shared script.
            ItemScript result = new ItemScript(item);
            // NECK and RING roll between min and max. Every other part passes max + 1f as the
            // upper bound.
            if (parts == ItemParts.NECK || parts == ItemParts.RING)
            {
                result.value = Util.Rand(item.min, item.max);
            }
            else
            {
                result.value = Util.Rand(item.min, item.max + 1f);
            }
            // All copies share the same index and rolled value; a count of 0 grants nothing but
            // still sets the icon and shows "x0".
            for (int i = 0; i < count; i++)
                SingletonMonoBehaviour<InvenMgr>.Instance.GetItem(result.index, parts, rating, result.value);
            if (parts == ItemParts.ARMOR)
            {
                image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmor(result.image, rating);
                // Armor uses its own rating-based sprite lookup and is drawn at twice the scale.
                image.transform.localScale = UnityEngine.Vector3.one * 2;
            }
            else
            {
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(result.image, SpritesType.ITEM);
            }
            countStr.text = string.Format("x{0}", count);
        }
        else if( type == RewardType.SCROLL)
        {
            int index = int.Parse(info[1]);
            int count = int.Parse(info[2]);
            SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(index, count);
            MakingItemScript script = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[index];
            PetScript petscript = Singleton<ScriptMgr>.Instance.PetScript[index];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
            countStr.text = string.Format("x{0}", count);
        }
        else if(type == RewardType.PET)
        {
            int index = int.Parse(info[1]);
            int count = int.Parse(info[2]);
            // The pet is upgraded once whatever info[2] holds; that count is only displayed.
            SingletonMonoBehaviour<InvenMgr>.Instance.UpgradePet(index);
            PetScript petscript = Singleton<ScriptMgr>.Instance.PetScript[index];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(petscript.image, SpritesType.SPRITES);
            countStr.text = string.Format("x{0}", count);
        }
        else if (type == RewardType.MATERIAL)
        {
            int index = int.Parse(info[1]);
            int count = int.Parse(info[2]);
            SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(index, count);
            MaterialScript script = Singleton<ScriptMgr>.Instance.MaterialScript[index];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
            countStr.text = string.Format("x{0}", count);
        }
        else if( type == RewardType.MAKING_ITEM)
        {
            int index = int.Parse(info[1]);
            int count = int.Parse(info[2]);
            SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(index, count);
            MakingItemScript script = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[index];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
            countStr.text = string.Format("x{0}", count);
        }
        else
        {
            // Remaining types are plain currencies, parsed as BigInteger so amounts beyond the int
            // range still work.
            BigInteger count = BigInteger.Parse(info[1]);
            Util.GetReward(count, type);
            image.sprite = Util.GetRewardImage(type);
            countStr.text = string.Format("x{0}", count);
        }
    }
}
