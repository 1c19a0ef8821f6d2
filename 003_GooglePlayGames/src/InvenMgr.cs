/*
 * Keeps the player's inventory: material and crafting counts, pet levels, one equipped item per
 * part, a fixed-size slot grid per part, and an equipped relic plus relic slots. PlayerPrefs is
 * the local store, and nearly every mutating method writes its fields there and calls
 * PlayerPrefs.Save. Init rebuilds all in-memory state from PlayerPrefs, so Load, which only copies
 * server JSON into PlayerPrefs, affects the lists and arrays only after Init runs. Save goes the
 * other way, packing the current state into a BackEnd Param for GameDataSave. An index of -1 marks
 * an empty slot throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Numerics;
using System.Linq;
using UnityEngine.SocialPlatforms;
using BackEnd;
using LitJson;

/// <summary>
/// Persistent inventory singleton; the public arrays at the bottom are filled by Init and must
/// exist before any slot method is called.
/// </summary>
[System.Serializable]
public class InvenMgr : SingletonMonoBehaviour<InvenMgr>
{
    /// <summary>
    /// Owned count per material, one entry per MaterialScript row; BigInteger because counts are
    /// stored and parsed as decimal strings with no fixed upper bound.
    /// </summary>
    private List<BigInteger> materials = new List<BigInteger>();
    private List<BigInteger> makingitems = new List<BigInteger>();
    private List<BigInteger> makingRelics = new List<BigInteger>();

	/// <summary>
	/// One entry per PetScript row; PetInfo.index is the list position and lv is -1 when no level
	/// has been stored.
	/// </summary>
	public List<PetInfo> petlist = new List<PetInfo>();

	/// <summary>
	/// Rebuilt on each EquipApply call: maps an (index, rating) group among the first three equips
	/// to how many extra equips share it.
	/// </summary>
	private Dictionary<CheckSetInfo, int> setlist = new Dictionary<CheckSetInfo, int>();

    /// <summary>
    /// Selected pet index, -1 when PET_INDEX was never stored.
    /// </summary>
    public int currpet
	{
		get;
		private set;
	}

	private void Awake()
	{
		// Keeps this manager alive across scene loads so inventory state and running coroutines
		// are not lost.
		DontDestroyOnLoad(this);
	}

    /// <summary>
    /// Serializes every inventory section into one Param row of the "Inven" table and returns
    /// GameDataSave's result; Load reads the same key names back.
    /// </summary>
    public bool Save()
    {
		string tableName = "Inven";
		Param param = new Param();
		param.Add("currpet", currpet);

		// BigInteger counts go out as decimal strings so values beyond long range survive the
		// round trip.
		string[] mats = new string[materials.Count];
		for(int i = 0; i < materials.Count; ++i)
		{
			mats[i] = new string(materials[i].ToString().ToCharArray()); 
		}
		param.Add("materials", mats);

		mats = new string[makingitems.Count];
		for(int i = 0; i < makingitems.Count; ++i)
		{
			mats[i] = new string(makingitems[i].ToString().ToCharArray()); 
		}
		param.Add("makingitems", mats);	

		mats = new string[makingRelics.Count];
		for(int i = 0; i < makingRelics.Count; ++i)
		{
			mats[i] = new string(makingRelics[i].ToString().ToCharArray()); 
		}
		param.Add("makingRelics", mats);		

		// Only levels are sent; a pet's index is implied by its position, which is why Load writes
		// them back as PET_LV0, PET_LV1 and so on.
		int[] pets = new int[petlist.Count];
		for(int i = 0; i < petlist.Count; ++i)
		{
			PetInfo info = petlist[i];
			pets[i] = info.lv;
		}
		param.Add("petlist", pets);

		// Each record is its fields each followed by '|', closed by '&', e.g. relic index 3 at
		// level 2 gives "3|2|&"; the trailing separators are why Load drops the last element of
		// every Split.
		string val = string.Empty;
		ItemInfo relic = relicsEquips;
		val += string.Format("{0}|", relic.index);
		val += string.Format("{0}|", relic.lv);
		val += "&";
		param.Add("relicsEquips", val);

		val = string.Empty;
		for(int i = 0; i < relicsInven.Length; ++i)
		{
			ItemInfo info = relicsInven[i];
			val += string.Format("{0}|", info.index);
			val += string.Format("{0}|", info.lv);           
			val += "&";	
		}
		param.Add("relicsInven", val);

		val = string.Empty;
		for(int i = 0; i < equips.Length; ++i)
		{
			ItemInfo info = equips[i];
			// Field order is rating, index, lv, value, failed, add1, awakening, add2, isLock; Load
			// dequeues in exactly this order, so a new field must be appended at the end.
			val += string.Format("{0}|", (int)info.rating);
			val += string.Format("{0}|", info.index);
			val += string.Format("{0}|", info.lv);
			// Convert.ToInt32 rounds the float value to the nearest integer, with ties to even, so
			// fractional stat values are not kept by the server copy.
			val += string.Format("{0}|", Convert.ToInt32(info.value));
			val += string.Format("{0}|", info.failed);
			val += string.Format("{0}|", info.add1);
			val += string.Format("{0}|", info.awakening);
			val += string.Format("{0}|", info.add2);
			// A bool formats as "True" or "False"; Load maps these to 1 and 0 before int.Parse.
			val += string.Format("{0}|", info.isLock);
			val += "&";				
		}
		param.Add("equips", val);

		// One row per ItemParts value; each becomes a map keyed by the part name holding all
		// MAX_INVEN slot records, stored under "invens" plus that name.
		for(int i = 0; i < invens.Length; ++i)
		{
			ItemParts parts = (ItemParts)i;
			Dictionary<string, string> list = new Dictionary<string, string>();
			val = string.Empty;
			for(int k = 0; k < Define.MAX_INVEN; ++k)
			{
				ItemInfo info = invens[i][k];  
				val += string.Format("{0}|", (int)info.rating);
				val += string.Format("{0}|", info.index);
				val += string.Format("{0}|", info.lv);
				val += string.Format("{0}|", Convert.ToInt32(info.value));
				val += string.Format("{0}|", info.failed);
				val += string.Format("{0}|", info.add1);
				val += string.Format("{0}|", info.awakening);
				val += string.Format("{0}|", info.add2);
				val += string.Format("{0}|", info.isLock);
				val += "&";
			}        
			list.Add(parts.ToString(), val);
			param.Add("invens" + parts.ToString(), list);
		}

		// Collection flags are sent for every item in ItemScript data, not just owned ones: for
		// each part, rating and item, awakening keys 0 through max inclusive, so 11 records per
		// item.
		int size = Enum.GetValues(typeof(ItemParts)).Length;
		int max = 10;
		Dictionary<string, string> collections = new Dictionary<string, string>();
		for(int i = 0; i < size; ++i)
		{
			ItemParts parts = (ItemParts)i;
			List<ItemRatingScript> list = Singleton<ScriptMgr>.Instance.itemMap[parts];
			for(int e = 0; e < list.Count; ++e)
			{
				ItemRatingScript info = list[e];
				// The rating is the position of this group in itemMap[parts], so the map's list
				// order must follow the ItemRating values.
				ItemRating rating = (ItemRating)e;
				for(int k = 0; k < info.list.Count; ++k)
				{
					ItemScript item = info.list[k];
					for(int m = 0; m <= max; ++m)
					{       
						int awankey = m;
						// String concatenation appends each number's digits and then a literal
						// "1"; part 0, rating 2, item 3, awakening 4 gives "COLLECTION02341".
						string collected = PlayerPrefs.GetString("COLLECTION" + (int)parts + (int)rating + item.index + awankey + 1, "False");
						string record = string.Empty;
						record += string.Format("{0}|", (int)parts);
						record += string.Format("{0}|", (int)rating);
						record += string.Format("{0}|", item.index);
						record += string.Format("{0}|", awankey);
						record += string.Format("{0}|", collected);										
						record += "&";
						collections.Add("COLLECTION" + (int)parts + (int)rating + item.index + awankey + 1, record);								
					}
				}
			}
		}
		param.Add("COLLECTION_AWAKENING", collections);

		return SingletonMonoBehaviour<GameDataSave>.Instance.Save(tableName, param);
    }

	/// <summary>
	/// Copies a server row into PlayerPrefs only; values use typed wrappers, N for numbers, S for
	/// strings, L for lists and M for maps. In-memory state is unchanged until Init reads the keys
	/// back.
	/// </summary>
	public void Load(JsonData data)
	{
		currpet = int.Parse(data["currpet"]["N"].ToString());
		PlayerPrefs.SetInt("PET_INDEX", currpet);

		JsonData list = data["materials"]["L"];
		for(int i = 0; i < list.Count; ++i)
		{
			string val =  list[i]["S"].ToString();             
			PlayerPrefs.SetString("MAT" + i, val);
		}

		list = data["makingitems"]["L"];
		for(int i = 0; i < list.Count; ++i)
		{
			string val =  list[i]["S"].ToString();             
			PlayerPrefs.SetString("MAKING_ITEMS" + i, val);
		}

		// makingRelics, relicsEquips and relicsInven are checked for existence so rows saved
		// without them still load; the other sections are read without a check.
		bool hasKey = data.Keys.Contains("makingRelics");
		if(hasKey)
		{
			list = data["makingRelics"]["L"];
			for(int i = 0; i < list.Count; ++i)
			{
				string val =  list[i]["S"].ToString();             
				PlayerPrefs.SetString("MAKING_RELICS" + i, val);
			}
		}

		list = data["petlist"]["L"];
		for(int i = 0; i < list.Count; ++i)
		{
			JsonData val = list[i]["N"];
			PlayerPrefs.SetInt("PET_LV" + i, int.Parse(val.ToString()));
		}

		//relics
		hasKey = data.Keys.Contains("relicsEquips");
		if(hasKey)
		{
			string val = data["relicsEquips"]["S"].ToString();
			string[] vals = val.Split('&');
			// vals.Length - 1 skips the empty string after the final '&'; with several records
			// here, each overwrites the same two keys, so the last one is kept.
			for(int j = 0; j < vals.Length - 1; ++j)
			{
				string[] vals1 = vals[j].Split('|');
				Queue<int> que = new Queue<int>();
				for(int k = 0; k < vals1.Length - 1; ++k)
				{
					// Commas are stripped so a grouped number such as "1,234" parses as 1234.
					vals1[k] = vals1[k].Replace(",", string.Empty);
					if(vals1[k].Equals("False"))
					{
						vals1[k] = "0";
					}
					else if(vals1[k].Equals("True"))
					{
						vals1[k] = "1";
					}
					que.Enqueue(int.Parse(vals1[k]));
				}

				ItemInfo info = new ItemInfo();
				info.index = que.Dequeue();
				info.lv = que.Dequeue();

				PlayerPrefs.SetInt("EQUIP_RELICS_INDEX", info.index);
				PlayerPrefs.SetInt("EQUIP_RELICS_LV", info.lv);
			}
		}

		hasKey = data.Keys.Contains("relicsInven");
		if(hasKey)
		{
			string val = data["relicsInven"]["S"].ToString();
			string[] vals = val.Split('&');
			for(int j = 0; j < vals.Length - 1; ++j)
			{
				string[] vals1 = vals[j].Split('|');
				Queue<int> que = new Queue<int>();
				for(int k = 0; k < vals1.Length - 1; ++k)
				{
					vals1[k] = vals1[k].Replace(",", string.Empty);
					if(vals1[k].Equals("False"))
					{
						vals1[k] = "0";
					}
					else if(vals1[k].Equals("True"))
					{
						vals1[k] = "1";
					}
					que.Enqueue(int.Parse(vals1[k]));
				}

				ItemInfo info = new ItemInfo();
				info.index = que.Dequeue();
				info.lv = que.Dequeue();

				// The relic slot number is the record's position, so keys are INVEN_RELICS_INDEX0,
				// INVEN_RELICS_INDEX1 and so on.
				PlayerPrefs.SetInt("INVEN_RELICS_INDEX" + j, info.index);
				PlayerPrefs.SetInt("INVEN_RELICS_LV" + j, info.lv);
			}
		}

		string equipsVal = data["equips"]["S"].ToString();
		string[] equipsVals = equipsVal.Split('&');

		for(int j = 0; j < equipsVals.Length - 1; ++j)
		{
			string[] vals1 = equipsVals[j].Split('|');
			Queue<int> que = new Queue<int>();
			for(int k = 0; k < vals1.Length - 1; ++k)
			{
				vals1[k] = vals1[k].Replace(",", string.Empty);
				if(vals1[k].Equals("False"))
				{
					vals1[k] = "0";
				}
				else if(vals1[k].Equals("True"))
				{
					vals1[k] = "1";
				}
				que.Enqueue(int.Parse(vals1[k]));
			}
			ItemInfo info = new ItemInfo();
			// The equip's part comes from its position in the string, matching Save, which writes
			// equips in ItemParts order.
			info.parts = (ItemParts)j;
			info.rating = (ItemRating)que.Dequeue();
			info.index = que.Dequeue();
			info.lv = que.Dequeue();
			info.value = que.Dequeue();
			// For necklaces and rings with an item present, the stored value is replaced by the
			// script's max rather than the saved number.
			if(info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
			{
				if(info.index != -1)
				{
					ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
					info.value = script.max;
				}
			}
			// The first four fields are required; the later ones are read only if present, so
			// shorter records still load with whatever defaults ItemInfo has.
			if(que.Count > 0)
				info.failed = que.Dequeue();
			if(que.Count > 0)
				info.add1 = que.Dequeue();
			if(que.Count > 0)
				info.awakening = que.Dequeue();
			if(que.Count > 0)
				info.add2 = que.Dequeue();
			if(que.Count > 0)
				info.isLock = que.Dequeue() > 0;
			PlayerPrefs.SetInt("EQUIP_RATING" + j, (int)info.rating);
			PlayerPrefs.SetInt("EQUIP_INDEX" + j, info.index);
			PlayerPrefs.SetInt("EQUIP_LV" + j, info.lv);			
			PlayerPrefs.SetFloat("EQUIP_VALUE" + j, info.value);	
			PlayerPrefs.SetInt("EQUIP_FAILED" + j, info.failed);
			PlayerPrefs.SetInt("EQUIP_ADD1" + j, info.add1);
			PlayerPrefs.SetInt("EQUIP_ADD2" + j, info.add2);						
			PlayerPrefs.SetInt("EQUIP_AWAKENING" + j, info.awakening);							
			PlayerPrefs.SetString("EQUIP_LOCK" + j, info.isLock.ToString());
		}      

		for(int j = 0; j < invens.Length; ++j)
		{
			// The "M" map holds one entry keyed by the part name; its string carries every slot of
			// that part.
			list = data["invens" + ((ItemParts)j).ToString()]["M"];
			for(int k = 0; k < list.Count; ++k)
			{
				string val1 = list[k]["S"].ToString();
				string[] vals = val1.Split('&');
				for(int l = 0 ; l < vals.Length - 1; ++l )
				{
					string[] vals1 = vals[l].Split('|');
					Queue<int> que = new Queue<int>();
					for(int u = 0; u < vals1.Length - 1; ++u )
					{
						vals1[u] = vals1[u].Replace(",", string.Empty);
						if(vals1[u].Equals("False"))
						{
							vals1[u] = "0";
						}
						else if(vals1[u].Equals("True"))
						{
							vals1[u] = "1";
						}
						que.Enqueue(int.Parse(vals1[u]));
					}

					ItemInfo info = new ItemInfo();
					info.rating = (ItemRating)que.Dequeue();
					info.index = que.Dequeue();
					info.lv = que.Dequeue();
					info.value = que.Dequeue();
					if(info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
					{
						if(info.index != -1)
						{
							ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
							info.value = script.max;
						}
					}
					if(que.Count > 0)
						info.failed = que.Dequeue();
					if(que.Count > 0)
						info.add1 = que.Dequeue();
					if(que.Count > 0)
						info.awakening = que.Dequeue();
					if(que.Count > 0)
						info.add2 = que.Dequeue();
					if(que.Count > 0)
						info.isLock = que.Dequeue() > 0;

					// Keys are "INVEN_" name + part number + slot number as text, e.g. part 2 slot
					// 5 is INVEN_INDEX25, the same scheme Init and the slot methods use.
					PlayerPrefs.SetInt("INVEN_INDEX" + j + l, info.index);
					PlayerPrefs.SetInt("INVEN_PARTS" + j + l, j);			
					PlayerPrefs.SetInt("INVEN_RATING" + j + l, (int)info.rating);		
					PlayerPrefs.SetFloat("INVEN_VALUE" + j + l, info.value);		
					PlayerPrefs.SetInt("INVEN_LV" + j + l, info.lv);	
					PlayerPrefs.SetInt("INVEN_FAILED" + j + l, info.failed);
					PlayerPrefs.SetInt("INVEN_ADD1" + j + l, info.add1);
					PlayerPrefs.SetInt("INVEN_ADD2" + j + l, info.add2);
					PlayerPrefs.SetInt("INVEN_AWAKENING" + j + l, info.awakening);	
					PlayerPrefs.SetString("INVEN_LOCK" + j + l, info.isLock.ToString());
				}
			}
		}
		PlayerPrefs.Save();
	}

	public void UpgradePet(int index)
	{
        // Reads, increments and writes the stored level before updating memory; a pet with no
        // stored level (-1) becomes 0.
        int lv = petlist[index].lv;
        ++lv;

		PlayerPrefs.SetInt("PET_LV" + index, lv);
		PlayerPrefs.Save();

		petlist[index].lv = lv;
	}

	/// <summary>
	/// Records the selected pet without checking the index against petlist.
	/// </summary>
	public void SetPet(int index)
	{
		currpet = index;

		PlayerPrefs.SetInt("PET_INDEX", currpet);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Rebuilds every in-memory list and array from PlayerPrefs and, when isLoading is true, tells
	/// Main that loading finished. Sizes come from ScriptMgr data and Define.MAX_INVEN, so
	/// ScriptMgr must be loaded first.
	/// </summary>
	public void Init(bool isLoading = true)
	{
		currpet = PlayerPrefs.GetInt("PET_INDEX", -1);

		List<PetScript> list = Singleton<ScriptMgr>.Instance.PetScript;
		petlist.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            PetInfo info = new PetInfo();
			info.index = i;
            info.lv = PlayerPrefs.GetInt("PET_LV" + i, -1);
			petlist.Add(info);
        }

        materials.Clear();
        int maxMat = Singleton<ScriptMgr>.Instance.MaterialScript.Count;
        for (int i = 0; i < maxMat; ++i)
        {
            BigInteger v = BigInteger.Parse(PlayerPrefs.GetString("MAT" + i, "0"));
            // A negative stored material count is clamped to 0 and the clamped value is written
            // back.
            if (v < 0)
            {
                v = 0;
                PlayerPrefs.SetString("MAT" + i, "0");
                PlayerPrefs.Save();
            }

            materials.Add(v);
        }

        makingitems.Clear();
        int maxItem = Singleton<ScriptMgr>.Instance.GetMakingItemScript().Count;
        for (int i = 0; i < maxItem; ++i)
        {
            BigInteger v = BigInteger.Parse(PlayerPrefs.GetString("MAKING_ITEMS" + i, "0"));
            makingitems.Add(v);
        }

		makingRelics.Clear();
		int max = Singleton<ScriptMgr>.Instance.GetRelicsScript().Count;
		for(int i = 0; i < max; ++i)
		{
			BigInteger v = BigInteger.Parse(PlayerPrefs.GetString("MAKING_RELICS" + i, "0"));
			makingRelics.Add(v);
		}

		relicsEquips = new ItemInfo();
		relicsEquips.index = PlayerPrefs.GetInt("EQUIP_RELICS_INDEX", -1);
		// GetInt with no default returns 0, so an equipped relic with no stored level starts at
		// level 0.
		relicsEquips.lv = PlayerPrefs.GetInt("EQUIP_RELICS_LV");

		//inven
		max = Define.MAX_INVEN;
		relicsInven = new ItemInfo[max];
		for(int i = 0; i < max; ++i)
		{
			ItemInfo info = new ItemInfo();
			info.index = PlayerPrefs.GetInt("INVEN_RELICS_INDEX" + i, -1);
			info.lv = PlayerPrefs.GetInt("INVEN_RELICS_LV" + i);
			// id is the slot's position; later methods build PlayerPrefs keys from it, so it must
			// match the array index.
			info.id = i;
			relicsInven[i] = info;
		}

		//아이템관련
		max = Enum.GetValues(typeof(ItemParts)).Length;
		// One row per ItemParts value, each with MAX_INVEN slots; max is reused below as the
		// equips length.
		invens = new ItemInfo[max][];
        for (int j = 0; j < max; j++)
        {
            invens[j] = new ItemInfo[Define.MAX_INVEN];
            for (int k = 0; k < Define.MAX_INVEN; ++k)
            {
                ItemInfo info = new ItemInfo();
                ItemParts parts = (ItemParts)j;
                info.index = PlayerPrefs.GetInt("INVEN_INDEX" + j + k, -1);
                info.parts = (ItemParts)j;
                info.rating = (ItemRating)PlayerPrefs.GetInt("INVEN_RATING" + j + k);
                info.value = PlayerPrefs.GetFloat("INVEN_VALUE" + j + k);
                info.lv = PlayerPrefs.GetInt("INVEN_LV" + j + k);
                info.failed = PlayerPrefs.GetInt("INVEN_FAILED" + j + k);
                // add1 and add2 default to -1, which EquipApply treats as no added option.
                info.add1 = PlayerPrefs.GetInt("INVEN_ADD1" + j + k, -1);
                info.add2 = PlayerPrefs.GetInt("INVEN_ADD2" + j + k, -1);
                info.awakening = PlayerPrefs.GetInt("INVEN_AWAKENING" + j + k);
                info.isLock = Util.ConvertToBoolean(PlayerPrefs.GetString("INVEN_LOCK" + j + k, "False"));
                info.id = k;

                invens[j][k] = new ItemInfo(info);
            }
        }

        // An empty FIRST_EQUIP marks the first run on this device; it is set to "COMPLETE" at the
        // end of this method.
        string firstEquip = PlayerPrefs.GetString("FIRST_EQUIP");
        bool isFirst = string.IsNullOrEmpty(firstEquip);

        equips = new ItemInfo[max];
		if(isFirst)
		{
			for(int i = 0; i < equips.Length; ++i)
			{
				ItemInfo info = new ItemInfo();
				equips[i] = info;
			}
			// On first run necklace and ring start empty, while the other parts fall through to
			// the default index 0 below and so start with item 0.
			PlayerPrefs.SetInt("EQUIP_INDEX" + (int)ItemParts.NECK, -1);
			PlayerPrefs.SetInt("EQUIP_INDEX" + (int)ItemParts.RING, -1);
			PlayerPrefs.Save();
		}
        for (int j = 0; j < equips.Length; ++j)
        {
            ItemParts parts = (ItemParts)j;
            ItemInfo info = new ItemInfo();
            // Default index 0, not -1, is what gives non-accessory parts a starting item when no
            // key exists.
            info.index = PlayerPrefs.GetInt("EQUIP_INDEX" + j, 0);
            info.parts = parts;
            info.rating = (ItemRating)PlayerPrefs.GetInt("EQUIP_RATING" + j, (int)ItemRating.RATING_1);
            info.value = PlayerPrefs.GetFloat("EQUIP_VALUE" + j);
            info.lv = PlayerPrefs.GetInt("EQUIP_LV" + j);
            info.failed = PlayerPrefs.GetInt("EQUIP_FAILED" + j);
            info.add1 = PlayerPrefs.GetInt("EQUIP_ADD1" + j, -1);
            info.add2 = PlayerPrefs.GetInt("EQUIP_ADD2" + j, -1);
            info.awakening = PlayerPrefs.GetInt("EQUIP_AWAKENING" + j);
            info.isLock = Util.ConvertToBoolean(PlayerPrefs.GetString("EQUIP_LOCK" + j, "False"));
			// First-run starting items get the script's min as their value.
			if(isFirst)
			{
				if(info.index != -1)
				{
					ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
					info.value = script.min;
					PlayerPrefs.SetFloat("EQUIP_VALUE" + j, info.value);
				}
			}

            // A LEGEND awakening recomputes the value from the script, ignoring the stored one.
            // Necklace or ring: max plus 15%, so max 100 gives 115.
            if (info.awakening == (int)ItemAwakeningType.LEGEND)
            {
				if(info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
				{
					ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
					int v = Convert.ToInt32(script.max + script.max * 15 * 0.01f);
					info.value = v;
					PlayerPrefs.SetFloat("EQUIP_VALUE" + j, info.value);
					PlayerPrefs.Save();
				}
				else
				{
	                ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
	                // Other parts: max plus MAX_ITEM_LV times the per-level value, then 15% on
	                // top; if that sum is 200, the stored value becomes 230.
	                int v = Convert.ToInt32(script.max + Define.MAX_ITEM_LV * script.value);
	                v += Convert.ToInt32(v * 15 * 0.01f);
	                info.value = v;
	                PlayerPrefs.SetFloat("EQUIP_VALUE" + j, info.value);
	                PlayerPrefs.Save();
			    }
            }
            equips[j] = info;
        }

		if(isFirst)
		{
			PlayerPrefs.SetString("FIRST_EQUIP", "COMPLETE");
			PlayerPrefs.Save();
		}

		// Passing false reloads state without signalling Main.
		if(isLoading)
			SingletonMonoBehaviour<Main>.Instance.Loaded();
	}

	/// <summary>
	/// Returns the live list, so changes through it bypass PlayerPrefs.
	/// </summary>
	public List<BigInteger> GetMaterials()
	{
		return materials;
	}

    public List<BigInteger> GetMakingItems()
    {
        return makingitems;
    }

    public BigInteger GetMaterial(int index)
    {
        return materials[index];
    }

    public BigInteger GetMakingItems(int index)
    {
        return makingitems[index];
    }

    public BigInteger GetMakingRelics(int index)
    {
        return makingRelics[index];
    }

    public List<BigInteger> GetMakingRelics()
    {
        return makingRelics;
    }

    /// <summary>
    /// Adds to memory and saves the new total as a decimal string; a negative add lowers the count
    /// with no floor here, though Init clamps negatives to 0.
    /// </summary>
    public void AddMaterial(int index, int add)
    {
        materials[index] += add;
        PlayerPrefs.SetString("MAT" + index, materials[index].ToString());
        PlayerPrefs.Save();
	}

    public void AddMaterialRelics(int index, int add)
    {
        makingRelics[index] += add;
        PlayerPrefs.SetString("MAKING_RELICS" + index, makingRelics[index].ToString());
        PlayerPrefs.Save();
    }

    public void AddMakingItems(int index, int add)
    {
        makingitems[index] += add;
        PlayerPrefs.SetString("MAKING_ITEMS" + index, makingitems[index].ToString());
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Counts empty slots (index -1) in one part's grid.
	/// </summary>
	public int GetValidInvenCount(ItemParts parts)
	{
		int count = System.Array.FindAll(invens[(int)parts], (i) => { return i.index == -1; }).Length;
		return count;
	}

	public bool IsValidRelicsInven(int need)
	{
		int count = System.Array.FindAll(relicsInven, (i) => { return i.index == -1; }).Length;
		return count >= need;
	}

	public bool IsValidInven(int need, ItemParts parts)
	{
		int count = System.Array.FindAll(invens[(int)parts], (i) => { return i.index == -1; }).Length;
		return count >= need;
	}

	/// <summary>
	/// Sums empty slots over all parts, so free space in one part can cover need in another.
	/// </summary>
	public bool IValidTotalInven(int need)
	{
		int count = 0;
		for(int i = 0; i < invens.Length; ++i)
		{
			int count1 = System.Array.FindAll(invens[i], (inven) => { return inven.index == -1; }).Length;
			count += count1;
		}
		return count >= need;
	}

	/// <summary>
	/// Places the relic in the first empty relic slot and returns silently when none is free; level
	/// is whatever Reset leaves.
	/// </summary>
	public void GetRelics(int index)
	{
		ItemInfo info = System.Array.Find(relicsInven, (i) => { return i.index == -1; });
		if(info == null)
			return;

		info.Reset();
		info.index = index;

		int k = info.id;
		PlayerPrefs.SetInt("INVEN_RELICS_INDEX" + k, info.index);
		PlayerPrefs.SetInt("INVEN_RELICS_LV" + k, info.lv);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Fills the first empty slot of the part's grid, logging and returning when the grid is full,
	/// then persists the slot under its id and marks collection keys.
	/// </summary>
	public void GetItem(int index, ItemParts parts, ItemRating rating, float v, int lv = 0)
	{
		ItemInfo info = System.Array.Find(invens[(int)parts], (i) => { return i.index == -1; });
		if(info == null)
		{
			UnityEngine.Debug.Log("find == null");
			return;
		}

		info.Reset();
		info.index = index;
		info.parts = parts;
		info.rating = rating;
		info.value = v;
		info.lv = lv;

		int k = info.id;
		PlayerPrefs.SetInt("INVEN_INDEX" + (int)parts + k, info.index);
		PlayerPrefs.SetInt("INVEN_PARTS" + (int)parts + k, (int)info.parts);			
		PlayerPrefs.SetInt("INVEN_RATING" + (int)parts + k, (int)info.rating);		
		PlayerPrefs.SetFloat("INVEN_VALUE" + (int)parts + k, info.value);		
		PlayerPrefs.SetInt("INVEN_LV" + (int)parts + k, info.lv);	
		PlayerPrefs.SetInt("INVEN_FAILED" + (int)parts + k, info.failed);
		PlayerPrefs.SetInt("INVEN_ADD1" + (int)parts + k, info.add1);
		PlayerPrefs.SetInt("INVEN_ADD2" + (int)parts + k, info.add2);
		PlayerPrefs.SetInt("INVEN_AWAKENING" + (int)parts + k, info.awakening);	
        // Unlike the COLLECTION key below, this one uses the enum names of parts and rating, not
        // their numbers.
        PlayerPrefs.SetString("ITEM_COLLECT" + parts + rating + index, "True");

		if(rating == ItemRating.RATING_6)
		{
			// Each RATING_6 drop raises a local counter and reports that running total as the
			// leaderboard score.
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100f, (bool success) => {});
            int i = PlayerPrefs.GetInt("LEADERBOARD_ITEM_RATING_6");
			++i;
			PlayerPrefs.SetInt("LEADERBOARD_ITEM_RATING_6", i);
			PlayerPrefs.Save();
			Social.ReportScore(i, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {});
		}

        // Collection checks run only in the main scene.
        if (SingletonMonoBehaviour<Main>.Instance.GetSceneType() == SceneType.MAIN)
        {
            SingletonMonoBehaviour<GameOption>.Instance.CheckCollection();
        }

        // Key is part, rating, index, level and awakening as concatenated digits, the same shape
        // the upgrade and awakening methods write.
        PlayerPrefs.SetString("COLLECTION" + (int)parts + (int)rating + index + info.lv + info.awakening, "COMPLETE");
		PlayerPrefs.Save();
	}

	/// <summary>
	/// index 1 copies add1 from info; any other value copies add2. The target slot is found by
	/// info.parts and info.id.
	/// </summary>
	public void ResetAddOptionInven(ItemInfo info, int index)
	{
		int parts = (int)info.parts;
		int i = info.id;
		if(index == 1)
		{
			invens[parts][i].add1 = info.add1;
			PlayerPrefs.SetInt("INVEN_ADD1" + parts + info.id, invens[parts][info.id].add1);
		}
		else
		{
			invens[parts][i].add2 = info.add2;
			PlayerPrefs.SetInt("INVEN_ADD2" + parts + info.id, invens[parts][info.id].add2);
		}
		PlayerPrefs.Save();
	}

	public void ResetAddOptionEquip(ItemInfo info, int index)
	{
		int parts = (int)info.parts;
		if(index == 1)
		{
			equips[parts].add1 = info.add1;
			PlayerPrefs.SetInt("EQUIP_ADD1" + parts, equips[parts].add1);
		}
		else
		{
			equips[parts].add2 = info.add2;
			PlayerPrefs.SetInt("EQUIP_ADD2" + parts, equips[parts].add2);
		}
		PlayerPrefs.Save();
	}

	public void ResetValueInven(ItemInfo info)
	{
		int parts = (int)info.parts;
		int i = info.id;
		invens[parts][i].value = info.value;
		PlayerPrefs.SetFloat("INVEN_VALUE" + parts + info.id, invens[parts][info.id].value);
		PlayerPrefs.Save();
	}

	public void ResetValueEquip(ItemInfo info)
	{
		int parts = (int)info.parts;
		equips[parts].value = info.value;
		PlayerPrefs.SetFloat("EQUIP_VALUE" + parts, equips[parts].value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Lowers the relic's level by one, never below 0.
	/// </summary>
	public void UpgrdaeFailedRelicsInven(ItemInfo info)
	{
		int i = info.id;		
		relicsInven[i].lv--;
        if(relicsInven[i].lv <= 0)
        {
            relicsInven[i].lv = 0;
        }
		PlayerPrefs.SetInt("INVEN_RELICS_LV" + i, relicsInven[i].lv);
		PlayerPrefs.Save();
	}

	public void UpgrdaeFailedRelicsEquip(ItemInfo info)
	{				
		relicsEquips.lv--;
        if (relicsEquips.lv <= 0)
        {
            relicsEquips.lv = 0;
        }
		PlayerPrefs.SetInt("EQUIP_RELICS_LV", relicsEquips.lv);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Counts one more failed upgrade on the slot; UpgrdaeInven and awakening reset this count to
	/// 0.
	/// </summary>
	public void UpgrdaeFailedInven(ItemInfo info)
	{
		int parts = (int)info.parts;		
		int i = info.id;		
		int v = ++invens[parts][i].failed;
		PlayerPrefs.SetInt("INVEN_FAILED" + parts + info.id, v);
		PlayerPrefs.Save();
	}

	public void UpgrdaeFailedEquip(ItemInfo info)
	{
		int parts = (int)info.parts;
		int v = ++equips[parts].failed;
		PlayerPrefs.SetInt("EQUIP_FAILED" + parts, v);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Awakening restarts the item at level 0 with no failures, takes the new value from info, and
	/// sets awakening on both the slot and the caller's info object.
	/// </summary>
	public void UpgradeAwakingInven(ItemInfo info, int awakening)
	{
		int parts = (int)info.parts;
		int i = info.id;	
        invens[parts][i].lv = 0;
        PlayerPrefs.SetInt("INVEN_LV" + parts + info.id, invens[parts][i].lv);
		invens[parts][i].value = info.value;
		PlayerPrefs.SetFloat("INVEN_VALUE" + parts + i, invens[parts][info.id].value);
		invens[parts][i].failed = 0;
		PlayerPrefs.SetInt("INVEN_FAILED" + parts + info.id, invens[parts][i].failed);
		info.awakening = awakening;
		invens[parts][i].awakening = awakening;
		PlayerPrefs.SetInt("INVEN_AWAKENING" + parts + info.id, invens[parts][i].awakening);
		// Marks the collection key for level 0 at the new awakening stage.
		PlayerPrefs.SetString("COLLECTION" + parts + (int)info.rating + info.index + invens[parts][i].lv + awakening, "COMPLETE");		
		PlayerPrefs.Save();
		SingletonMonoBehaviour<GameOption>.Instance.CheckCollection();
	}

	public void UpgradeAwakingEquip(ItemInfo info, int awakening)
	{
		int parts = (int)info.parts;
		equips[parts].value = info.value;
		PlayerPrefs.SetFloat("EQUIP_VALUE" + parts, info.value);
        equips[parts].lv = 0;
        PlayerPrefs.SetInt("EQUIP_LV" + parts, equips[parts].lv);
		equips[parts].failed = 0;
		PlayerPrefs.SetInt("EQUIP_FAILED" + parts, equips[parts].failed);
		info.awakening = awakening;
		equips[parts].awakening = awakening;
		PlayerPrefs.SetInt("EQUIP_AWAKENING" + parts, equips[parts].awakening);
		PlayerPrefs.SetString("COLLECTION" + parts + (int)info.rating + info.index + equips[parts].lv + awakening, "COMPLETE");	
		PlayerPrefs.Save();
		SingletonMonoBehaviour<GameOption>.Instance.CheckCollection();
	}

	/// <summary>
	/// Raises the level by one, clears the failure count and marks collection for the new level.
	/// </summary>
	public void UpgrdaeInven(ItemInfo info)
	{
		int parts = (int)info.parts;		
		int i = info.id;		
		int lv = ++invens[parts][i].lv;
		PlayerPrefs.SetInt("INVEN_LV" + parts + info.id, invens[parts][i].lv);
		invens[parts][i].failed = 0;
		PlayerPrefs.SetInt("INVEN_FAILED" + parts + info.id, invens[parts][i].failed);
		PlayerPrefs.SetString("COLLECTION" + parts + (int)info.rating + info.index + lv + info.awakening, "COMPLETE");
		PlayerPrefs.Save();
		SingletonMonoBehaviour<GameOption>.Instance.CheckCollection();
	}

	public void UpgrdaeEquip(ItemInfo info)
	{
		int parts = (int)info.parts;
		int lv = ++equips[parts].lv;	
		PlayerPrefs.SetInt("EQUIP_LV" + parts, equips[parts].lv);
		equips[parts].failed = 0;
		PlayerPrefs.SetInt("EQUIP_FAILED" + parts, equips[parts].failed);
		PlayerPrefs.SetString("COLLECTION" + parts + (int)info.rating + info.index + lv + info.awakening, "COMPLETE");	
		PlayerPrefs.Save();
		SingletonMonoBehaviour<GameOption>.Instance.CheckCollection();
	}

	public void UpgrdaeRelicsInven(ItemInfo info)
	{
		int i = info.id;		
		int lv = ++relicsInven[i].lv;
		PlayerPrefs.SetInt("INVEN_RELICS_LV" + i, lv);
		PlayerPrefs.Save();
	}

	public void UpgrdaeRelicsEquip(ItemInfo info)
	{
		int lv = ++relicsEquips.lv;
		PlayerPrefs.SetInt("EQUIP_RELICS_LV", lv);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Swaps a relic slot with the equipped relic. The incoming index and level are read first so
	/// the swap still works when info is the slot object itself.
	/// </summary>
	public void EquipRelics(ItemInfo info)
	{		
		int i = info.id;
        int rindex = info.index;
        int rlv = info.lv;

		relicsInven[i].index = relicsEquips.index;
		relicsInven[i].lv = relicsEquips.lv;
		PlayerPrefs.SetInt("INVEN_RELICS_INDEX" + i, relicsEquips.index);
		PlayerPrefs.SetInt("INVEN_RELICS_LV" + i, relicsEquips.lv);

		relicsEquips.index = rindex;
		relicsEquips.lv = rlv;
		PlayerPrefs.SetInt("EQUIP_RELICS_INDEX", relicsEquips.index);
		PlayerPrefs.SetInt("EQUIP_RELICS_LV", relicsEquips.lv);

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Swaps an inventory item with the current equip of its part: the old equip is copied into the
	/// slot, keeping the slot's id, and a copy of info becomes the new equip. Equipping into an
	/// empty equip slot leaves the inventory slot with index -1.
	/// </summary>
	public void Equip(ItemInfo info)
	{	
		int parts = (int)info.parts;
		int id = invens[parts][info.id].id;
        // Replacing the array element rather than editing it means info still holds the incoming
        // item's values when copied into equips below.
        invens[parts][info.id] = new ItemInfo(equips[parts]);
        invens[parts][info.id].id = id;

		PlayerPrefs.SetInt("INVEN_INDEX" + parts + id, invens[parts][info.id].index);
		PlayerPrefs.SetInt("INVEN_PARTS" + parts + id, parts);			
		PlayerPrefs.SetInt("INVEN_RATING" + parts + id, (int)invens[parts][info.id].rating);		
		PlayerPrefs.SetFloat("INVEN_VALUE" + parts + id, invens[parts][info.id].value);		
		PlayerPrefs.SetInt("INVEN_LV" + parts + id, invens[parts][info.id].lv);	
		PlayerPrefs.SetInt("INVEN_FAILED" + parts + id, invens[parts][info.id].failed);		
		PlayerPrefs.SetInt("INVEN_ADD1" + parts + id, invens[parts][info.id].add1);	
		PlayerPrefs.SetInt("INVEN_ADD2" + parts + id, invens[parts][info.id].add2);			
		PlayerPrefs.SetInt("INVEN_AWAKENING" + parts + id, invens[parts][info.id].awakening);	
		PlayerPrefs.SetString("INVEN_LOCK" + parts + id, invens[parts][info.id].isLock.ToString());

		equips[parts] = new ItemInfo(info);
		PlayerPrefs.SetInt("EQUIP_INDEX" + parts, equips[parts].index);
		PlayerPrefs.SetInt("EQUIP_PARTS" + parts, parts);			
		PlayerPrefs.SetInt("EQUIP_RATING" + parts, (int)equips[parts].rating);		
		PlayerPrefs.SetFloat("EQUIP_VALUE" + parts, equips[parts].value);		
		PlayerPrefs.SetInt("EQUIP_LV" + parts, equips[parts].lv);		
		PlayerPrefs.SetInt("EQUIP_FAILED" + parts, equips[parts].failed);		
		PlayerPrefs.SetInt("EQUIP_ADD1" + parts, equips[parts].add1);		
		PlayerPrefs.SetInt("EQUIP_ADD2" + parts, equips[parts].add2);		
		PlayerPrefs.SetInt("EQUIP_AWAKENING" + parts, equips[parts].awakening);				
		PlayerPrefs.SetString("EQUIP_LOCK" + parts, equips[parts].isLock.ToString());
		PlayerPrefs.Save();
	}		

	/// <summary>
	/// Only parts 0 to 2 take part in set counting, the same three EquipApply groups.
	/// </summary>
	public int GetSetCount(int index, ItemRating rating)
	{
		int count = 0;
        for (int i = 0; i < 3; ++i)
        {
            if (equips[i].index == index && equips[i].rating == rating)
            {
                ++count;
            }
        }
		return count;	
	}	

	/// <summary>
	/// Locked items are left out, matching what Release will free.
	/// </summary>
	public int GetCount(int index, ItemRating rating, ItemParts parts)
	{
		int count = System.Array.FindAll(invens[(int)parts], (i) => { return (i.index == index && i.rating == rating && !i.isLock); }).Length;
		return count;
	}

	/// <summary>
	/// Frees the first count unlocked matches and compacts the grid; count must not exceed GetCount
	/// for the same arguments, or list[i] goes past its end.
	/// </summary>
	public void Release(int index, ItemRating rating, ItemParts parts, int count)
	{
		ItemInfo[] list = System.Array.FindAll(invens[(int)parts], 
			(i) => 
			{ 
				return (i.index == index && i.rating == rating && !i.isLock); 
			} 
		);

		for(int i = 0; i < count; ++i)
		{
			ItemInfo info = list[i];
			info.index = -1;
			PlayerPrefs.SetInt("INVEN_INDEX" + (int)parts + info.id, info.index);
		}
		PlayerPrefs.Save();
		Sort(parts);
	}

	/// <summary>
	/// Passing isSort false lets a caller free several slots and compact once at the end.
	/// </summary>
	public void Release(ItemParts parts, int id, bool isSort = true)
	{
		ItemInfo info = invens[(int)parts][id];
		info.index = -1;
		PlayerPrefs.SetInt("INVEN_INDEX" + (int)info.parts + info.id, info.index);
		PlayerPrefs.Save();
		if(isSort) Sort(parts);
	}

	/// <summary>
	/// Empties a relic slot without compacting; SortRelics does that separately.
	/// </summary>
	public void ReleaseRelics(int id)
	{
		ItemInfo info = relicsInven[id];
		info.index = -1;
		PlayerPrefs.SetInt("INVEN_RELICS_INDEX" + info.id, info.index);
		PlayerPrefs.Save();
	}

	public void Release(ItemInfo info)
	{
		ItemInfo slot = invens[(int)info.parts][info.id];
		slot.index = -1;
		PlayerPrefs.SetInt("INVEN_INDEX" + (int)slot.parts + slot.id, slot.index);
		PlayerPrefs.Save();
		Sort(info.parts);
	}

	/// <summary>
	/// Starts StartGetItem by name, so renaming that method breaks this call without a compile
	/// error.
	/// </summary>
	public void GetItem(ItemRating rating, ItemParts parts, int count)
	{
		GetItemInfo info = new GetItemInfo();
		info.count = count;
		info.rating = rating;
		info.parts = parts;
		StartCoroutine("StartGetItem", info);
	}

	/// <summary>
	/// Creates one item per frame, yielding after each so the UI reset runs between items.
	/// </summary>
	private IEnumerator StartGetItem(GetItemInfo info)
	{
		for(int i = 0; i < info.count; ++i)
		{
	        ItemParts parts = info.parts;
	        ItemRating rating = info.rating;
	        ItemScript script = Singleton<ItemMgr>.Instance.CreateParts(parts, rating);
	        ItemScript newScript = new ItemScript(script);
	        // Accessories pass max as the random upper bound; other parts pass max + 1.
	        if(parts == ItemParts.NECK || parts == ItemParts.RING)
	        {
	            newScript.value = Util.Rand(script.min, script.max);
	        }
	        else
	        {
	            newScript.value = Util.Rand(script.min, script.max + 1f);
	        }

	        GetItem(newScript.index, parts, rating, newScript.value);
            SingletonMonoBehaviour<InvenMgrUI>.Instance.Reset();
            yield return null;
		}
	}

	/// <summary>
	/// Applies the stat bonuses of the given equips and relic to owner through ItemUpstateMgr. It
	/// uses the parameters, not the fields of the same name, so any equip set can be applied.
	/// </summary>
	public void EquipApply(BaseCharacter owner, ItemInfo[] equips, ItemInfo relicsEquips)
	{					
		for(int i = 0; i < equips.Length; ++i)
		{
			ItemInfo info = equips[i];
			if(info.index == -1)
				continue;

			ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);	
			// Value plus level times the per-level step: value 50, level 3, step 4 gives 62.
			float v = info.value + info.lv * script.value;
			Singleton<ItemUpstateMgr>.Instance.UpState(owner, script.type, v, 1);          
        	ItemAwakeningType type = (ItemAwakeningType)info.awakening;

			if(info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
			{
                // Accessories apply their extra option, using the same v, only once upgraded or at
                // LEGEND awakening.
                if (info.lv > 0 || type == ItemAwakeningType.LEGEND)
                {
				    AbilityType at = Util.GetAcceAddOption(info.parts);
				    Singleton<ItemUpstateMgr>.Instance.UpState(owner, at, v, 1);
                }
			}

			if(info.add1 >= 0)
			{
				AbilityScript script1 = Singleton<ScriptMgr>.Instance.ItemAddAbilityScript[info.add1];							
				Singleton<ItemUpstateMgr>.Instance.UpState(owner, script1.type, script1.value, 1);          
			}
			if(info.add2 >= 0)
			{
				AbilityScript script1 = Singleton<ScriptMgr>.Instance.ItemAddAbilityScript[info.add2];
				Singleton<ItemUpstateMgr>.Instance.UpState(owner, script1.type, script1.value, 1);          
			}
		}

		if(relicsEquips.index != -1)
		{
			RelicsScript script = Singleton<ScriptMgr>.Instance.GetRelicsScript()[relicsEquips.index];
			// (lv + 1) times the script value, so a level 0 relic still gives the value once.
			Singleton<ItemUpstateMgr>.Instance.UpState(owner, script.type, (relicsEquips.lv + 1) * script.value, 1);			
		}

		setlist.Clear();
		for(int i = 0; i < 3; ++i)
		{
			ItemInfo info = equips[i];
			CheckSetInfo setInfo = new CheckSetInfo();
			setInfo.index = info.index;
			setInfo.rating = info.rating;

			// Groups by comparing fields directly, so the result does not depend on CheckSetInfo's
			// equality; empty equips (index -1) form a group too.
			bool isFound = false;
			foreach(KeyValuePair<CheckSetInfo, int> pair in setlist)
			{
				CheckSetInfo other = pair.Key;
				int v = pair.Value;

				ItemRating rating = other.rating;
				int index = other.index;
				if(setInfo.index == index && setInfo.rating == rating)
				{
					// Stored counts start at 0, so three matching equips give 2. The break right
					// after also stops enumeration before the changed dictionary is read again.
					setlist[other]++;					
					isFound = true;
					break;
				}			
			}

			if(!isFound)
			{
				setlist.Add(setInfo, 0);			
			}			
		}

		foreach(KeyValuePair<CheckSetInfo, int> pair in setlist)
		{
			CheckSetInfo setInfo = pair.Key;
			int count = pair.Value;

			ItemRating rating = setInfo.rating;
			int index = setInfo.index;
			// The count picks the entry in the set's list: 0 for a lone item, 2 for all three
			// alike.
			SetAbilityScript script = Singleton<ScriptMgr>.Instance.GetItemSet(rating, index)[count];
			float v = script.value;

			switch(script.type)
			{
				case ItemSetType.ABILITY:
				Singleton<ItemUpstateMgr>.Instance.UpState(owner, script.ability, script.value, 1);								
				break;
				
				case ItemSetType.BUFF:
				// BUFF sets apply nothing here.
				break;
			}
		}
	}

	/// <summary>
	/// Compacts one part's grid so filled slots come first in their old order, then renumbers ids
	/// and rewrites every slot key. Slots [A, empty, B] become [A, B, fresh].
	/// </summary>
	public void Sort(ItemParts parts)
	{
        ItemInfo[] sorted = new ItemInfo[Define.MAX_INVEN];
		int j = 0;
        for (int i = 0; i < Define.MAX_INVEN; ++i)
        {
            sorted[i] = new ItemInfo();
			// j never passes i, so copying into sorted[j] only replaces fresh placeholders, never
			// an earlier copy.
			if(this.invens[(int)parts][i].index == -1)
				continue;
            ItemInfo item = this.invens[(int)parts][i];
            sorted[j++] = new ItemInfo(item);
        }   

        for (int k = 0; k < Define.MAX_INVEN; ++k)
        {
            ItemInfo info = sorted[k];
            int index = k;
            // Ids are reset to positions because keys and later lookups use id as the slot number.
            sorted[k].id = index;

			PlayerPrefs.SetInt("INVEN_INDEX" + (int)parts + index, info.index);
			PlayerPrefs.SetInt("INVEN_PARTS" + (int)parts + index, (int)info.parts);			
			PlayerPrefs.SetInt("INVEN_RATING" + (int)parts + index, (int)info.rating);		
			PlayerPrefs.SetFloat("INVEN_VALUE" + (int)parts + index, info.value);		
			PlayerPrefs.SetInt("INVEN_LV" + (int)parts + index, info.lv);		
			PlayerPrefs.SetInt("INVEN_FAILED" + (int)parts + index, info.failed);		
			PlayerPrefs.SetInt("INVEN_ADD1" + (int)parts + index, info.add1);		
			PlayerPrefs.SetInt("INVEN_ADD2" + (int)parts + index, info.add2);		
			PlayerPrefs.SetInt("INVEN_AWAKENING" + (int)parts + index, info.awakening);	
			PlayerPrefs.SetString("INVEN_LOCK" + (int)parts + index, info.isLock.ToString());

			this.invens[(int)parts][k] = new ItemInfo(sorted[k]);						
        }	
		PlayerPrefs.Save();
	}

	public void SortRelics()
	{
        ItemInfo[] sorted = new ItemInfo[Define.MAX_INVEN];
		int j = 0;
        for (int i = 0; i < Define.MAX_INVEN; ++i)
        {
            sorted[i] = new ItemInfo();
			if(this.relicsInven[i].index == -1)
				continue;
            ItemInfo item = this.relicsInven[i];
            sorted[j++] = new ItemInfo(item);
        }            	
        for (int k = 0; k < Define.MAX_INVEN; ++k)
        {
            ItemInfo info = sorted[k];
            int index = k;
            sorted[k].id = index;

			PlayerPrefs.SetInt("INVEN_RELICS_INDEX" + index, info.index);			
			PlayerPrefs.SetInt("INVEN_RELICS_LV" + index, info.lv);			

			this.relicsInven[k] = new ItemInfo(sorted[k]);						
        }	
		PlayerPrefs.Save();
	}

    public int Compare(ItemInfo info1, ItemInfo info2)
    {
        // Higher rating first; CompareAscending gives the reverse.
        return (int)info2.rating - (int)info1.rating;
    }

    public int CompareAscending(ItemInfo info1, ItemInfo info2)
    {
        return (int)info1.rating - (int)info2.rating;
    }

    /// <summary>
    /// Array.Sort reorders objects but leaves their ids stale; Sort then rewrites ids and keys and
    /// pushes empty slots to the end.
    /// </summary>
    public void SortRating(ItemParts parts, bool desc)
    {
		if(desc)
		{
        	System.Array.Sort(invens[(int)parts], Compare);
		}
		else
		{
			System.Array.Sort(invens[(int)parts], CompareAscending);
		}

        Sort(parts);
		PlayerPrefs.Save();
		SingletonMonoBehaviour<InvenMgrUI>.Instance.Reset();
    }

	/// <summary>
	/// Current equip per part, indexed by (int)ItemParts.
	/// </summary>
	public ItemInfo[] equips; 
	/// <summary>
	/// Slot grid: first index is (int)ItemParts, second is the slot id from 0 to MAX_INVEN - 1.
	/// </summary>
	public ItemInfo[][] invens;
	public ItemInfo relicsEquips;
	public ItemInfo[] relicsInven;	
}
