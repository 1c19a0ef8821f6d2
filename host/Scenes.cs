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
		Items(canvas);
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
