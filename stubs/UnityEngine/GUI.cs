// Stand-in for Unity's immediate-mode GUI (not Unity itself): nothing is drawn. The engine calls
// OnGUI each frame; the labels and buttons of the last repaint pass are kept for the host example
// to print, and a button the host presses returns true once, in an input pass before the repaint.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			normal.background = other.normal.background;
			normal.textColor = other.normal.textColor;
			alignment = other.alignment;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		/// <summary>What the last repaint pass drew: "label: text" or "button: text", by draw order.</summary>
		internal static readonly List<string> drawn = new List<string>();
		static bool repaint;
		static string pressLabel;
		static int pressSkip;
		internal static bool pressed;

		/// <summary>Asks the next input pass to press the button with this label (the nth one drawn, from 0).</summary>
		internal static void Press(string label, int nth)
		{
			pressLabel = label;
			pressSkip = nth;
			pressed = false;
		}

		internal static bool PressPending { get { return pressLabel != null; } }

		internal static void BeginPass(bool isRepaint)
		{
			repaint = isRepaint;
			if (repaint) drawn.Clear();
		}

		internal static void EndPass() { pressLabel = null; }

		internal static void Draw(string kind, string text, GUIStyle style)
		{
			if (!repaint) return;
			string line = kind + ": " + text.Replace("\n", " / ");
			if (style != null && style.normal.textColor != default(Color)) line += " (" + style.normal.textColor + ")";
			drawn.Add(line);
		}

		internal static bool Pressed(string text)
		{
			if (repaint || pressLabel == null || text.Trim() != pressLabel) return false;
			if (pressSkip-- > 0) return false;
			pressLabel = null;
			pressed = true;
			return true;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }

		public static void Label(string text, params GUILayoutOption[] options) { Label(text, (GUIStyle)null, options); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Draw("label", text, style); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, (GUIStyle)null, options); }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Draw("button", text, style);
			return GUI.Pressed(text);
		}
	}
}
