/*
 * Holds the game's data tables and sprites in memory, filled from XML through XmlLoad or the
 * ScriptLoader helper and read through typed getters. Most tables load lazily: a bool flag per
 * table is set on the first request, and later calls skip the work. LoadScript, LoadItem,
 * LoadCollection, LoadChar and the reward-percent loaders reread their tables every time they run.
 * Several getters index maps built by a matching loader (itemMap by LoadItem, makingMap by
 * LoadMaking, stageMap by LoadStage, skillMap by LoadSkill), so that loader must run first.
 * Grouped loaders such as LoadScript, LoadIngame and LoadShop fill the tables a scene needs in one
 * call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class ScriptMgr : Singleton<ScriptMgr>
{
	/// <summary>
	/// One shared ScriptLoader receives the tables that are not read through the generic Load,
	/// including the part/rating maps, tower, stages and collections.
	/// </summary>
	ScriptLoader loader = new ScriptLoader ();
	public List<LanguageScript> LanguageScript = new List<LanguageScript> ();
	public Sprite[] bgSprites;
	/// <summary>
	/// This array and itemSprites are loaded when the instance is constructed. bgSprites stays null
	/// until LoadIngame runs, and attTextSprites stays null until LoadAttTextSprites runs.
	/// </summary>
	public Sprite[] uiSprites = Resources.LoadAll<Sprite> ("UI/Sprites");
	public Sprite[] itemSprites = Resources.LoadAll<Sprite> ("UI/Item");
	public Sprite[] attTextSprites;

	public void LoadAttTextSprites ()
	{
		attTextSprites = Resources.LoadAll<Sprite> ("UI/AttText");
	}

	/// <summary>
	/// Finds a sprite by exact name in the array chosen by type. SPRITES and any other value fall
	/// through to uiSprites. Array.Find returns null when no name matches and throws
	/// ArgumentNullException if the chosen array is still null, so BG needs LoadIngame first and
	/// ATT_TEXT needs LoadAttTextSprites first.
	/// </summary>
	public Sprite GetSprite (string s, SpritesType type = SpritesType.SPRITES)
	{
		switch (type) {
		case SpritesType.BG:
			return Array.Find (bgSprites, (Sprite sp) => sp.name == s);
		
		case SpritesType.ITEM:
			return Array.Find (itemSprites, (Sprite sp) => sp.name == s);
	
		case SpritesType.ATT_TEXT:
			return Array.Find (attTextSprites, (Sprite sp) => sp.name == s);
		}
		return Array.Find (uiSprites, (Sprite sp) => sp.name == s);
	}

	/// <summary>
	/// Loads every sprite under the legend armor folder for s on each call and returns the one
	/// named Torso, or null if none has that name.
	/// </summary>
	public Sprite GetSpriteArmorLegend (string s)
	{
		Sprite[] sprites = Resources.LoadAll<Sprite> ("UI/Item/Armor/LEGEND/" + s);
		return Array.Find (sprites, (Sprite a) => a.name == "Torso");
	}

	/// <summary>
	/// Builds the folder from the rating's enum name, so for s "X" the path is
	/// UI/Item/Armor/&lt;rating name&gt;/X. It then picks Torso as above.
	/// </summary>
	public Sprite GetSpriteArmor (string s, ItemRating rating)
	{
		Sprite[] sprites = Resources.LoadAll<Sprite> ("UI/Item/Armor/" + rating + "/" + s);
		return Array.Find (sprites, (Sprite a) => a.name == "Torso");
	}

	bool isMakingRelicsScript;
	List<MakingItemScript> MakingRelicsScript = new List<MakingItemScript> ();

	/// <summary>
	/// Lazy getter pattern repeated below: the flag is set before loading, so the first call fills
	/// the list and each later call returns the same list instance without reading XML again.
	/// </summary>
	public List<MakingItemScript> GetMakingRelicsScript ()
	{
		if (isMakingRelicsScript)
			return MakingRelicsScript;
		isMakingRelicsScript = true;
		Load<MakingItemScript> (MakingRelicsScript, "MakingRelicsScript");
		return MakingRelicsScript;
	}

	bool isMakingItemScript;
	List<MakingItemScript> MakingItemScript = new List<MakingItemScript> ();

	/// <summary>
	/// Same lazy pattern, except ScriptLoader.LoadMakingItemScript fills the list, so it is not
	/// cleared beforehand.
	/// </summary>
	public List<MakingItemScript> GetMakingItemScript ()
	{
		if (isMakingItemScript)
			return MakingItemScript;
		isMakingItemScript = true;
		loader.LoadMakingItemScript (MakingItemScript);
		return MakingItemScript;
	}

	List<RelicsScript> RelicsScript = new List<RelicsScript> ();

	public List<RelicsScript> GetRelicsScript ()
	{
		if (isRelicsScript)
			return RelicsScript;
		isRelicsScript = true;
		Load<RelicsScript> (RelicsScript, "RelicsScript");
		return RelicsScript;
	}

	bool isRelicsScript;
	public List<ItemRatingPercentScript> ItemRatingPercentScript = new List<ItemRatingPercentScript> ();

	public List<ItemRatingPercentScript> GetItemRatingPercentScript ()
	{
		if (isItemRatingPercentScript)
			return ItemRatingPercentScript;
		isItemRatingPercentScript = true;
		Load<ItemRatingPercentScript> (ItemRatingPercentScript, "ItemRatingPercentScript");
		return ItemRatingPercentScript;
	}

	bool isItemRatingPercentScript;
	List<LvRewardScript> LvRewardScript = new List<LvRewardScript> ();
	public List<LvExpScript> LvExpScript = new List<LvExpScript> ();

	public List<LvRewardScript> GetLvRewardScript ()
	{
		if (isLvRewardScript)
			return LvRewardScript;
		isLvRewardScript = true;
		Load<LvRewardScript> (LvRewardScript, "LvRewardScript");
		return LvRewardScript;
	}

	bool isLvRewardScript;
	List<BuffScript> buffScript = new List<BuffScript> ();

	public List<BuffScript> GetBuffScript ()
	{
		if (isBuffScript)
			return buffScript;
		isBuffScript = true;
		Load<BuffScript> (buffScript, "buffScript");
		return buffScript;
	}

	bool isBuffScript;
	List<EffectScript> effectScript = new List<EffectScript> ();

	/// <summary>
	/// Indexes buffScript without loading it. If GetBuffScript() has not run first, the list is
	/// empty and any index throws ArgumentOutOfRangeException.
	/// </summary>
	public BuffScript GetBuffScript (int index)
	{
		return buffScript [index];
	}

	bool isTowerScript;
	public List<TowerScript> towerScript = new List<TowerScript> ();

	/// <summary>
	/// Besides filling towerScript, the first call also loads towerNpcScript, which has no getter
	/// of its own and is read through its public field.
	/// </summary>
	public List<TowerScript> GetTowerScript ()
	{
		if (isTowerScript)
			return towerScript;
		isTowerScript = true;
		towerScript.Clear ();
		loader.LoadTower (towerScript);
		Load<CharScript> (towerNpcScript, "towerNpcScript");
		return towerScript;
	}

	bool isEffectScript;

	public List<EffectScript> GetEffectScript ()
	{
		if (isEffectScript)
			return effectScript;
		isEffectScript = true;
		Load<EffectScript> (effectScript, "EffectScript");
		return effectScript;
	}

	public List<UpgradePercentScript> UpgradePercentScript = new List<UpgradePercentScript> ();
	bool isUpgradePercentScript;

	public List<UpgradePercentScript> GetUpgradePercentScript ()
	{
		if (isUpgradePercentScript)
			return UpgradePercentScript;
		isUpgradePercentScript = true;
		Load<UpgradePercentScript> (UpgradePercentScript, "UpgradePercentScript");
		return UpgradePercentScript;
	}

	bool isLanguage;

	/// <summary>
	/// LanguageMgr.Init is called only after LanguageScript has been filled, and only on the first
	/// call.
	/// </summary>
	public void LoadLanguage ()
	{
		if (isLanguage)
			return;
		isLanguage = true;
		Load<LanguageScript> (LanguageScript, "LanguageScript");
		LanguageMgr.Instance.Init ();
	}

	bool isMaking;

	public List<AttendanceScript> AttendanceScript = new List<AttendanceScript> ();
	public List<AdBuffScript> adbuffScript = new List<AdBuffScript> ();
	public List<MaterialScript> MaterialScript = new List<MaterialScript> ();
	public List<QuestScript> questScript = new List<QuestScript> ();
	public List<StageSelectScript> StageSelectScript = new List<StageSelectScript> ();
	public List<ShopDailyGoldExScript> ShopDailyGoldExScript = new List<ShopDailyGoldExScript> ();
	public List<BoxRewardScript> BoxRewardScript = new List<BoxRewardScript> ();

	/// <summary>
	/// Startup load with no guard flag, so each call rereads every table. Main.Loaded is called
	/// after characters, items and collections are loaded but before ShopDailyGoldExScript is read,
	/// so that list is filled only after the notification returns.
	/// </summary>
	public void LoadScript ()
	{		
		Load<AttendanceScript> (AttendanceScript, "AttendanceScript");
		Load<AdBuffScript> (adbuffScript, "adbuffScript");
		Load<MaterialScript> (MaterialScript, "MaterialScript");
		Load<QuestScript> (questScript, "questScript");
		Load<StageSelectScript> (StageSelectScript, "StageSelectScript");
		LoadChar ();
		LoadItem ();
		LoadCollection ();
		Main.Instance.Loaded ();
		Load<ShopDailyGoldExScript> (ShopDailyGoldExScript, "ShopDailyGoldExScript");
	}

	public List<CollectionScript> collectionScript = new List<CollectionScript> ();

	public void LoadCollection ()
	{
		collectionScript.Clear ();
		loader.LoadCollection (collectionScript);
	}

	public Dictionary<int, List<ItemSetScript>> itemSetMap = new Dictionary<int, List<ItemSetScript>> ();
	public Dictionary<ItemParts, List<ItemRatingScript>> itemMap = new Dictionary<ItemParts, List<ItemRatingScript>> ();
	public Dictionary<ItemParts, List<LegendItemScript>> legendItemMap = new Dictionary<ItemParts, List<LegendItemScript>> ();

	/// <summary>
	/// Builds empty slots before handing each map to ScriptLoader. Each ItemParts key gets one
	/// ItemRatingScript per ItemRating name, and each set index from 0 to MAX_ITEM_SET-1 gets one
	/// ItemSetScript per rating name. The getters then pick a slot by casting the rating to int.
	/// For example, with four rating names each part holds slots 0 to 3.
	/// </summary>
	public void LoadItem ()
	{
		// Clearing first lets LoadItem run again, since Dictionary.Add throws on a key that is
		// already present.
		itemMap.Clear ();
		string[] parts = Enum.GetNames (typeof(ItemParts));
		string[] rsts = Enum.GetNames (typeof(ItemRating));
		for (int j = 0; j < parts.Length; j++) {
			ItemParts itemparts = (ItemParts)Enum.Parse (typeof(ItemParts), parts [j]);
			List<ItemRatingScript> templist = new List<ItemRatingScript> ();
			for (int i = 0; i < rsts.Length; i++) {
				templist.Add (new ItemRatingScript ());
			}
			itemMap.Add (itemparts, templist);
		}
		loader.LoadItem (itemMap);
		itemSetMap.Clear ();
		for (int j = 0; j < Define.MAX_ITEM_SET; j++) {
			List<ItemSetScript> templist = new List<ItemSetScript> ();
			for (int i = 0; i < rsts.Length; i++) {
				templist.Add (new ItemSetScript ());
			}
			itemSetMap.Add (j, templist);
		}
		loader.LoadItemSet (itemSetMap);

		Load<AbilityScript> (ItemAddAbilityScript, "ItemAddAbilityScript");
		// Legend items get one empty list per part with no rating slots. ScriptLoader fills these
		// lists and GetItemLegend indexes them by position.
		legendItemMap.Clear ();
		for (int j = 0; j < parts.Length; j++) {
			ItemParts itemparts = (ItemParts)Enum.Parse (typeof(ItemParts), parts [j]);
			List<LegendItemScript> templist = new List<LegendItemScript> ();
			legendItemMap.Add (itemparts, templist);
		}
		loader.LoadLegendItemScript (legendItemMap);
	}

	public Dictionary<ItemParts, List<MakingItemRatingScript>> makingMap = new Dictionary<ItemParts, List<MakingItemRatingScript>> ();

	/// <summary>
	/// Uses the same slot layout as itemMap, one MakingItemRatingScript per rating name, and builds
	/// it only once. GetMakingMaterial reads this map.
	/// </summary>
	public void LoadMaking ()
	{
		if (isMaking)
			return;
		isMaking = true;
		makingMap.Clear ();
		string[] parts = Enum.GetNames (typeof(ItemParts));
		string[] rsts = Enum.GetNames (typeof(ItemRating));
		for (int j = 0; j < parts.Length; j++) {
			ItemParts itemparts = (ItemParts)Enum.Parse (typeof(ItemParts), parts [j]);
			List<MakingItemRatingScript> templist = new List<MakingItemRatingScript> ();
			for (int i = 0; i < rsts.Length; i++) {
				templist.Add (new MakingItemRatingScript ());
			}
			makingMap.Add (itemparts, templist);
		}
		loader.LoadMaking (makingMap);
	}

	bool isAd;
	List<AdScript> AdScript = new List<AdScript> ();

	public List<AdScript> GetAd ()
	{
		if (isAd)
			return AdScript;
		isAd = true;
		Load<AdScript> (AdScript, "AdScript");
		return AdScript;
	}

	bool isEvent;

	public void LoadEvent ()
	{
		if (isEvent)
			return;
		isEvent = true;
		Load<CharScript> (eventNpcScript, "eventNpcScript");
	}

	bool isBoss;

	public void LoadBoss ()
	{
		if (isBoss)
			return;
		isBoss = true;
		Load<CharScript> (bossScript, "bossScript");
	}

	bool isLegendBoss;

	public void LoadLegendBoss ()
	{
		if (isLegendBoss)
			return;
		isLegendBoss = true;
		Load<CharScript> (legendbossScript, "legendbossScript");
	}

	public List<AbilityScript> ItemAddAbilityScript = new List<AbilityScript> ();

	public List<CharScript> charScript = new List<CharScript> ();
	public List<CharScript> bossScript = new List<CharScript> ();
	public List<CharScript> legendbossScript = new List<CharScript> ();
	public List<CharScript> dragonScript = new List<CharScript> ();
	public List<CharScript> eventNpcScript = new List<CharScript> ();
	public List<CharScript> towerNpcScript = new List<CharScript> ();

	/// <summary>
	/// Called only from LoadScript. Both lists are cleared here and cleared again inside Load.
	/// </summary>
	void LoadChar ()
	{
		charScript.Clear ();
		Load<CharScript> (charScript, "charScript");
		PetScript.Clear ();
		Load<PetScript> (PetScript, "PetScript");
	}

	public List<PetScript> PetScript = new List<PetScript> ();
	public List<AdFreeGoldTimerScript> AdFreeGoldTimerScript = new List<AdFreeGoldTimerScript> ();

	bool isShop;
	public List<ShopGoldScript> ShopDiaScript = new List<ShopGoldScript> ();
	public List<ShopGoldScript> ShopReinforcementScript = new List<ShopGoldScript> ();
	public List<ShopGoldScript> ShopMatScript = new List<ShopGoldScript> ();
	public List<ShopExplainScript> ShopExplainScript = new List<ShopExplainScript> ();

	public void LoadShop ()
	{
		if (isShop)
			return;
		isShop = true;
		Load<ShopGoldScript> (ShopDiaScript, "ShopDiaScript");
		Load<ShopGoldScript> (ShopReinforcementScript, "ShopReinforcementScript");
		Load<ShopGoldScript> (ShopMatScript, "ShopMatScript");
		Load<ShopExplainScript> (ShopExplainScript, "ShopExplainScript");
		Load<AdFreeGoldTimerScript> (AdFreeGoldTimerScript, "AdFreeGoldTimerScript");
	}

	/// <summary>
	/// Generic path for plain tables: it empties the target list and then hands it to XmlLoad, so
	/// earlier contents are gone before the read.
	/// </summary>
	void Load<T> (List<T> script, string scriptName) where T : new()
	{
		script.Clear ();
		XmlLoad<T> (script, scriptName);
	}

	bool isStage;
	public List<StageSetScript> stageSet = new List<StageSetScript> ();
	public Dictionary<int, List<StageScript>> stageMap = new Dictionary<int, List<StageScript>> ();

	/// <summary>
	/// Reads the stage index table, then loads one stage list for each entry by its name and stores
	/// it under the entry's index. stageMap is never cleared, so this relies on the flag to run
	/// once; two entries with the same index would make Add throw. The stage reward percent table
	/// is loaded last.
	/// </summary>
	public void LoadStage ()
	{
		if (isStage)
			return;
		isStage = true;
		XmlLoad (stageSet, "stageset");
		for (int i = 0; i < stageSet.Count; i++) {
			StageSetScript ss = stageSet [i];
			List<StageScript> list = new List<StageScript> ();
			loader.LoadStage (list, ss.name);
			stageMap.Add (ss.index, list);
		}		
		LoadStageRewardPercent ();
	}

	public List<StageRewardPercentSetScript> GetchaPercentSetScript = new List<StageRewardPercentSetScript> ();

	/// <summary>
	/// Has no guard flag, so each call clears and reloads the list from the GetchaPercentSetScript
	/// table. It uses the same loader method as the stage reward percents.
	/// </summary>
	public void LoadGetchaRewardPercent ()
	{
		GetchaPercentSetScript.Clear ();
		loader.LoadStageRewardPercent (GetchaPercentSetScript, "GetchaPercentSetScript");
	}

	public List<StageRewardPercentSetScript> StageRewardPercentSetScript = new List<StageRewardPercentSetScript> ();

	public void LoadStageRewardPercent ()
	{
		StageRewardPercentSetScript.Clear ();
		loader.LoadStageRewardPercent (StageRewardPercentSetScript, "StageRewardPercentSetScript");
	}

	public Dictionary<ItemRating, List<ItemUpgradeScript>> itemUpgradeMap = new Dictionary<ItemRating, List<ItemUpgradeScript>> ();
	bool isitemUp;

	/// <summary>
	/// Gives every ItemRating an empty list for ScriptLoader to fill. GetItemUpgrade then indexes
	/// that list by level, so lv must be below the count loaded for that rating.
	/// </summary>
	public void LoadItemUpgrade ()
	{
		if (isitemUp)
			return;
		isitemUp = true;
		itemUpgradeMap.Clear ();
		string[] rsts = Enum.GetNames (typeof(ItemRating));
		for (int i = 0; i < rsts.Length; i++) {
			ItemRating rating = (ItemRating)Enum.Parse (typeof(ItemRating), rsts [i]);
			List<ItemUpgradeScript> templist = new List<ItemUpgradeScript> ();
			itemUpgradeMap.Add (rating, templist);
		}
		loader.LoadItemUpgrade (itemUpgradeMap);
	}

	public List<CharSetScript> npcSet = new List<CharSetScript> ();
	public Dictionary<int, List<CharScript>> npcMap = new Dictionary<int, List<CharScript>> ();

	/// <summary>
	/// Same two-stage pattern as LoadStage, with Npc/ passed as the extra folder. Both containers
	/// are cleared first, so rerunning does not hit duplicate keys.
	/// </summary>
	void LoadNpc ()
	{
		npcSet.Clear ();
		npcMap.Clear ();
		XmlLoad (npcSet, "npcset");
		for (int i = 0; i < npcSet.Count; i++) {
			CharSetScript ss = npcSet [i];
			List<CharScript> list = new List<CharScript> ();
			XmlLoad (list, ss.name, "Npc/");
			npcMap.Add (ss.index, list);
		}
	}

	List<SkillSetScript> skillSet = new List<SkillSetScript> ();
	public Dictionary<int, List<SkillScript>> skillMap = new Dictionary<int, List<SkillScript>> ();

	/// <summary>
	/// Called by both LoadIngame and LoadDragon. It clears skillSet and skillMap first, so
	/// whichever runs second rebuilds the map instead of throwing on duplicate keys.
	/// </summary>
	void LoadSkill ()
	{
		skillSet.Clear ();
		skillMap.Clear ();
		XmlLoad (skillSet, "skillset");
		for (int i = 0; i < skillSet.Count; i++) {
			SkillSetScript ss = skillSet [i];
			List<SkillScript> list = new List<SkillScript> ();
			XmlLoad (list, ss.name, "Skill/");
			skillMap.Add (ss.index, list);
		}
	}

	bool isIngame;
	public List<BgScript> BgScript = new List<BgScript> ();

	/// <summary>
	/// Loads what a battle scene needs. bgSprites becomes non-null here, which GetSprite with BG
	/// depends on.
	/// </summary>
	public void LoadIngame ()
	{		
		if (isIngame)
			return;
		isIngame = true;
		LoadSkill ();
		LoadNpc ();
		Load<BgScript> (BgScript, "BgScript");
		bgSprites = Resources.LoadAll<Sprite> ("UI/BG");

	}

	bool isDragon;

	public void LoadDragon ()
	{
		if (isDragon)
			return;
		isDragon = true;
		LoadSkill ();
		dragonScript.Clear ();
		Load<CharScript> (dragonScript, "dragonScript");
	}

	/// <summary>
	/// On a miss the error is logged and null is returned, because TryGetValue sets the out
	/// variable to null.
	/// </summary>
	public List<StageScript> GetStageScript (int index)
	{
		List<StageScript> list = new List<StageScript> ();
		if (!stageMap.TryGetValue (index, out list)) {
			Debug.LogError ("[GetStageScript] Find Not script index : " + index);
		}
		return list;
	}

	/// <summary>
	/// Same lookup as GetStageScript, over skillMap, which LoadSkill fills.
	/// </summary>
	public List<SkillScript> GetSkillScript (int index)
	{
		List<SkillScript> list = new List<SkillScript> ();
		if (!skillMap.TryGetValue (index, out list)) {
			Debug.LogError ("[GetSkillScript] Find Not script index : " + index);
		}
		return list;
	}

	/// <summary>
	/// Searches effectScript twice: first to log a miss and return a fresh default EffectScript,
	/// then to return the match. Only GetEffectScript fills effectScript, so without it every index
	/// misses.
	/// </summary>
	public EffectScript GetEffect (int index)
	{
		if (!effectScript.Exists (script => script.index == index)) {
			Debug.LogError ("[GetEffect] Find Not script index : " + index);
			return new EffectScript ();
		}
		return effectScript.Find (script => script.index == index);
	}

	/// <summary>
	/// Throws KeyNotFoundException if LoadItem has not run, since itemMap starts empty.
	/// </summary>
	public ItemRatingScript GetItemPartsRating (ItemParts parts, ItemRating rating)
	{
		List<ItemRatingScript> part = itemMap [parts];
		return part [(int)rating];
	}

	/// <summary>
	/// Looks up in three steps: the part, then the rating slot, then the position index within that
	/// slot's list.
	/// </summary>
	public ItemScript GetItem (ItemParts parts, ItemRating rating, int index)
	{
		List<ItemRatingScript> part = itemMap [parts];
		ItemRatingScript script = part [(int)rating];
		return script.list [index];
	}

	public LegendItemScript GetItemLegend (ItemParts parts, int index)
	{
		List<LegendItemScript> item = legendItemMap [parts];
		return item [index];
	}

	/// <summary>
	/// The set index selects the key, from 0 to MAX_ITEM_SET-1, and the rating selects the slot.
	/// Returns that slot's ability list.
	/// </summary>
	public List<SetAbilityScript> GetItemSet (ItemRating rating, int index)
	{
		List<ItemSetScript> sets = itemSetMap [index];
		ItemSetScript set = sets [(int)rating];
		return set.list;
	}

	public ItemUpgradeScript GetItemUpgrade (ItemRating rating, int lv)
	{
		return itemUpgradeMap [rating] [lv];
	}

	/// <summary>
	/// Needs LoadMaking first. Walks the part, then the rating slot, then the index-th entry, and
	/// returns that entry's material list.
	/// </summary>
	public List<MakingScript> GetMakingMaterial (ItemParts parts, ItemRating rating, int index)
	{
		List<MakingItemRatingScript> temp = makingMap [parts];
		MakingItemRatingScript script = temp [(int)rating];
		List<MakingDummyScript> mat = script.list;
		return mat [index].list;
	}

	/// <summary>
	/// Creates a new XmlSerialize on each call and forwards the target list, the table name and the
	/// optional extra folder, which LoadNpc and LoadSkill supply.
	/// </summary>
	public void XmlLoad<T> (List<T> scripts, string scriptName, string addfolder = "") where T : new()
	{
		XmlSerialize serializer = new XmlSerialize ();
		serializer.XmlLoad<T> (scripts, scriptName, addfolder);
	}

}
