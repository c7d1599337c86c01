// Stand-in for the Unity engine (4.x API): the engine's loop, and the one entry by which the host (the
// example, a test) builds a scene, presses keys, moves the mouse, steps frames and reads what the GUI
// drew. Scenes are built by the host's own code (the engine would read them from scene files); a level
// change asked for by a script goes to that builder at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// The simulated frame: 50 frames a second of game time.
		public const float frameTime = 0.02f;

		// Builds the named scene's objects; set by the host.
		public static Action<string> sceneBuilder;
		// The scenes in build order, for LoadLevel(index) and OnLevelWasLoaded.
		public static string[] levels = new string[0];
		// Folders that Resources.Load reads, searched in order.
		public static List<string> resourceFolders = new List<string>();
		// The text that the GUI drew in the last frame, in drawing order.
		public static readonly List<string> guiText = new List<string>();
		// Exceptions that scripts threw; the engine logs them and runs on.
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static bool quitRequested;
		internal static int frameCount;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		static int building;
		static float fixedTimeLeft;
		static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static Host()
		{
			string dir = AppContext.BaseDirectory;
			while (dir != null && !Directory.Exists(Path.Combine(dir, "Resources"))) dir = Path.GetDirectoryName(dir);
			if (dir != null) resourceFolders.Add(Path.Combine(dir, "Resources"));
		}

		/// <summary>Builds objects as a scene would hold them: Awake runs once all are made.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) FlushAwake();
		}

		/// <summary>Loads a scene now, by name, as the engine does at the end of a frame.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevel = name;
			Time.levelLoadTime = Time.time;
			Build(() => { if (sceneBuilder != null) sceneBuilder(name); });
			int index = Array.IndexOf(levels, name);
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) Send(go, "OnLevelWasLoaded", index);
		}

		/// <summary>Presses a key for the next frame.</summary>
		public static void Press(KeyCode key) { Input.toTap.Add(key); }

		/// <summary>Holds a key down until it is released.</summary>
		public static void Hold(KeyCode key, bool down)
		{
			if (down) Input.toHold.Add(key);
			else Input.released.Add(key);
		}

		/// <summary>Moves the mouse to a point on the screen, in pixels from the bottom left.</summary>
		public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

		/// <summary>A clip for an Animation, as the scene's assets would give it.</summary>
		public static AnimationClip Clip(float length, bool loop) { return new AnimationClip(length, loop); }

		/// <summary>Hands a character controller the hit that a Move onto the collider gives.</summary>
		public static void ControllerHit(CharacterController controller, Collider collider, Vector3 normal)
		{
			Send(controller.gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = collider, hitNormal = normal });
		}

		/// <summary>Steps frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / frameTime); i++) Frame();
		}

		/// <summary>Clears every object, coroutine, key and the clock: a fresh start for a test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			pendingAwake.Clear();
			pendingLevel = null;
			pendingOperation = null;
			Resources.Unload();
			AudioListener.volume = 1f;
			GUI.skin = null;
			guiText.Clear();
			exceptions.Clear();
			quitRequested = false;
			frameCount = 0;
			fixedTimeLeft = 0f;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.loadedLevel = "";
			Random.Seed(0);
			PlayerPrefs.Reload();
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, Destroy, OnGUI, level change.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.Advance(frameTime);
			Input.BeginFrame();
			foreach (MonoBehaviour m in Behaviours())
				if (!m.started && m.awoken)
				{
					m.started = true;
					Call(m, "Start", null);
				}
			fixedTimeLeft += Time.deltaTime;
			while (fixedTimeLeft >= frameTime)
			{
				fixedTimeLeft -= frameTime;
				SendToStarted("FixedUpdate");
			}
			SendToStarted("Update");
			StepCoroutines();
			foreach (Component c in Object.FindObjectsOfType<Component>())
				if (!(c is Behaviour) || ((Behaviour)c).enabled) c.EngineUpdate(Time.deltaTime);
			SendToStarted("LateUpdate");
			FlushDestroy();
			guiText.Clear();
			Event.current = new Event();
			SendToStarted("OnGUI");
			Event.current = null;
			FlushDestroy();
			if (pendingOperation != null && pendingOperation.allowActivation)
			{
				pendingLevel = pendingOperation.level;
				pendingOperation.done = true;
				pendingOperation = null;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return Array.FindAll(Object.FindObjectsOfType<MonoBehaviour>(), m => m.enabled);
		}

		// The messages of a frame reach a behaviour only once its Start has run, as in the engine.
		static void SendToStarted(string methodName)
		{
			foreach (MonoBehaviour m in Behaviours())
				if (m.started) Call(m, methodName, null);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || !c.owner.inScene) return;
			pendingAwake.Add(m);
			if (building == 0) FlushAwake();
		}

		static void FlushAwake()
		{
			while (pendingAwake.Count > 0)
			{
				MonoBehaviour m = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				if (m.destroyed || m.awoken || !m.owner.activeInHierarchy) continue;
				m.awoken = true;
				Call(m, "Awake", null);
				if (m.enabled && !m.destroyed && m.owner.activeInHierarchy) Call(m, "OnEnable", null);
			}
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			Collect(go, all);
			pendingAwake.AddRange(all);
			if (building == 0) FlushAwake();
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			// Switched off, the object's behaviours are found as they were.
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			go.activeSelf = true;
			Collect(go, all);
			go.activeSelf = nowActive;
			if (nowActive)
			{
				foreach (MonoBehaviour m in all)
				{
					if (!m.awoken) pendingAwake.Add(m);
					else if (m.enabled) Call(m, "OnEnable", null);
				}
				if (building == 0) FlushAwake();
			}
			else
			{
				foreach (MonoBehaviour m in all)
				{
					if (m.awoken && m.enabled) Call(m, "OnDisable", null);
					foreach (Coroutine c in coroutines) if (c.owner == m) c.done = true;
				}
			}
		}

		// Components of type T on go and its active children.
		internal static void Collect<T>(GameObject go, List<T> found) where T : class
		{
			if (go.destroyed || !go.activeSelf) return;
			foreach (Component c in go.components)
				if (!c.destroyed && c is T) found.Add(c as T);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, found);
		}

		static void FlushDestroy()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) Dispose(c, active);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			// An asset (a material, a texture) is only marked.
			Component comp = obj as Component;
			if (ReferenceEquals(comp, null))
			{
				obj.destroyed = true;
				return;
			}
			if (comp is Transform) return;
			Dispose(comp, comp.owner.activeInHierarchy);
			comp.owner.components.Remove(comp);
		}

		static void Dispose(Component c, bool active)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && m.awoken && active)
			{
				if (m.enabled) Call(m, "OnDisable", null);
				Call(m, "OnDestroy", null);
			}
			c.destroyed = true;
			foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, true);
			map[source] = go;
			map[source.transform] = go.transform;
			go.activeSelf = source.activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			go.transform.localPos = source.transform.localPos;
			go.transform.localRot = source.transform.localRot;
			go.transform.localScl = source.transform.localScl;
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				if (c is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		// Copies the fields of a cloned component, pointing references inside the clone at their copies.
		internal static void RemapFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			if (source is GameObject || source is Transform) return;
			for (Type t = source.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
			// The copy's animation states are its own.
			Animation anim = copy as Animation;
			if (anim != null) anim.CopyStates((Animation)source);
		}

		// An array is copied, element by element, as the engine copies a serialized one.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array == null) return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}

		internal static Type FindComponentType(string name)
		{
			// Built once, by the first call: the engine's and the game's assemblies are loaded by then.
			if (componentTypes.Count == 0)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) componentTypes[t.Name] = t;
				}
			Type type;
			componentTypes.TryGetValue(name, out type);
			return type;
		}

		// Messages are found by name on the class and its bases, private ones included, as the engine does.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && (found == null || mi.GetParameters().Length > found.GetParameters().Length))
						found = mi;
			}
			methods[key] = found;
			return found;
		}

		internal static bool Send(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.destroyed) received |= Call(m, methodName, value);
			}
			return received;
		}

		// Calls a message; one that returns IEnumerator runs as a coroutine. An exception is logged and
		// the frame runs on, as in the engine.
		internal static bool Call(MonoBehaviour m, string methodName, object value)
		{
			MethodInfo method = FindMethod(m.GetType(), methodName);
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			// A null reaches a value-type parameter as its zero.
			if (args.Length == 1) args[0] = value;
			try
			{
				// The engine passes the value as it is: an int does not widen to a float parameter.
				if (value != null && args.Length == 1 && !parameters[0].ParameterType.IsInstanceOfType(value))
					throw new ArgumentException(value.GetType() + " for " + methodName + "(" + parameters[0].ParameterType + ")");
				object result = method.Invoke(m, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(m, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				// A value of the wrong type for the message's parameter.
				Report(e);
			}
			return true;
		}

		static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = methodName;
			if (routine == null || owner.destroyed || !owner.owner.activeInHierarchy)
			{
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.steppedInFrame = frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e);
				return;
			}
			c.waitingFor = c.routine.Current;
			WaitForSeconds wait = c.waitingFor as WaitForSeconds;
			if (wait != null) c.resumeAt = Time.time + wait.seconds;
		}

		static void StepCoroutines()
		{
			// Later passes resume only those whose inner coroutine ended in this frame.
			for (bool first = true, progress = true; progress; first = false)
			{
				progress = false;
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.done || c.steppedInFrame == frameCount) continue;
					if (c.owner.destroyed)
					{
						c.done = true;
						continue;
					}
					object w = c.waitingFor;
					if (!first && !(w is Coroutine)) continue;
					if (w is WaitForSeconds && Time.time < c.resumeAt) continue;
					if (w is Coroutine && !((Coroutine)w).done) continue;
					if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
					Step(c);
					progress = true;
				}
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
