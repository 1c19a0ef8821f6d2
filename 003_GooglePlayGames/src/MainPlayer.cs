/*
 * Draws equipment on the player's PlayerParts. Init applies a whole equip array. EquipApply
 * redraws one part from InvenMgr.equips, where slot 0 is the weapon, 1 the helmet and 2 the armor;
 * any other part changes nothing.
 */
using UnityEngine;

public class MainPlayer : MonoBehaviour {
    PlayerParts spriteParts;
	// Use this for initialization
	void Awake () {
        spriteParts = GetComponent<PlayerParts>();
	}

    public void Init(ItemInfo[] equips) {
        spriteParts.EquipApply(equips);
    }

    public void EquipApply(ItemParts parts) {
        switch (parts) {
            case ItemParts.WEAPON: spriteParts.WeaponApply(SingletonMonoBehaviour<InvenMgr>.Instance.equips[0]); break;
            case ItemParts.HELMET: spriteParts.HelmetApply(SingletonMonoBehaviour<InvenMgr>.Instance.equips[1]); break;
            case ItemParts.ARMOR: spriteParts.ArmorApply(SingletonMonoBehaviour<InvenMgr>.Instance.equips[2]); break;
        }
    }
    
}
