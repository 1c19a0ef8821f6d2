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
		Engine.RegisterScene("intro", IntroScene);
		// Between scenes: LoadingMgr shows Main's loading steps, then goes to the scene GameOption.SetLoad named.
		Engine.RegisterScene("loading", () => { Root("Canvas", "LoadingMgr"); ChatPrefab(); });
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
		// Tower, PvP and the winning streak (issue 6): the tower entrance (reached from the lobby's
		// tower button), the floor list, and the three fight scenes.
		Engine.RegisterScene("towerenter", TowerEnterScene);
		Engine.RegisterScene("towerselect", TowerSelectScene);
		Engine.RegisterScene("tower", () => Battle());
		Engine.RegisterScene("pvp", () => Battle("PvPGameUI"));
		Engine.RegisterScene("winning", () => Battle("PvPGameUI"));
		Engine.RegisterScene("ingame", () => FightScene());
		// Boss, dragon raid, event, infinity and legend boss.
		Engine.RegisterScene("boss", () => ModeScene());
		Engine.RegisterScene("dragon", () => ModeScene());
		Engine.RegisterScene("event", () => ModeScene());
		Engine.RegisterScene("infinity", () => ModeScene("InfinityIngameUI"));
		Engine.RegisterScene("legendboss", () => ModeScene());
	}

	/// <summary>The lobby: MainUI and UImgr with the panels their fields hold, and the menu buttons
	/// that open the other panels, as the saved scene wires them. Each area adds its part below.</summary>
	static void MainScene()
	{
		GameObject canvas = Root("Canvas", "MainUI", "UImgr");
		LobbyBase(canvas);
		CraftingPets(canvas);
		ShopPanels(canvas);
		ModesLobby(canvas);
		Items(canvas);
		StageMenu(canvas);
		TowerPvPWinningLobby(canvas);
		RewardsSocial(canvas);
		CharInfos(canvas);
	}

	/// <summary>The opponent cards (RankCharInfoUI) under the canvas: an item slot a part and the relic slot, open.</summary>
	static void CharInfos(GameObject canvas)
	{
		foreach (RankCharInfoUI info in canvas.GetComponentsInChildren<RankCharInfoUI>(true))
		{
			Elements(info, "itemUIs", Enum.GetValues(typeof(ItemParts)).Length);
			Array.ForEach(info.itemUIs, u => u.gameObject.SetActive(true));
			info.relicsUI.gameObject.SetActive(true);
		}
	}

	/// <summary>The lobby's base: the first-run tutorial and the event entry that MainUI opens, the top
	/// bar (currencies, nick, level, the level-locked menu buttons), and the settings panel (sound,
	/// language, links, help panels and the button explanation).</summary>
	static void LobbyBase(GameObject canvas)
	{
		MainUI main = canvas.GetComponent<MainUI>();
		for (int i = 1; i <= 3; i++)
			Label(Root("Page" + i, "HowToList"), "HowTo " + i + "/3").transform.parent.SetParent(main.howto.transform, false);
		Root("Timer", "LockTimerServerUI").transform.SetParent(main.eventEnterUI.transform, false);

		GameObject top = Root("TopBar", "GoldUI", "LvMgrUI", "MainLvLockMgrUI");
		top.transform.SetParent(canvas.transform, false);
		GoldUI gold = top.GetComponent<GoldUI>();
		gold.gold = new[] { Label(top, "") };
		gold.dia = new[] { Label(top, "") };
		gold.reinforcement = new[] { Label(top, "") };
		gold.gold[0].name = "Gold";
		gold.dia[0].name = "Dia";
		gold.reinforcement[0].name = "Reinforcement";
		LvUpUI lvUp = canvas.GetComponent<UImgr>().lvUpUI;
		lvUp.rewards = new[] { "Tiket", "Gold", "Dia" }.Select(n => Label(lvUp.gameObject, "")).ToArray();
		for (int i = 0; i < 3; i++) lvUp.rewards[i].name = new[] { "Tiket", "Gold", "Dia" }[i];
		LvLock(canvas, "PvPMenu", "랭킹전", 10);
		LvLock(canvas, "WinningMenu", "연승전", 20);

		GameObject option = Panel(canvas, "OptionPanel");
		Opener(canvas, "OptionBtn", option);
		Root("Sound", "Button", "SoundOnOffUI").transform.SetParent(option.transform, false);
		SoundOnOffUI sound = option.GetComponentsInChildren<SoundOnOffUI>(true)[0];
		sound.images = new[] { new GameObject("On").AddComponent<Image>(), new GameObject("Off").AddComponent<Image>() };
		Array.ForEach(sound.images, x => x.transform.SetParent(sound.transform, false));
		Root("BGVolume", "Slider", "SetBGVolumeUI").transform.SetParent(option.transform, false);
		Root("EffVolume", "Slider", "SetEffVolumeUI").transform.SetParent(option.transform, false);
		GameObject language = Root("Language", "LanguageButtonUI", "LocalizingOption", "Dropdown");
		language.transform.SetParent(option.transform, false);
		foreach (LanguageType type in Enum.GetValues(typeof(LanguageType)))
		{
			string name = type.ToString();
			language.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(name));
			GameObject b = new GameObject(name);
			b.transform.SetParent(language.transform, false);
			b.AddComponent<Button>().onClick.AddListener(() => language.GetComponent<LanguageButtonUI>().Change(name));
		}
		language.GetComponent<Dropdown>().onValueChanged.AddListener(language.GetComponent<LocalizingOption>().OnLanguageChanged);
		GameObject cafe = Root("Cafe", "Button", "OpenUrlUI");
		cafe.transform.SetParent(option.transform, false);
		cafe.GetComponent<OpenUrlUI>().url = "https://cafe.example/";

		GameObject help = Panel(option, "HelpPanel", "TutoMsgUI");
		Opener(option, "HelpBtn", help);
		TutoMsgUI hint = help.GetComponent<TutoMsgUI>();
		hint.prefsStr = "TUTO_HELP";
		hint.msg = "도움말";
		foreach (string script in new[] { "StageHelpUI", "StageForestHelpUI", "RankHelpUI", "RankingHelpUI", "TowerHelpUI",
			"DragonHelpUI", "PetHelpUI", "ItemAwakingHelpUI", "ItemLegendAwakingHelpUI" })
			Opener(help, script.Replace("UI", "Btn"), Panel(help, script, script));

		GameObject explain = Panel(canvas, "ButtonExplain", "HowToUIButtonExplain");
		explain.GetComponent<HowToUIButtonExplain>().str = "BUTTON_EXPLAIN";
		for (int i = 1; i <= 2; i++)
			Label(Root("Page" + i, "HowToList"), "Explain " + i + "/2").transform.parent.SetParent(explain.transform, false);
		GameObject explainBtn = Opener(option, "ExplainBtn", explain);
		GameObject badge = Root("New", "StringObjActive");
		badge.transform.SetParent(explainBtn.transform, false);
		badge.GetComponent<StringObjActive>().str = "BUTTON_EXPLAIN";
		badge.GetComponent<StringObjActive>().isNull = true;
		Label(badge, "NEW");
	}

	/// <summary>Rankings, rewards, quests and social (issue 11): the level ranking, the quests, the
	/// recommendation and the player lookup, each a panel with its menu button (the two names typed in
	/// input fields), the lookup's card a part, and the season reward panel's close button.</summary>
	static void RewardsSocial(GameObject canvas)
	{
		GameObject lvRanking = Panel(canvas, "LvRanking", "LvRankingMgrUI");
		Open(lvRanking, "LvRankingMgrUI.myRank");
		Opener(canvas, "LvRankingMenu", lvRanking);
		GameObject quest = Panel(canvas, "Quest", "QuestMgrUI");
		Opener(canvas, "QuestMenu", quest);
		Opener(quest, "Close", quest);
		GameObject recommend = Panel(canvas, "Recommend", "RecommendUI");
		Typed(recommend.GetComponent<RecommendUI>().nameStr, "Nick");
		Opener(canvas, "RecommendMenu", recommend);
		GameObject find = Panel(canvas, "UserFind", "UserFindInvenTotalMgr");
		UserFindInvenTotalMgr finder = find.GetComponent<UserFindInvenTotalMgr>();
		Typed(finder.findStr, "Nick");
		Elements(finder, "itemUIs", Enum.GetValues(typeof(ItemParts)).Length);
		Array.ForEach(finder.itemUIs, u => u.gameObject.SetActive(true));
		finder.relicsUI.gameObject.AddComponent<Button>();
		finder.relicsUI.gameObject.SetActive(true);
		Open(find, "UserFindInvenTotalMgr.mainPlayer");
		Open(find, "UserFindInvenTotalMgr.petinfoUI");
		Opener(canvas, "UserFindMenu", find);
		RankRewardUI rankReward = canvas.GetComponent<UImgr>().rankRewardUI;
		Opener(rankReward.gameObject, "Close", rankReward.gameObject);
	}

	/// <summary>An input field named name in the text's place, whose typing the text shows.</summary>
	static void Typed(Text text, string name)
	{
		GameObject input = new GameObject(name);
		input.transform.SetParent(text.transform.parent, false);
		text.transform.SetParent(input.transform, false);
		input.AddComponent<InputField>().textComponent = text;
	}

	/// <summary>A menu button that opens its panel from the given level on (MainLvLockUI), listed in the
	/// top bar's MainLvLockMgrUI so a level-up unlocks it; with no panel given, a closed one of its own.</summary>
	public static MainLvLockUI LvLock(GameObject canvas, string name, string label, int locklv, GameObject panel = null)
	{
		GameObject go = Root(name, "Image", "Button", "MainLvLockUI");
		go.transform.SetParent(canvas.transform, false);
		Label(go, label).gameObject.AddComponent<LocalizingText>();
		MainLvLockUI lockUI = go.GetComponent<MainLvLockUI>();
		lockUI.locklv = locklv;
		lockUI.isCloseImage = true;
		if (panel != null) lockUI.panel = panel;
		else lockUI.panel.transform.SetParent(canvas.transform, false);
		MainLvLockMgrUI mgr = canvas.GetComponentsInChildren<MainLvLockMgrUI>(true)[0];
		mgr.list = mgr.list.Concat(new[] { lockUI }).ToArray();
		return lockUI;
	}

	/// <summary>The intro: the start button, the nickname panel (an input field and its button) and the
	/// version check with its update popup (both versions and the store button); UImgr for the toasts.</summary>
	static void IntroScene()
	{
		GameObject canvas = Root("Canvas", "IntroUI", "UImgr");
		Open(canvas, "IntroUI.updateCheckUI");
		IntroUI intro = canvas.GetComponent<IntroUI>();
		Label(intro.btn.gameObject, "Touch to Start");
		NickAccountUI nick = intro.nickUI;
		Label(nick.gameObject, "Nickname (1-10)");
		GameObject input = new GameObject("NickInput");
		input.transform.SetParent(nick.transform, false);
		nick.nickStr.transform.SetParent(input.transform, false);
		input.AddComponent<InputField>().textComponent = nick.nickStr;
		UpdateCheckUI update = intro.updateCheckUI;
		foreach (Component c in new Component[] { update._textVersion, update._playStoreVersion, update.btn })
			c.transform.SetParent(update._popupVersionCheckerPrefab.transform, false);
	}

	/// <summary>A static label under a button or panel, as the saved scene holds it.</summary>
	public static Text Label(GameObject parent, string text)
	{
		GameObject go = new GameObject("Text");
		go.transform.SetParent(parent.transform, false);
		Text t = go.AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>Crafting (a tab per part's equipment, scrolls, relics, owned scrolls and relic
	/// materials), materials, the relic bag and pets, each a panel with its menu button.</summary>
	static void CraftingPets(GameObject canvas)
	{
		GameObject making = Panel(canvas, "Making", "MakingTotalMgrUI");
		Opener(canvas, "MakingMenu", making);
		foreach (ItemParts parts in Enum.GetValues(typeof(ItemParts)))
		{
			GameObject tab = Panel(making, "Making" + parts, "MakingMgrUI");
			tab.GetComponent<MakingMgrUI>().parts = parts;
			Opener(making, "Making" + parts + "Tab", tab);
		}
		foreach (string tab in new[] { "MakingItemMgrUI", "MakingRelicsMgrUI", "MakingItemInvenMgrUI", "MakingRelicsInvenMgrUI" })
			Opener(making, tab.Replace("MgrUI", "Tab"), Panel(making, tab.Replace("MgrUI", ""), tab));
		// The craft panel's material slots (each pressed by pointer), the scroll panel's cost slots,
		// and the count dialog's input field, whose text its countStr shows.
		ItemMakingUI item = making.GetComponent<MakingTotalMgrUI>().makingUI;
		item.matUI = Slots<MakingMatUI>(item.gameObject, "mat", 4);
		foreach (MakingMatUI m in item.matUI) m.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
		MakingItemMakeInfoUI scroll = making.GetComponentsInChildren<MakingItemMgrUI>(true)[0].infoUI;
		scroll.rewardUI = Slots<MakingRewardUI>(scroll.gameObject, "reward", 4);
		Text count = item.countUI.countStr;
		InputField input = new GameObject("Count", typeof(InputField)).GetComponent<InputField>();
		input.transform.SetParent(count.transform.parent, false);
		count.transform.SetParent(input.transform, false);
		input.onValueChanged.AddListener(v => count.text = v);

		Opener(canvas, "MaterialMenu", Panel(canvas, "Material", "MaterialMgrUI"));

		GameObject relics = Panel(canvas, "Relics", "InvenRelicsMgrUI");
		Root("Equip", "EquipRelicsMgrUI").transform.SetParent(relics.transform, false);
		Opener(canvas, "RelicsMenu", relics);

		GameObject pet = Panel(canvas, "Pet", "PetTotalMgrUI");
		Opener(canvas, "PetMenu", pet);
		Opener(pet, "PetListTab", Panel(pet, "PetList", "PetMgrUI"));
		// The parts these panels show open: the upgrade panel's material grid, the pet info boxes,
		// the egg and the pets of the hatch and evolution popups.
		foreach (string part in new[] { "RelicsUpgradeUI.invenMgrUI", "PetTotalMgrUI.infoUI", "PetMgrUI.infoUI", "PetTotalMgrUI.eggani",
			"PetGetchaUI.mainpet", "PetEvolutionUI.pet" })
			Open(canvas, part);
		// The relic upgrade panel's close button also hides it (its script only sorts the bag).
		RelicsUpgradeUI upgrade = canvas.GetComponent<UImgr>().relicsUpgradeUI;
		upgrade.close.onClick.AddListener(() => upgrade.gameObject.SetActive(false));
	}

	/// <summary>N slots of a widget under the parent, as a saved panel holds them.</summary>
	static T[] Slots<T>(GameObject parent, string name, int n) where T : Component
	{
		T[] slots = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = new GameObject(name + i);
			go.transform.SetParent(parent.transform, false);
			slots[i] = go.AddComponent<T>();
		}
		return slots;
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
		Part<ShopDragonTowerReset>(dragon, "DragonTowerReset", d => d.gold = 300, false);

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

	/// <summary>The lobby's entries to the boss, dragon raid, event, infinity and legend boss modes:
	/// the boss list (a BossUI button for each boss), the dragon raid and its ranking, the infinity
	/// and legend boss entries, each behind a menu button, and the event entry MainUI shows when the
	/// server says the event is on (a button with its cooldown timer), with its cooldown reset panel.</summary>
	static void ModesLobby(GameObject canvas)
	{
		// The boss button prefab holds its cooldown timer.
		GameObject bossBtn = Resources.Load<GameObject>("UI/BossBtn");
		if (bossBtn.GetComponentInChildren<LockTimerServerUI>() == null)
			new GameObject("Timer", typeof(LockTimerServerUI)).transform.SetParent(bossBtn.transform, false);
		Opener(canvas, "BossMenu", Panel(canvas, "BossPanel", "BossMgrUI"));
		Opener(canvas, "DragonMenu", Panel(canvas, "DragonPanel", "DragonEnterUI"));
		GameObject ranking = Panel(canvas, "DragonRankingPanel", "DragonRankingMgrUI");
		Open(ranking, "DragonRankingMgrUI.myRank");
		Opener(canvas, "DragonRankingMenu", ranking);
		Opener(canvas, "InfinityMenu", Panel(canvas, "InfinityPanel", "InfinityEnterUI"));
		GameObject legend = Panel(canvas, "LegendBossPanel", "LegendBossEnterUI");
		legend.GetComponent<LegendBossEnterUI>().selects = Enumerable.Range(0, 3)
			.Select(i => Child(legend, "Select" + i, "LegendPlayerUI").GetComponent<LegendPlayerUI>()).ToArray();
		Opener(canvas, "LegendBossMenu", legend).AddComponent<LegendBossLockUI>();
		EventEnterUI eventEnter = canvas.GetComponent<MainUI>().eventEnterUI;
		eventEnter.gameObject.AddComponent<LockTimerServerUI>();
		Opener(canvas, "EventResetMenu", eventEnter.timerReset.gameObject);
	}

	/// <summary>The boss, dragon, event, infinity and legend boss fights: a fight scene whose defeat
	/// overlay has its exit and whose legend result has its reward tiles.</summary>
	static void ModeScene(params string[] ui)
	{
		UImgr uimgr = Battle(ui).GetComponent<UImgr>();
		Child(uimgr.defeat, "Exit", "Button", "ReturnMainSceneUI");
		for (int i = 0; i < 2; i++)
			Child(uimgr.legendbossResultUI.parent.gameObject, "Reward" + i, "StageRewardUI");
	}

	/// <summary>An open object under the parent, holding the named scripts.</summary>
	static GameObject Child(GameObject parent, string name, params string[] scripts)
	{
		GameObject go = Root(name, scripts);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>The item panels: the bag (InvenTotalMgr with its part tabs, the bag list, the equipped
	/// slots, the stat summary and the hero), the collection book (a page a part) and the confirm
	/// dialog, each opened by a menu button; the item info panels and the panels their buttons open
	/// are UImgr's fields, with the parts the saved scene holds open, the arrays at their saved sizes
	/// and a close button each.</summary>
	static void Items(GameObject canvas)
	{
		GameObject bag = Panel(canvas, "Inven", "ButtonOnOffArrMgrUI", "InvenTotalMgr");
		Opener(canvas, "InvenBtn", bag);
		Open(bag, "InvenTotalMgr.mainPlayer");
		foreach (string part in new[] { "EquipMgrUI", "InvenInfoMgrUI" })
			Root(part, part).transform.SetParent(bag.transform, false);
		Opener(bag, "Close", bag);

		GameObject book = Panel(canvas, "Collect");
		Opener(canvas, "CollectBtn", book);
		foreach (ItemParts parts in Enum.GetValues(typeof(ItemParts)))
		{
			GameObject page = new GameObject(parts.ToString());
			page.transform.SetParent(book.transform, false);
			page.AddComponent<CollectMgrUI>().parts = parts;
		}
		Opener(book, "Close", book);
		Panel(canvas, "Dialog", "DialogManager");

		// The bag cells and the awakened-upgrade material cells: a star a rating.
		Elements(Resources.Load<GameObject>("UI/InvenBtn").GetComponent<InvenUI>(), "ratings", 6);
		Elements(Resources.Load<GameObject>("UI/AwakingInvenBtn").GetComponent<AwakingInvenUI>(), "ratings", 6);

		UImgr ui = canvas.GetComponent<UImgr>();
		foreach (ItemInfoUI info in new[] { ui.itemInfoUI, ui.itemInfoUI2 })
		{
			Elements(info, "setStr", 3);
			info.itemUI.gameObject.SetActive(true);
		}
		ui.upgradeUI.itemUI.gameObject.SetActive(true);
		ui.awakingUpgradeUI.itemUI.gameObject.SetActive(true);
		ui.awakingUpgradeUI.matitemUI.gameObject.SetActive(true);
		ui.awakingUpgradeUI.invenMgrUI.gameObject.SetActive(true);
		ui.awakingUI.itemUI.gameObject.SetActive(true);
		ui.legendAwakingUI.itemUI.gameObject.SetActive(true);
		ui.addOptionUI.itemUI.gameObject.SetActive(true);
		ui.resetUI.resetUI.itemUI.gameObject.SetActive(true);
		ui.resetUI.resultUI.itemUI.gameObject.SetActive(true);
		ui.synthesisToTalMgrUI.enrollmentMgrUI.gameObject.SetActive(true);
		ui.synthesisToTalMgrUI.synthesisMgrUI.gameObject.SetActive(true);
		foreach (Component panel in new Component[] { ui.itemInfoUI, ui.itemInfoUI2, ui.upgradeUI, ui.sellUI, ui.awakingUI,
			ui.legendAwakingUI, ui.synthesisToTalMgrUI, ui.invenMoreInfoMgrUI })
			Opener(panel.gameObject, "Close", panel.gameObject);
		// The close buttons the panels hold close them too.
		ui.awakingUpgradeUI.close.gameObject.AddComponent<ButtonOnOffSingle>().target = ui.awakingUpgradeUI.gameObject;
		ui.resetUI.close.gameObject.AddComponent<ButtonOnOffSingle>().target = ui.resetUI.gameObject;
	}

	/// <summary>Gives a script's array field its saved size: an object for each element, holding the
	/// element's type (closed when it is one of the game's scripts, as a placeholder starts).</summary>
	static void Elements(Component c, string field, int count)
	{
		FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Type t = f.FieldType.GetElementType();
		if (((Array)f.GetValue(c)).Length == count) return;
		Array arr = Array.CreateInstance(t, count);
		for (int i = 0; i < count; i++)
		{
			GameObject go = new GameObject(field + i);
			go.transform.SetParent(c.transform, false);
			if (t == typeof(GameObject) || !(t.Namespace ?? "").StartsWith("UnityEngine")) go.SetActive(false);
			arr.SetValue(t == typeof(GameObject) ? (object)go : go.AddComponent(t), i);
		}
		f.SetValue(c, arr);
	}

	/// <summary>The prefab "Chat/chatMgrPrefab" that Main.Init (in the loading scene) makes, as the saved
	/// prefab holds it: the chat manager and the channel list on an object kept across scenes, and the
	/// chat window (tabs, lines, message box, who is online, the channel grid and its cell prefab: alias,
	/// participants, join button) under it. It is filled while a scene is set up, so nothing in the
	/// prefab itself wakes; only its copy does.</summary>
	static void ChatPrefab()
	{
		GameObject prefab = Resources.Load<GameObject>("Chat/chatMgrPrefab");
		if (prefab.GetComponentsInChildren<MyChatMgrUI>(true).Length > 0) return;
		prefab.AddComponent<DontDestroyOnLoadScript>();
		prefab.AddComponent<MyChannelListScript>();
		GameObject window = Root("ChatWindow", "ChatScript", "MyChatScroll", "MyChatScript", "MyChatParticipantsScroll", "ParticipantsModal");
		window.transform.SetParent(prefab.transform, false);
		GameObject cell = Resources.Load<GameObject>("Chat/channelCell");
		Label(cell, "").name = "Alias";
		Label(cell, "").name = "Participants";
		Root("Join", "Button").transform.SetParent(cell.transform, false);
		MyChannelGridScroll grid = Root("Channels", "MyChannelGridScroll").GetComponent<MyChannelGridScroll>();
		grid.transform.SetParent(window.transform, false);
		grid.prefab = cell;
		grid.parent = Root("Content").transform;
		grid.parent.SetParent(grid.transform, false);
		prefab.AddComponent<MyChatMgrUI>();
	}

	/// <summary>A closed panel under the canvas, holding the named scripts.</summary>
	public static GameObject Panel(GameObject canvas, string name, params string[] scripts)
	{
		// Closed before its scripts are added: they wake when the panel first opens.
		GameObject go = Root(name);
		go.SetActive(false);
		go.transform.SetParent(canvas.transform, false);
		AddScripts(go, scripts);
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
	/// object for each ECharacterSlot. The editor panel is not in the code: its controls are wired to
	/// the kit here, a list of both packages' sprites and a random button for each slot they fill.</summary>
	static void KitCharacter()
	{
		string[] packages = { "Human", "Elf" };
		List<CESpriteContainer> containers = new List<CESpriteContainer>();
		foreach (string package in packages)
		{
			CESpriteContainer container = Resources.Load<GameObject>("CharacterSprite/" + package).GetComponent<CESpriteContainer>();
			containers.Add(container);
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
		CECharacter target = character.GetComponent<CECharacter>();
		GameObject editor = ui.transform.Find(CEManagerUI.EUIPanel.CEUIPanel_CharacterEditor.ToString()).gameObject;
		foreach (ECharacterSlot slot in containers.SelectMany(c => c.p_listSprite.Select(l => l.eSlot)).Distinct())
		{
			ECharacterSlot last;
			slot.CheckHasMultipleData(out last);
			// A header entry (a package's name) holds no sprite: the kit changes nothing for it.
			List<CUGUIDropDown.SDropDownData> data = containers.SelectMany(c => c.GetDropDownData(slot)).ToList();
			Dropdown list = Child(editor, slot.ToString(), "Dropdown").GetComponent<Dropdown>();
			list.options.AddRange(data.Select(d => new Dropdown.OptionData(d.strName)));
			list.onValueChanged.AddListener(i => target.DoChangeSpriteSlot(slot, last, data[i] as CESpriteContainer.SDropDownDataSprite, true));
			Child(editor, "Random" + slot, "Button").GetComponent<Button>().onClick.AddListener(() => CEManagerCharacterResource.instance.DoChangeCharacterSprite_Random(packages.ToList(), target, slot));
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
		AddScripts(go, scripts);
		return go;
	}

	static void AddScripts(GameObject go, string[] scripts)
	{
		foreach (string s in scripts)
		{
			Type t = types.FirstOrDefault(x => x.Name == s);
			if (t == null) Debug.Log("[host] " + s + " is not in the build yet");
			else go.AddComponent(t);
		}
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

	/// <summary>The lobby's stage menu (issue 5): the "Stage" button
	/// opening the area list (StageMgrUI: a button for each area 0-9 and the forest gate), the stage
	/// list of an area, UImgr's enter panels (StageEnterUI with its difficulty stepper, the ticket
	/// panel beside it with its count field, each with its close button) and the clear panel's reward tiles.</summary>
	static void StageMenu(GameObject canvas)
	{
		GameObject areas = Panel(canvas, "StageMgrUI", "StageMgrUI");
		Opener(canvas, "Stage", areas);
		List<StageSelectScript> names = ScriptMgr.Instance.StageSelectScript;
		for (int i = 0; i < 10; i++)
		{
			GameObject area = Root("Area" + i, "Button", "StageSelectUI");
			area.transform.SetParent(areas.transform, false);
			area.GetComponent<StageSelectUI>().index = i;
			if (i < names.Count) Slots<Text>(area, "name", 1)[0].text = names[i].name;
		}
		GameObject forest = Root("Forest", "Button", "ForestStageLockUI");
		forest.transform.SetParent(areas.transform, false);
		forest.GetComponent<ForestStageLockUI>().target = Panel(areas, "StageForestMgrUI", "StageForestMgrUI");

		UImgr ui = canvas.GetComponent<UImgr>();
		ui.StageEnterUI.lvUI.gameObject.SetActive(true);
		TiketUseUI tiket = ui.StageEnterUI.tiketUI;
		tiket.transform.SetParent(canvas.transform, false);
		InputField count = Slots<InputField>(tiket.gameObject, "count", 1)[0];
		count.onValueChanged.AddListener(v => tiket.countStr.text = v);
		Opener(ui.StageEnterUI.gameObject, "Close", ui.StageEnterUI.gameObject);
		Opener(tiket.gameObject, "Close", tiket.gameObject);
		ClearPanel(ui);
		ui.stageClearUI.close.onClick.AddListener(() => ui.stageClearUI.gameObject.SetActive(false));
	}

	/// <summary>The clear panel: its eight reward tiles, shown one by one, and the auto-repeat marks, off.</summary>
	static void ClearPanel(UImgr ui)
	{
		for (int i = 0; i < 8; i++)
			Root("Reward" + i, "StageRewardUI").transform.SetParent(ui.stageClearUI.parent, false);
		ui.stageClearUI.repeatimage.enabled = false;
		ui.stageClearUI.repeatNextimage.enabled = false;
	}

	/// <summary>A fight scene (the normal and forest stages): GameMgr, which makes the mode GameOption.mode
	/// names, StageMgr, the main camera that shakes on a critical hit, and the canvas with both sides'
	/// bars, UImgr's panels and the pause button. A mode's own scene can start from it and add its panels.</summary>
	public static GameObject FightScene()
	{
		GameObject canvas = Battle();
		Root("LvMgrUI", "LvMgrUI").transform.SetParent(canvas.transform, false);
		UImgr ui = canvas.GetComponent<UImgr>();
		ClearPanel(ui);
		// A stage's defeat panel has no opponent to look up.
		UnityEngine.Object.Destroy(ui.defeatUI.npcinfo.gameObject);
		ui.defeatUI.npcinfo = null;
		Opener(canvas, "Pause", Panel(canvas, "PauseUI", "PauseUI"));
		return canvas;
	}

	/// <summary>The lobby's tower button (it loads the tower entrance, as the saved scene wires it to
	/// Main.LoadingScene), the PvP panel (rank, quick entry), the
	/// opponent choice, the top-30 list and the winning streak, each with its menu button.</summary>
	static void TowerPvPWinningLobby(GameObject canvas)
	{
		GameObject tower = Root("TowerBtn", "Button");
		tower.transform.SetParent(canvas.transform, false);
		tower.GetComponent<Button>().onClick.AddListener(() => Main.Instance.LoadingScene("towerenter"));
		Locked(canvas, "PvPMenu", Panel(canvas, "Ranking", "RankingMgrUI"));
		GameObject select = Panel(canvas, "RankingSelect", "RankingSelectMgrUI");
		select.GetComponent<RankingSelectMgrUI>().selects = Slots<RankingSelectUI>(select, "Select", 3);
		Opener(canvas, "RankingSelectMenu", select);
		GameObject list = Panel(canvas, "RankingList", "RankingListMgrUI");
		Open(list, "RankingListMgrUI.myRank");
		Opener(canvas, "RankingListMenu", list);
		GameObject winning = Panel(canvas, "Winning", "WinningUI");
		winning.GetComponent<WinningUI>().uis = Slots<WinningFindCharUI>(winning, "Find", 5, "Button");
		Locked(canvas, "WinningMenu", winning);
	}

	/// <summary>Gives the lobby's level-locked menu button (LvLock) the panel it opens.</summary>
	static void Locked(GameObject canvas, string menu, GameObject panel)
	{
		canvas.transform.Find(menu).GetComponent<MainLvLockUI>().panel = panel;
	}

	/// <summary>count closed cards under the panel, each holding T (after the other scripts named),
	/// for a panel's array field.</summary>
	static T[] Slots<T>(GameObject panel, string name, int count, params string[] with) where T : Component
	{
		T[] slots = new T[count];
		for (int i = 0; i < count; i++)
		{
			GameObject go = Root(name + i, with);
			go.transform.SetParent(panel.transform, false);
			go.SetActive(false);
			slots[i] = go.AddComponent<T>();
		}
		return slots;
	}

	/// <summary>The tower entrance: the door opens (fade) and the floor list loads (fade2).</summary>
	static void TowerEnterScene()
	{
		GameObject canvas = Root("Canvas");
		canvas.SetActive(false);
		TowerEnterUI enter = canvas.AddComponent<TowerEnterUI>();
		enter.fade.speed = 2;
		enter.fade2.speed = 2;
		enter.fade.gameObject.SetActive(true);
		enter.fade2.gameObject.SetActive(true);
		canvas.SetActive(true);
	}

	/// <summary>The floor list: TowerMainUI opens the floor panel and the list, which share the panel;
	/// a button back to the lobby.</summary>
	static void TowerSelectScene()
	{
		GameObject canvas = Root("Canvas", "TowerMainUI", "UImgr");
		TowerMainUI main = canvas.GetComponent<TowerMainUI>();
		main.mgrUI.infoUI = main.infoUI;
		main.infoUI.ratings = Slots<Image>(main.infoUI.gameObject, "Rating", 6);
		GameObject back = Root("Back", "Button", "ReturnMainSceneUI");
		back.transform.SetParent(canvas.transform, false);
	}

	/// <summary>What every fight scene holds: GameMgr and StageMgr, the canvas with IngameUI (both hp
	/// bar panels open), UImgr (its fade open) and the mode's own panels, and the main camera that
	/// shakes on a critical.</summary>
	static GameObject Battle(params string[] panels)
	{
		Root("GameMgr", "GameMgr");
		Root("StageMgr", "StageMgr");
		GameObject canvas = Root("Canvas", new[] { "IngameUI", "UImgr" }.Concat(panels).ToArray());
		IngameUI ui = canvas.GetComponent<IngameUI>();
		foreach (IngamePlayerUI side in new[] { ui.player, ui.npc })
		{
			side.gameObject.SetActive(true);
			side.hp.gameObject.SetActive(true);
		}
		SceneFadeInOut fade = canvas.GetComponent<UImgr>().fade;
		fade.speed = 2;
		fade.gameObject.SetActive(true);
		Root("Main Camera", "Camera", "ShakePosition");
		CharInfos(canvas);
		return canvas;
	}
}
