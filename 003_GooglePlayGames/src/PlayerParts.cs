/*
 * Applies equipped items to the character's sprites. EquipApply expects the weapon at index 0, the
 * helmet at 1 and the armor at 2. The weapon and the helmet each take one sprite from the item
 * table, replaced by the legend item's image when the item is awakened to LEGEND. Armor loads a
 * whole sprite sheet from Resources, from a folder by rating or from the LEGEND folder. Every
 * renderer in each armors entry gets the sprite whose name equals that entry's str.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PartsSpriteInfo
{
	public List<SpriteRenderer> arr;
	public string			str;

	public PartsSpriteInfo ()
	{
		arr					= new List<SpriteRenderer>();
	}
}

public class PlayerParts : MonoBehaviour
{
	public	SpriteRenderer		weapon;
	public	SpriteRenderer		helmet;
	[SerializeField]
	public	List<PartsSpriteInfo>		armors;

	public void EquipApply (ItemInfo[] equips)
	{
		WeaponApply (equips [0]);
		HelmetApply(equips[1]);
		ArmorApply(equips[2]);
	}

	public void WeaponApply (ItemInfo info)
	{
		SetSprite(weapon, info);
	}

	public void HelmetApply(ItemInfo info)
	{
		SetSprite(helmet, info);
	}

	public void ArmorApply(ItemInfo info)
	{
		ItemScript item			= Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
		string str				= info.rating.ToString();
		
		string path 			= string.Format("UI/Item/Armor/{0}/{1}", str, item.image);
		if(info.awakening == (int)ItemAwakeningType.LEGEND)
		{
			LegendItemScript	baseitem = Singleton<ScriptMgr>.Instance.GetItemLegend(info.parts, info.index);
			path				= string.Format("UI/Item/Armor/LEGEND/{0}", baseitem.image);
		}

		Sprite[]		sprites = Resources.LoadAll<Sprite>(path);
		for (int i = 0; i < armors.Count; i++)
		{
			PartsSpriteInfo	spriteinfo = armors[i];
			for (int v = 0; v < spriteinfo.arr.Count; v++)
			{
				string aname			= spriteinfo.str;
				// Array.Find returns null when no sprite has that name, which leaves the renderer
				// without a sprite.
				spriteinfo.arr[v].sprite = System.Array.Find<Sprite>(sprites, s => s.name == aname);
			}
		}
	}

	void SetSprite(SpriteRenderer r, ItemInfo info)
	{
		ItemScript item			= Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
		r.sprite				= Singleton<ScriptMgr>.Instance.GetSprite(item.image, SpritesType.ITEM);

		if(info.awakening == (int)ItemAwakeningType.LEGEND)
		{
			LegendItemScript	baseitem = Singleton<ScriptMgr>.Instance.GetItemLegend(info.parts, info.index);
			r.sprite				= Singleton<ScriptMgr>.Instance.GetSprite(baseitem.image, SpritesType.ITEM);
		}
	}
}
