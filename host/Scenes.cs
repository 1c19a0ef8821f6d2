// The scenes the code loads, each with the root objects it holds: what the Unity editor's saved
// scenes would hold. A script type not in the build yet is left out, with a line saying so.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("boot", () => Root("ScreenAdjust", "ScreenAdjust"));
		Engine.RegisterScene("intro", () => {
			GameObject canvas = Root("Canvas", "IntroUI");
			Open(canvas, "IntroUI.updateCheckUI");
		});
		// Between scenes: LoadingMgr shows Main's loading steps, then goes to the scene GameOption.SetLoad named.
		Engine.RegisterScene("loading", () => Root("Canvas", "LoadingMgr"));
		// The server SDK's sample scenes: custom sign-up, then its nickname scene; the data test, with a
		// button for each of its public methods.
		Engine.RegisterScene("signup", () => {
			GameObject canvas = Root("Canvas", "SignUpScript", "ModalPanel");
			WiredButton(canvas, "SignUp", canvas, "SignUpScript", "SignUp");
		});
		Engine.RegisterScene("ChatTest-nickname", () => Root("Canvas"));
		Engine.RegisterScene("gamedata", () => {
			GameObject test = Root("GameDataTest", "GameDataTest");
			GameObject canvas = Root("Canvas");
			Type t = types.FirstOrDefault(x => x.Name == "GameDataTest");
			if (t == null) return;
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if (m.ReturnType == typeof(void) && m.GetParameters().Length == 0) WiredButton(canvas, m.Name, test, "GameDataTest", m.Name);
		});
		// The kits and test panels that ship with the code, each in a scene of its own.
		Engine.RegisterScene("kit-character", KitCharacter);
		Engine.RegisterScene("kit-inventory", KitInventory);
		Engine.RegisterScene("kit-pets", KitPets);
		// The lobby, and the scenes each mode plays in.
		Engine.RegisterScene("main", MainScene);
	}

	/// <summary>The lobby: MainUI and UImgr with the panels their fields hold, and the menu buttons
	/// that open the other panels, as the saved scene wires them. Each area adds its part below.</summary>
	static void MainScene()
	{
		GameObject canvas = Root("Canvas", "MainUI", "UImgr");
		ShopPanels(canvas);
	}

	/// <summary>The shop (issue 10): the store, exchanges, packages and ad rewards in one panel, the
	/// draws and the dragon-point shop in panels of their own, each opened by its menu button; the ad
	/// buff icons; the PvP panel's ad recharge (when no other part made the PvP panel).</summary>
	static void ShopPanels(GameObject canvas)
	{
		foreach (string prefab in new[] { "UI/AdBuffBtn", "UI/AdFreeGoldTimerBtn" })
			if (Resources.Load<GameObject>(prefab).GetComponentsInChildren<LockTimerUI>(true).Length == 0) Timer(Resources.Load<GameObject>(prefab));
		GameObject shop = Panel(canvas, "Shop", "ShopBtnUI");
		Opener(canvas, "ShopBtn", shop);
		ShopBtnUI shopBtn = shop.GetComponent<ShopBtnUI>();
		foreach (RewardType t in new[] { RewardType.DIA, RewardType.REINFORCEMENT, RewardType.MATERIAL })
			Part<ShopGoldMgrUI>(shop, t + "List", m => m.type = t, false);
		Part<ShopDailyGoldExMgrUI>(shop, "DailyExList", null, false);
		Part<ShopGoldExUI>(shop, "GoldEx0", e => { e.gold = 10; e.goldtype = RewardType.DIA; e.exgold = 10000; e.exgoldtype = RewardType.GOLD; e.str = "SHOP_GOLD_EX0"; e.goldStr.text = "10"; e.exgoldStr.text = "10000"; }, true, true);
		Part<ShopGoldExUI>(shop, "GoldEx1", e => { e.gold = 10; e.goldtype = RewardType.REINFORCEMENT; e.exgold = 5000; e.exgoldtype = RewardType.GOLD; e.str = "SHOP_GOLD_EX1"; e.goldStr.text = "10"; e.exgoldStr.text = "5000"; }, true, true);
		Part<AdFreeGoldExTimerUI>(shop, "AdGoldEx", e => { e.gold = 5000; e.goldtype = RewardType.GOLD; e.exgold = 5; e.exgoldtype = RewardType.DIA; e.str = "AD_GOLD_EX0"; e.time = 30; e.isAwakeInit = true; }, true, true);
		shopBtn.adPackUI = Part<ShopAdPackUI>(shop, "AdPack", null, false);
		shopBtn.adPackUI.btn.onClick.AddListener(() => ShopBtnUI.Instance.BuyProductID(InAppPurchaser.adpack));
		Part<PackageAdUI>(shop, "PackageAd", p => { p.str = InAppPurchaser.packagead; p.money = 5500; });
		Part<PackageBuffUI>(shop, "PackageBuff", p => { p.str = InAppPurchaser.packagebuff; p.money = 11000; });
		Package(shop, "PackageGold", InAppPurchaser.packagegold, 3300, 500000, RewardType.GOLD);
		Package(shop, "PackageDia", InAppPurchaser.packagedia, 5500, 500, RewardType.DIA);
		Package(shop, "PackageReinforcement", InAppPurchaser.packagereinforcement, 5500, 300, RewardType.REINFORCEMENT);
		Part<PackagePetUI>(shop, "PackagePet", p => { p.str = InAppPurchaser.packagepet; p.money = 5500; }, true, true);
		shopBtn.adbuffMgrUI = Part<AdBuffBtnMgrUI>(shop, "AdBuffList", null, false);
		Part<AdFreeGoldTimerMgrUI>(shop, "AdFreeGoldList", null, false);
		Part<AdFreeGoldServerTimerUI>(shop, "AdFreeDia", a => { a.gold = 30; a.type = RewardType.DIA; a.lockTime = 60; a.str = "AD_FREE_DIA"; });
		Part<AdFreeItemTimerUI>(shop, "AdFreeItem", a => { a.lockTime = 60; a.maxRating = ItemRating.RATING_3; });

		GameObject getcha = Panel(canvas, "GetCha", "GetChaMgrUI");
		Opener(canvas, "GetChaBtn", getcha);
		foreach (ItemParts parts in Enum.GetValues(typeof(ItemParts)))
			foreach (int count in new[] { 1, 10 })
				Part<GetChaBtnUI>(getcha, "Draw" + parts + count, g => { g.parts = parts; g.count = count; g.gold = 5000 * count; g.dia = 50 * count; });
		Part<GetChaRelicsBtnUI>(getcha, "DrawRelics", g => { g.type = RewardType.RELICS; g.dia = 300; g.titleStr.text = "유물 뽑기"; });
		Part<GetChaRelicsBtnUI>(getcha, "DrawRelicsMaterial", g => { g.type = RewardType.MAKING_RELICS; g.dia = 100; g.titleStr.text = "유물 재료 뽑기"; });

		GameObject dragon = Panel(canvas, "ShopDragon");
		Opener(canvas, "ShopDragonBtn", dragon);
		Part<ShopDragonGoldUI>(dragon, "DragonGold", d => { d.gold = 100; d.rewardtype = RewardType.GOLD; d.minReward = 20000; d.reward = 50000; }, false);
		Part<ShopDragonGoldUI>(dragon, "DragonDia", d => { d.gold = 200; d.rewardtype = RewardType.DIA; d.minReward = 50; d.reward = 100; }, false);
		Part<ShopDragonItemUI>(dragon, "DragonItem", d => { d.gold = 300; d.reward = 5; d.minRating = ItemRating.RATING_3; d.maxRating = ItemRating.RATING_5; }, false);
		Part<ShopDragonRelicsUI>(dragon, "DragonRelics", d => { d.gold = 150; d.reward = 10; }, false);
		Part<ShopDragonScrollUI>(dragon, "DragonScroll", d => { d.gold = 100; d.reward = 1; }, false);
		Part<ShopDragonTowerReset>(dragon, "DragonTowerReset", d => d.gold = 50, false);

		Part<AdBuffCollTimeMgr>(canvas, "AdBuffIcons", null, false);
		if (canvas.GetComponentsInChildren<RankingMgrUI>(true).Length == 0)
			Opener(canvas, "RankingBtn", Panel(canvas, "Ranking", "RankingMgrUI"));
	}

	/// <summary>An object under the parent holding T (and a Button, and a cooldown timer that only keeps
	/// the time), its inspector values set before it wakes; it wakes when the parent opens.</summary>
	static T Part<T>(GameObject parent, string name, Action<T> set, bool button = true, bool timer = false) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent.transform, false);
		if (button) go.AddComponent<Button>();
		if (timer) go.AddComponent<LockTimerUI>().connectBtn = false;
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>A prefab's LockTimerUI child that only keeps the time: its owner handles the clicks.</summary>
	static void Timer(GameObject owner)
	{
		GameObject go = new GameObject("Timer");
		go.SetActive(false);
		go.transform.SetParent(owner.transform, false);
		go.AddComponent<LockTimerUI>().connectBtn = false;
		go.SetActive(true);
	}

	/// <summary>A weekly package of one currency, locked for a week after it is bought.</summary>
	static void Package(GameObject shop, string name, string product, int money, int gold, RewardType type)
	{
		Part<PackageGoldUI>(shop, name, p => {
			p.str = product;
			p.money = money;
			p.list = new List<PackageGoldInfo> { new PackageGoldInfo { gold = gold, type = type } };
		}, true, true);
	}

	/// <summary>A closed panel under the canvas, holding the named scripts.</summary>
	public static GameObject Panel(GameObject canvas, string name, params string[] scripts)
	{
		GameObject go = Root(name, scripts);
		go.SetActive(false);
		go.transform.SetParent(canvas.transform, false);
		return go;
	}

	/// <summary>A menu button under the canvas that opens and closes the target (ButtonOnOffSingle).</summary>
	public static GameObject Opener(GameObject canvas, string name, GameObject target)
	{
		GameObject go = Root(name, "Button", "ButtonOnOffSingle");
		go.transform.SetParent(canvas.transform, false);
		go.GetComponent<ButtonOnOffSingle>().target = target;
		return go;
	}

	/// <summary>A labelled button under the parent that calls a script's method when clicked, as the
	/// saved scene wired it in the inspector.</summary>
	static void WiredButton(GameObject parent, string name, GameObject holder, string script, string method)
	{
		Component target = holder.GetComponentsInChildren<Component>(true).FirstOrDefault(x => x.GetType().Name == script);
		if (target == null) return;
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
		GameObject label = new GameObject("Text");
		label.transform.SetParent(go.transform, false);
		label.AddComponent<Text>().text = name;
	}

	/// <summary>The character sprite editor kit: two sprite packages in Resources (as the kit's
	/// resource tool saves them), the resource manager, the UI manager and a character with a slot
	/// object for each ECharacterSlot.</summary>
	static void KitCharacter()
	{
		foreach (string package in new[] { "Human", "Elf" })
		{
			CESpriteContainer container = Resources.Load<GameObject>("CharacterSprite/" + package).GetComponent<CESpriteContainer>();
			if (container.p_listSprite.Count > 0) continue;
			container.EventRegist_DropDownData(ECharacterSlot.Head, SpriteData(container, "1_Head", "2_Head"));
			container.EventRegist_DropDownData(ECharacterSlot.Hair, SpriteData(container, "1_Hair", "1_Hair_Side", "2_Hair", "2_Hair_Side"));
		}
		Root("CharacterResource", "CCompoDontDestroyObj", "CEManagerCharacterResource");
		GameObject ui = Root("CEManagerUI", "CEManagerUI");
		foreach (string panel in Enum.GetNames(typeof(CEManagerUI.EUIPanel)))
			new GameObject(panel).transform.SetParent(ui.transform, false);
		GameObject character = Root("Character", "Animator", "CAnimatorController", "CECharacterSpriteChanger", "CECharacter");
		FieldInfo slotField = typeof(CECharacterSlot).GetField("_eSlot", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (ECharacterSlot slot in Enum.GetValues(typeof(ECharacterSlot)))
		{
			if (slot == ECharacterSlot.Max) continue;
			GameObject go = new GameObject("Slot_" + slot, typeof(SpriteRenderer), typeof(CECharacterSlot));
			slotField.SetValue(go.GetComponent<CECharacterSlot>(), slot);
			go.transform.SetParent(character.transform, false);
		}
	}

	static List<CESpriteContainer.SDropDownDataSprite> SpriteData(CESpriteContainer container, params string[] names)
	{
		return names.Select(n => new CESpriteContainer.SDropDownDataSprite(container.name + n, false) {
			pSprite = Resources.Load<Sprite>("CharacterSprite/" + container.name + "/" + container.name + n),
			pContainerOwner = container
		}).ToList();
	}

	/// <summary>The inventory test panels: an inventory of five slots, an equip panel of three, and the
	/// test item and player.</summary>
	static void KitInventory()
	{
		Slots(Root("Inventory", "UGUIInventory_Test"), 5);
		Slots(Root("Equip", "UGUIInventoryEquip_Test"), 3);
		Root("Item", "Item_Test");
		Root("Player", "Player_Test");
	}

	static void Slots(GameObject panel, int count)
	{
		for (int i = 0; i < count; i++)
			new GameObject("Slot" + i, typeof(CUGUIInventorySlot)).transform.SetParent(panel.transform, false);
	}

	/// <summary>The pets demo: a pet skeleton (the pets' skeleton file, showing the first pet, standing)
	/// and the demo's IMGUI panel over it.</summary>
	static void KitPets()
	{
		GameObject pets = Root("Pets", "SkeletonAnimation", "PetsDemoScript");
		SkeletonAnimation skeleton = pets.GetComponent<SkeletonAnimation>();
		skeleton.skeletonDataAsset.name = "pets";
		skeleton.skeletonDataAsset.skeletonJSON = Resources.Load<TextAsset>(SkeletonDataAsset.PlaceholderSkeleton);
		skeleton.initialSkinName = skeleton.SkeletonDataAsset.GetSkeletonData(true).Skins.Items[1].Name;
		skeleton.loop = true;
		skeleton.AnimationName = "Stand_1";
	}

	static readonly Type[] types = typeof(SingletonMonoBehaviour<>).Assembly.GetTypes();

	/// <summary>A root object holding the named scripts.</summary>
	public static GameObject Root(string name, params string[] scripts)
	{
		GameObject go = new GameObject(name);
		foreach (string s in scripts)
		{
			Type t = types.FirstOrDefault(x => x.Name == s);
			if (t == null) Debug.Log("[host] " + s + " is not in the build yet");
			else go.AddComponent(t);
		}
		return go;
	}

	/// <summary>Marks as active the object in a script's field, as the saved scene holds it open.</summary>
	public static void Open(GameObject root, string path)
	{
		string[] p = path.Split('.');
		Component c = root.GetComponentsInChildren<Component>(true).FirstOrDefault(x => x.GetType().Name == p[0]);
		if (c == null) return;
		object v = c.GetType().GetField(p[1]).GetValue(c);
		GameObject go = v is Component ? ((Component)v).gameObject : v as GameObject;
		if (go != null) go.SetActive(true);
	}
}
