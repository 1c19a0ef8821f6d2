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
		// Tower, PvP and the winning streak (issue 6): the tower entrance (reached from the lobby's
		// tower button), the floor list, and the three fight scenes.
		Engine.RegisterScene("towerenter", TowerEnterScene);
		Engine.RegisterScene("towerselect", TowerSelectScene);
		Engine.RegisterScene("tower", () => FightScene());
		Engine.RegisterScene("pvp", () => FightScene("PvPGameUI"));
		Engine.RegisterScene("winning", () => FightScene("PvPGameUI"));
	}

	/// <summary>The lobby: MainUI and UImgr with the panels their fields hold, and the menu buttons
	/// that open the other panels, as the saved scene wires them. Each area adds its part below.</summary>
	static void MainScene()
	{
		GameObject canvas = Root("Canvas", "MainUI", "UImgr");
		TowerPvPWinningLobby(canvas);
	}

	/// <summary>The lobby's tower button (it loads the tower entrance, as the saved scene wires it to
	/// Main.LoadingScene), the dragon shop's tower reset, the PvP panel (rank, quick entry), the
	/// opponent choice, the top-30 list and the winning streak, each with its menu button.</summary>
	static void TowerPvPWinningLobby(GameObject canvas)
	{
		GameObject tower = Root("TowerBtn", "Button");
		tower.transform.SetParent(canvas.transform, false);
		tower.GetComponent<Button>().onClick.AddListener(() => Main.Instance.LoadingScene("towerenter"));
		GameObject reset = Panel(canvas, "DragonShop", "ShopDragonTowerReset");
		reset.GetComponent<ShopDragonTowerReset>().gold = 300;
		Opener(canvas, "DragonShopMenu", reset);
		Opener(canvas, "RankingMenu", Panel(canvas, "Ranking", "RankingMgrUI"));
		GameObject select = Panel(canvas, "RankingSelect", "RankingSelectMgrUI");
		select.GetComponent<RankingSelectMgrUI>().selects = Slots<RankingSelectUI>(select, "Select", 3);
		Opener(canvas, "RankingSelectMenu", select);
		GameObject list = Panel(canvas, "RankingList", "RankingListMgrUI");
		Open(list, "RankingListMgrUI.myRank");
		Opener(canvas, "RankingListMenu", list);
		GameObject winning = Panel(canvas, "Winning", "WinningUI");
		winning.GetComponent<WinningUI>().uis = Slots<WinningFindCharUI>(winning, "Find", 5, "Button");
		Opener(canvas, "WinningMenu", winning);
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

	/// <summary>A fight scene: GameMgr and StageMgr, the fight's UI (both hp panels open) with UImgr
	/// and its fade, the named extra panels, and the main camera that shakes on critical hits.</summary>
	static void FightScene(params string[] panels)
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
}
