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
	}

	/// <summary>The lobby: MainUI and UImgr with the panels their fields hold, and the menu buttons
	/// that open the other panels, as the saved scene wires them. Each area adds its part below.</summary>
	static void MainScene()
	{
		GameObject canvas = Root("Canvas", "MainUI", "UImgr");
	}

	/// <summary>The prefab "Chat/chatMgrPrefab" that Main.Init (in the loading scene) makes, as the saved
	/// prefab holds it: the chat manager and the channel list on an object kept across scenes, and the
	/// chat window (tabs, lines, message box, who is online) under it. It is filled while a scene is
	/// set up, so nothing in the prefab itself wakes; only its copy does.</summary>
	static void ChatPrefab()
	{
		GameObject prefab = Resources.Load<GameObject>("Chat/chatMgrPrefab");
		if (prefab.GetComponentsInChildren<MyChatMgrUI>(true).Length > 0) return;
		prefab.AddComponent<DontDestroyOnLoadScript>();
		prefab.AddComponent<MyChannelListScript>();
		GameObject window = Root("ChatWindow", "ChatScript", "MyChatScroll", "MyChatScript", "MyChatParticipantsScroll", "ParticipantsModal");
		window.transform.SetParent(prefab.transform, false);
		prefab.AddComponent<MyChatMgrUI>();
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
