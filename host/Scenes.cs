// The scenes the code loads, each with the root objects it holds: what the Unity editor's saved
// scenes would hold. A script type not in the build yet is left out, with a line saying so.
using System;
using System.Linq;
using System.Reflection;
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
