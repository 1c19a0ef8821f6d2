// Stand-in for the Unity engine's player loop (not Unity itself): frames, Awake/OnEnable/Start/
// Update, coroutines, Invoke, destruction, scene loads and the fields a saved scene would wire.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static int deferAwake;

		/// <summary>Seconds of game time that one frame advances.</summary>
		public static float frameStep = 0.05f;
		public static string activeScene = "";
		public static int sceneIndex;

		public static void RegisterScene(string name, Action setup)
		{
			scenes[name] = setup;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}

		public static IEnumerable<string> SceneNames { get { return sceneOrder; } }

		internal static void RequestScene(string name) { pendingScene = name; }
		internal static void RequestScene(int index) { pendingScene = sceneOrder[index]; }

		/// <summary>Loads a scene at once: what is not kept is destroyed and the scene's roots are set up.</summary>
		public static void LoadSceneNow(string name)
		{
			pendingScene = null;
			Action setup;
			if (!scenes.TryGetValue(name, out setup))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in roots.Where(g => !g.keepOnLoad).ToList()) Destroy(go, true);
			invokes.RemoveAll(i => i.owner.destroyed);
			activeScene = name;
			sceneIndex = sceneOrder.IndexOf(name);
			List<GameObject> before = roots.ToList();
			deferAwake++;
			try { setup(); }
			finally { deferAwake--; }
			foreach (GameObject go in roots.Except(before).ToList())
				if (go.activeInHierarchy) ActiveChanged(go, true);
		}

		/// <summary>A fresh start: every object goes, kept or not, and time starts again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToList()) Destroy(go, true);
			invokes.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			activeScene = "";
			Time.timeScale = 1;
			Application.quitRequested = false;
		}

		/// <summary>Builds a scene's roots: while it runs, Awake waits until the whole scene exists.</summary>
		public static bool SettingUpScene { get { return deferAwake > 0; } }

		public static void Frame()
		{
			// Every frame here lasts exactly frameStep, 0.05 s unless changed, so twenty frames
			// make one second of Time.time at time scale 1; Unity measures each frame's real
			// duration.
			Time.frameCount++;
			Time.unscaledDeltaTime = frameStep;
			Time.unscaledTime += frameStep;
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			// Frame sends no FixedUpdate, which Unity calls on its fixed physics step.
			foreach (MonoBehaviour b in live)
				if (Alive(b)) Call(b, "Update");

			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat >= 0) i.time += Math.Max(i.repeat, frameStep);
				else invokes.Remove(i);
				Call(i.owner, i.method);
			}

			foreach (MonoBehaviour b in live)
				foreach (Coroutine c in b.coroutines.ToList())
					if (!c.done && Ready(c)) Advance(c);

			foreach (MonoBehaviour b in live)
				if (Alive(b)) Call(b, "LateUpdate");

			// IMGUI: an input pass when the host presses a button, then the repaint pass.
			for (int pass = GUI.PressPending ? 0 : 1; pass < 2; pass++)
			{
				GUI.BeginPass(pass == 1);
				foreach (MonoBehaviour b in live)
					if (Alive(b)) Call(b, "OnGUI");
				GUI.EndPass();
			}

			foreach (Object o in pendingDestroy.ToList()) Destroy(o, true);
			pendingDestroy.Clear();
			if (pendingScene != null) LoadSceneNow(pendingScene);
		}

		/// <summary>Runs frames until the given seconds of real (unscaled) time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.unscaledTime + seconds - frameStep / 2;
			do Frame(); while (Time.unscaledTime < end);
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToList())
				Walk(root, go => {
					if (go.activeInHierarchy) list.AddRange(go.components.OfType<MonoBehaviour>());
				});
			return list;
		}

		internal static IEnumerable<Component> AllComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject root in roots.ToList()) Walk(root, go => list.AddRange(go.components));
			return list;
		}

		internal static void Walk(GameObject go, Action<GameObject> visit)
		{
			visit(go);
			foreach (Transform t in go.transform.children.ToList()) Walk(t.gameObject, visit);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return;
			// A message declared as IEnumerator, such as a coroutine Start, only returns its
			// unstarted iterator here, so its body never runs; Unity runs such a Start as a
			// coroutine.
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Component Create(Type type, GameObject go)
		{
			Component.constructing = go;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				go.components.Add(c);
				return c;
			}
			catch (TargetInvocationException e) { throw e.InnerException; }
			finally { Component.constructing = null; }
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || deferAwake > 0 || !c.gameObject.activeInHierarchy) return;
			Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (deferAwake > 0) return;
			List<GameObject> list = new List<GameObject>();
			Collect(go, list);
			foreach (GameObject g in list)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (b.destroyed || g.activeInHierarchy != nowActive) continue;
					if (nowActive) Wake(b);
					else
					{
						b.StopAllCoroutines();
						if (b.enabled && b.awoken) Call(b, "OnDisable");
					}
				}
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.children.ToList())
				if (t.gameObject.activeSelf) Collect(t.gameObject, list);
		}

		internal static void EnabledChanged(MonoBehaviour b, bool value)
		{
			if (deferAwake > 0) return;
			if (!b.awoken) Wake(b);
			else Call(b, value ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (!immediate)
			{
				if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> list = new List<GameObject>();
				Walk(go, list.Add);
				bool active = go.activeInHierarchy;
				foreach (GameObject g in list)
					foreach (Component c in g.components.ToList()) DestroyComponent(c, active && g.activeInHierarchy);
				if (go.transform.parentTr != null) go.transform.parentTr.children.Remove(go.transform);
				roots.Remove(go);
				foreach (GameObject g in list) g.destroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Destroying a Transform here destroys its whole GameObject; Unity refuses to
				// destroy a Transform component and logs an error, leaving the object in place.
				if (comp is Transform) { Destroy(comp.gameObject, true); return; }
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				b.StopAllCoroutines();
				if (active && b.enabled && b.awoken) Call(b, "OnDisable");
				if (b.awoken) Call(b, "OnDestroy");
				invokes.RemoveAll(i => i.owner == b);
			}
			c.destroyed = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waiting;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= c.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			// Any other yielded value waits one frame; in Unity, WaitForEndOfFrame resumes later
			// in the same frame and an AsyncOperation resumes only once it is done.
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.waiting = null;
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					c.Stop();
					return;
				}
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction))
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				c.waiting = y;
				if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				if (y is CustomYieldInstruction && !((CustomYieldInstruction)y).keepWaiting) continue;
				return;
			}
			c.Stop();
		}

		/// <summary>Makes the object that a saved scene would have wired into each empty field.</summary>
		internal static void FillFields(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			int depth = 0;
			for (Transform t = c.transform; t != null; t = t.parentTr) depth++;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				object value = f.GetValue(c);
				if (ft == typeof(string))
				{
					if (value == null) f.SetValue(c, "");
				}
				else if (typeof(Object).IsAssignableFrom(ft))
				{
					// Unity leaves an unassigned reference null; here a placeholder is put in
					// instead (the nearest matching component up the hierarchy, or a new child
					// object), unless the component sits 12 or more transforms deep.
					if (value == null && depth < 12) f.SetValue(c, Make(ft, f.Name, c));
				}
				else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
				{
					Array arr = (Array)value ?? Array.CreateInstance(ft.GetElementType(), 0);
					for (int i = 0; i < arr.Length; i++)
						if (arr.GetValue(i) == null) arr.SetValue(Make(ft.GetElementType(), f.Name + i, c), i);
					f.SetValue(c, arr);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					IList list = (IList)value ?? (IList)Activator.CreateInstance(ft);
					Type et = ft.GetGenericArguments()[0];
					if (typeof(Object).IsAssignableFrom(et))
						for (int i = 0; i < list.Count; i++)
							if (list[i] == null) list[i] = Make(et, f.Name + i, c);
					f.SetValue(c, list);
				}
				else if (ft.IsArray && value == null)
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (value == null && ft.IsClass && ft.IsSerializable && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null
					&& !typeof(Delegate).IsAssignableFrom(ft))
					f.SetValue(c, Activator.CreateInstance(ft));
			}
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized)
						yield return f;
		}

		static object Make(Type type, string name, Component owner)
		{
			if (type.IsAbstract || type.IsInterface || type == typeof(Object) || type == typeof(Component)) return null;
			if (type == typeof(GameObject))
			{
				GameObject g = Child(name, owner, false);
				return g;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				for (Transform t = owner.transform; t != null; t = t.parentTr)
					foreach (Component x in t.gameObject.components)
						if (type.IsInstanceOfType(x)) return x;
				bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
				GameObject g = Child(name, owner, engine);
				return type == typeof(Transform) ? g.transform : g.AddComponent(type);
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		static GameObject Child(string name, Component owner, bool active)
		{
			GameObject g = new GameObject(name);
			g.placeholder = true;
			g.activeSelfFlag = active;
			g.transform.SetParent(owner.transform, false);
			return g;
		}

		/// <summary>Instantiate: copies an object with its children, components and serialized fields.</summary>
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a component comes back as a fresh
				// instance with none of its fields copied; Unity's Instantiate copies its
				// serialized data.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(src, parent, map, made);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map.ToList())
				if (p.Key is Component && !(p.Key is Transform))
					foreach (FieldInfo f in SerializedFields(p.Key.GetType()))
						f.SetValue(p.Value, CloneValue(f.GetValue(p.Key), map));
			root.activeSelfFlag = src.activeSelf;
			if (root.activeInHierarchy) ActiveChanged(root, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name);
			go.placeholder = src.placeholder;
			go.activeSelfFlag = made.Count == 0 ? false : src.activeSelf;
			made.Add(go);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (c != src.transform) map[c] = Create(c.GetType(), go);
			foreach (Transform t in src.transform.children.ToList()) CopyTree(t.gameObject, go.transform, map, made);
			return go;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v.GetType().IsValueType) return v;
			if (v is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			}
			if (v is Array)
			{
				Array a = (Array)v, copy = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) list.Add(CloneValue(x, map));
				return list;
			}
			if (v.GetType().IsSerializable && !(v is Delegate) && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(v.GetType());
				foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(copy, CloneValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
