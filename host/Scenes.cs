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
		Engine.RegisterScene("ingame", () => FightScene());
	}

	/// <summary>The lobby: MainUI and UImgr with the panels their fields hold, and the menu buttons
	/// that open the other panels, as the saved scene wires them. Each area adds its part below.</summary>
	static void MainScene()
	{
		GameObject canvas = Root("Canvas", "MainUI", "UImgr");
		StageMenu(canvas);
	}

	/// <summary>The lobby's stage menu (issue 5): the level bar and the currencies, the "Stage" button
	/// opening the area list (StageMgrUI: a button for each area 0-9 and the forest gate), the stage
	/// list of an area, UImgr's enter panels (StageEnterUI with its difficulty stepper, the ticket
	/// panel beside it with its count field), the clear panel's reward tiles and the level-up rewards.</summary>
	static void StageMenu(GameObject canvas)
	{
		// The lobby's top bar may already hold these.
		if (canvas.GetComponentsInChildren<LvMgrUI>(true).Length == 0) Root("LvMgrUI", "LvMgrUI").transform.SetParent(canvas.transform, false);
		if (canvas.GetComponentsInChildren<GoldUI>(true).Length == 0)
		{
			GoldUI gold = Root("GoldUI", "GoldUI").GetComponent<GoldUI>();
			gold.transform.SetParent(canvas.transform, false);
			gold.gold = Children<Text>(gold, "gold", 1);
			gold.dia = Children<Text>(gold, "dia", 1);
		}

		GameObject areas = Panel(canvas, "StageMgrUI", "StageMgrUI");
		Opener(canvas, "Stage", areas);
		List<StageSelectScript> names = ScriptMgr.Instance.StageSelectScript;
		for (int i = 0; i < 10; i++)
		{
			GameObject area = Root("Area" + i, "Button", "StageSelectUI");
			area.transform.SetParent(areas.transform, false);
			area.GetComponent<StageSelectUI>().index = i;
			if (i < names.Count) Children<Text>(area.GetComponent<StageSelectUI>(), "name", 1)[0].text = names[i].name;
		}
		GameObject forest = Root("Forest", "Button", "ForestStageLockUI");
		forest.transform.SetParent(areas.transform, false);
		forest.GetComponent<ForestStageLockUI>().target = Panel(areas, "StageForestMgrUI", "StageForestMgrUI");

		UImgr ui = canvas.GetComponent<UImgr>();
		ui.StageEnterUI.lvUI.gameObject.SetActive(true);
		TiketUseUI tiket = ui.StageEnterUI.tiketUI;
		tiket.transform.SetParent(canvas.transform, false);
		InputField count = Children<InputField>(tiket, "count", 1)[0];
		count.onValueChanged.AddListener(v => tiket.countStr.text = v);
		ClearPanel(ui);
		ui.stageClearUI.close.onClick.AddListener(() => ui.stageClearUI.gameObject.SetActive(false));
		ui.lvUpUI.rewards = Children<Text>(ui.lvUpUI, "reward", 3);
	}

	/// <summary>The clear panel: its eight reward tiles, shown one by one, and the auto-repeat marks, off.</summary>
	static void ClearPanel(UImgr ui)
	{
		for (int i = 0; i < 8; i++)
			Root("Reward" + i, "StageRewardUI").transform.SetParent(ui.stageClearUI.parent, false);
		ui.stageClearUI.repeatimage.enabled = false;
		ui.stageClearUI.repeatNextimage.enabled = false;
	}

	/// <summary>n new children of the owner holding a T each, named name0, name1...</summary>
	static T[] Children<T>(Component owner, string name, int n) where T : Component
	{
		T[] parts = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = new GameObject(name + i);
			go.transform.SetParent(owner.transform, false);
			parts[i] = go.AddComponent<T>();
		}
		return parts;
	}

	/// <summary>A fight scene (the normal and forest stages): GameMgr, which makes the mode GameOption.mode
	/// names, StageMgr, the main camera that shakes on a critical hit, and the canvas with both sides'
	/// bars, UImgr's panels and the pause button. A mode's own scene can start from it and add its panels.</summary>
	public static GameObject FightScene()
	{
		Root("GameMgr", "GameMgr");
		Root("StageMgr", "StageMgr");
		Camera.main.gameObject.AddComponent<ShakePosition>();
		GameObject canvas = Root("Canvas", "IngameUI", "UImgr");
		IngameUI bars = canvas.GetComponent<IngameUI>();
		foreach (IngamePlayerUI side in new[] { bars.player, bars.npc })
		{
			side.gameObject.SetActive(true);
			side.hp.gameObject.SetActive(true);
		}
		Root("LvMgrUI", "LvMgrUI").transform.SetParent(canvas.transform, false);
		UImgr ui = canvas.GetComponent<UImgr>();
		ui.fade.gameObject.SetActive(true);
		ui.fade.speed = 2;
		ClearPanel(ui);
		// A stage's defeat panel has no opponent to look up.
		UnityEngine.Object.Destroy(ui.defeatUI.npcinfo.gameObject);
		ui.defeatUI.npcinfo = null;
		Opener(canvas, "Pause", Panel(canvas, "PauseUI", "PauseUI"));
		return canvas;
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
