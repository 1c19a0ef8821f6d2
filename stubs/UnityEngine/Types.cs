// Stand-in for the Unity engine (not Unity itself): math types, time, settings, logging, saved
// preferences and assets. Art is missing: a sprite, clip or texture is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		/// <summary>
		/// Compares the components exactly, so vectors a rounding error apart are unequal, unlike
		/// Unity, which counts vectors within a small epsilon as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && x == ((Vector3)o).x && y == ((Vector3)o).y && z == ((Vector3)o).z; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
		/// <summary>
		/// Only records the angles in eulerAngles and leaves x, y and z at zero with w at 1, so
		/// every rotation has identity components, unlike Unity, which builds them from the angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { w = 1, eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color grey { get { return gray; } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		/// <summary>
		/// Compares the channels exactly, unlike Unity, which compares colors as Vector4 values
		/// within a small tolerance.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Abs(float v) { return Math.Abs(v); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random(Seed());

		static int Seed()
		{
			// The first seed comes from the RANDOM_SEED environment variable when it parses as an
			// integer, so a run can be repeated; otherwise Environment.TickCount is used. Unity
			// takes no such setting.
			string s = Environment.GetEnvironmentVariable("RANDOM_SEED");
			int seed;
			return int.TryParse(s, out seed) ? seed : Environment.TickCount;
		}

		/// <summary>Sets the seed, as UnityEngine.Random.InitState does.</summary>
		public static void InitState(int seed) { rnd = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, unlike Unity, whose float
		/// Range may return max; min above max gives a value counted down from min.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
		public static float value { get { return (float)rnd.NextDouble(); } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime;
		public static float timeScale = 1;
		public static int frameCount;
		/// <summary>
		/// Equal to unscaledTime, so it changes only when the host sets unscaledTime, unlike Unity,
		/// which reads the real clock and advances within a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get { return Engine.frameStep; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static bool fullScreen;
		public static int sleepTimeout = SleepTimeout.SystemSetting;

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, OSXPlayer = 1 }

	public enum SystemLanguage { English = 10, Japanese = 22, Korean = 23, Chinese = 6, Unknown = 42 }

	public static class Application
	{
		public static bool isPlaying = true, isEditor = false;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string lastOpenedURL;
		public static bool quitRequested;

		/// <summary>Setting APP_VERSION (default 1.0.0).</summary>
		public static string version { get { return Setting("APP_VERSION", "1.0.0"); } }

		/// <summary>Setting SYSTEM_LANGUAGE (default Korean).</summary>
		public static SystemLanguage systemLanguage
		{
			get { return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Setting("SYSTEM_LANGUAGE", "Korean"), true); }
		}

		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("[OpenURL] " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("[Application.Quit]");
		}

		internal static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
	}

	public static class SystemInfo
	{
		/// <summary>Setting DEVICE_ID (default stand-in-device).</summary>
		public static string deviceUniqueIdentifier { get { return Application.Setting("DEVICE_ID", "stand-in-device"); } }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the host example and the tests read them.</summary>
		public static TextWriter output = Console.Out;
		public static event Action<string> logged;

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }

		static void Write(string line)
		{
			lock (output) output.WriteLine(line);
			if (logged != null) logged(line);
		}
	}

	/// <summary>Saved preferences, kept in one file in the working folder (setting PLAYERPREFS_FILE).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		public static string FilePath { get { return Application.Setting("PLAYERPREFS_FILE", "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = Unescape(p[2]);
					values[Unescape(p[1])] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
				return values;
			}
		}

		/// <summary>Forgets what was read, so the next call reads the file again (a restart).</summary>
		public static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Nothing reaches the file until Save is called, unlike Unity, which also writes
		/// preferences when the application quits; Quit here only sets quitRequested.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Values)
			{
				string t = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
				sb.Append(t).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void Apply() { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }
	public class Font : Object { }

	/// <summary>Finds assets in the Resources folder that ships with the game code (setting RESOURCES_PATH).</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static string Folder
		{
			get { return Application.Setting("RESOURCES_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources")); }
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Folder, path);
			foreach (string ext in new[] { ".xml", ".txt", ".json", ".bytes", "" })
				if (File.Exists(full + ext)) return full + ext;
			return null;
		}

		public static Object Load(string path)
		{
			string file = FindFile(path);
			return file != null ? Load(path, typeof(TextAsset)) : Load(path, typeof(GameObject));
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			Object o;
			string key = type.Name + ":" + path;
			if (loaded.TryGetValue(key, out o)) return o;
			string name = Path.GetFileName(path);
			// Only a TextAsset needs a file; a GameObject (a placeholder prefab taken out of
			// Engine.roots) or an instance of any other type is made for any path, even one with
			// no asset, unlike Unity, which returns null for a missing asset.
			if (type == typeof(TextAsset))
			{
				string file = FindFile(path);
				if (file == null) return null;
				o = new TextAsset { name = name, text = File.ReadAllText(file, Encoding.UTF8) };
			}
			else if (type == typeof(GameObject))
			{
				GameObject prefab = new GameObject(name);
				Engine.roots.Remove(prefab);
				prefab.placeholder = true;
				o = prefab;
			}
			else
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
			}
			loaded[key] = o;
			return o;
		}

		/// <summary>The assets of a folder: one blank asset for each file in it. For a component type, the
		/// component of each prefab in the folder or below that holds one (prefabs are not files here:
		/// those loaded so far).</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			if (typeof(Component).IsAssignableFrom(typeof(T)))
				return loaded.Where(p => p.Key.StartsWith("GameObject:" + (path.Length == 0 ? "" : path.TrimEnd('/') + "/")))
					.Select(p => ((GameObject)p.Value).components.OfType<T>().FirstOrDefault()).Where(x => x != null).ToArray();
			string dir = Path.Combine(Folder, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta"))
				.Select(f => (T)Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T))).Where(x => x != null).ToArray();
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Engine.AllComponents().OfType<T>().ToArray();
		}
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>
		/// No input reaches the stub: touches stay empty and key and mouse presses always read
		/// false, whatever happens on a real device.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
	}
}
