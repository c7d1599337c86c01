// Stand-in for the Unity engine (4.x API): the immediate-mode GUI. Nothing is drawn: each piece of
// text is recorded in Host.guiText for the frame, so the host can show it and a test can read it. No
// mouse clicks, so buttons are never pressed. Only the members that the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { Repaint = 7 }

	public sealed class Event
	{
		// Set while OnGUI runs.
		public static Event current { get; internal set; }

		public EventType type { get { return EventType.Repaint; } }
	}

	public sealed class GUIStyle
	{
		public string name = "";
		public int fontSize;

		// A style named by a string is looked up in the current skin.
		public static implicit operator GUIStyle(string str)
		{
			if (GUI.skin != null && GUI.skin.customStyles != null)
				foreach (GUIStyle s in GUI.skin.customStyles)
					if (s.name == str) return s;
			GUIStyle style = new GUIStyle();
			style.name = str;
			return style;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; }
		public static Color color { get; set; }
		public static int depth { get; set; }

		internal static void Record(string text)
		{
			if (!string.IsNullOrEmpty(text)) Host.guiText.Add(text);
		}

		public static void Label(Rect position, string text) { Record(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text, GUIStyle style) { Record(text); }

		public static bool Button(Rect position, string text)
		{
			Record(text);
			return false;
		}

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Record(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			return false;
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text, options); }

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			return value;
		}
	}
}
