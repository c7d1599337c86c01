// Stand-in for the Unity engine (4.x API): the clock, input, screen, application, resources, player
// preferences and the log. Only the members that the game's scripts call; the host feeds the input
// and the clock (see Host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float now;
		static float delta;
		static float real;
		static float scale = 1f;
		internal static float levelLoadTime;

		public static float time { get { return now; } }
		public static float deltaTime { get { return delta; } }
		public static float realtimeSinceStartup { get { return real; } }
		public static float timeSinceLevelLoad { get { return now - levelLoadTime; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float step)
		{
			real += step;
			delta = step * scale;
			now += delta;
		}

		internal static void Reset()
		{
			now = delta = real = levelLoadTime = 0f;
			scale = 1f;
		}
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> toTap = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> toHold = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldOn = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		// A key tapped by the host is down for one frame and up in the next; a held one stays down
		// until it is released.
		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (KeyCode k in tapped)
				if (!heldOn.Contains(k) && held.Remove(k)) up.Add(k);
			tapped.Clear();
			foreach (KeyCode k in released)
			{
				heldOn.Remove(k);
				if (held.Remove(k)) up.Add(k);
			}
			foreach (KeyCode k in toHold)
			{
				heldOn.Add(k);
				if (held.Add(k)) down.Add(k);
			}
			foreach (KeyCode k in toTap)
			{
				if (held.Add(k)) down.Add(k);
				tapped.Add(k);
			}
			toTap.Clear();
			toHold.Clear();
			released.Clear();
		}

		internal static void Reset()
		{
			toTap.Clear();
			toHold.Clear();
			released.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			tapped.Clear();
			heldOn.Clear();
			mousePosition = Vector3.zero;
		}

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// The engine's default axes move with the keys: Horizontal on the left and right arrows and A/D,
		// Vertical on the down and up arrows and S/W, -1, 0 or 1 while a key is held. No stick is moved:
		// every other axis rests at 0.
		public static float GetAxis(string axisName)
		{
			// Unlike the engine, whose default axes ease toward the target by their sensitivity
			// and gravity, this stub gives the full value in the same frame that a key is held and
			// drops it at once on release.
			if (axisName == "Horizontal") return Axis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
			if (axisName == "Vertical") return Axis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
			return 0f;
		}

		static float Axis(KeyCode negative, KeyCode altNegative, KeyCode positive, KeyCode altPositive)
		{
			return (GetKey(positive) || GetKey(altPositive) ? 1f : 0f) - (GetKey(negative) || GetKey(altNegative) ? 1f : 0f);
		}

		// The engine's key names that the scripts use: a letter ("a", "d") and "space".
		static KeyCode KeyFromName(string name)
		{
			if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return (KeyCode)name[0];
			if (name == "space") return KeyCode.Space;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}

	public struct Resolution
	{
		internal int w;
		internal int h;

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public static class Screen
	{
		static int w;
		static int h;
		static bool full;

		static Screen() { Reset(); }

		internal static void Reset()
		{
			// The window is always reported as 1280 by 720 full screen in this stub. The engine
			// reports the size of the actual window.
			w = 1280;
			h = 720;
			full = true;
		}

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen { get { return full; } set { full = value; } }
		/// <summary>
		/// The value is only stored here. In the engine, setting it to false hides the system
		/// cursor.
		/// </summary>
		public static bool showCursor { get; set; }

		public static Resolution[] resolutions
		{
			get
			{
				// The list is fixed in this stub. The engine returns the modes that the display
				// supports.
				int[] sizes = { 800, 600, 1024, 768, 1280, 720, 1366, 768, 1600, 900, 1920, 1080 };
				Resolution[] list = new Resolution[sizes.Length / 2];
				for (int i = 0; i < list.Length; i++)
				{
					list[i].w = sizes[i * 2];
					list[i].h = sizes[i * 2 + 1];
				}
				return list;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
			full = fullscreen;
		}
	}

	public sealed class AsyncOperation
	{
		internal string level;
		internal bool done;
		internal bool allowActivation = true;

		internal bool isDone { get { return done; } }

		// The scene is read at once; it waits at 0.9 until activation is allowed, as in the engine.
		public float progress { get { return done ? 1f : 0.9f; } }
		public bool allowSceneActivation { set { allowActivation = value; } }
	}

	public static class Application
	{
		internal static string loadedLevel = "";

		public static string loadedLevelName { get { return loadedLevel; } }
		/// <summary>
		/// This is always WindowsPlayer in this stub, wherever the host runs. The engine reports
		/// the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		// The change takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { Host.pendingLevel = Host.levels[index]; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.level = name;
			Host.pendingOperation = op;
			return op;
		}

		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// Reads a file of Resources/ by its path without extension; nothing there gives null.
		public static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found)) return found;
			foreach (string folder in Host.resourceFolders)
			{
				string dir = Path.GetDirectoryName(Path.Combine(folder, path));
				if (!Directory.Exists(dir)) continue;
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
					found = Read(file);
					if (found == null) continue;
					found.name = Path.GetFileName(path);
					loaded[path] = found;
					return found;
				}
			}
			loaded[path] = null;
			return null;
		}

		// A fresh start reads the folders again.
		internal static void Unload() { loaded.Clear(); }

		static Object Read(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt":
				case ".xml":
				case ".bytes":
					return new TextAsset(File.ReadAllText(file));
				case ".png":
					return new Texture2D(File.ReadAllBytes(file));
				case ".wav":
					return new AudioClip(File.ReadAllBytes(file));
				case ".prefab":
					return new GameObject(Path.GetFileNameWithoutExtension(file), false);
			}
			return null;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		// Kept in PlayerPrefs.txt, in the folder that PLAYER_PREFS_DIR names (the working folder
		// without it): one "key<TAB>value" line each, tabs, newlines and backslashes escaped.
		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYER_PREFS_DIR");
				return Path.Combine(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir, "PlayerPrefs.txt");
			}
		}

		internal static void Reload() { values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		// A null string is kept as an empty one, as the engine does.
		static void Set(string key, string value)
		{
			Values[key] = value ?? string.Empty;
			// In this stub, each change is written to the file at once. The engine keeps changes
			// in memory until PlayerPrefs.Save is called or the application quits.
			Write();
		}

		static void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
			File.WriteAllLines(FilePath, lines.ToArray());
		}

		static string Get(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : null;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(Get(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float value;
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Write();
		}
	}

	public static class Debug
	{
		/// <summary>
		/// In this stub, messages go to standard error rather than to the engine's console and log
		/// file.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>
		/// This does nothing in this stub. The engine draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }
	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		A = 97, D = 100, E = 101, F = 102, Q = 113, R = 114, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1 = 324,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
