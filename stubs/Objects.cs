// Stand-in for the Unity engine (4.x API): objects, game objects, components, behaviours and
// transforms, with the engine's fake null, end-of-frame Destroy, messages sent by name and
// coroutines. Only the members that the game's scripts call, and what the host needs to build a
// scene (a name and a tag to set).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && !ReferenceEquals(c.owner, null) ? c.owner.name : objectName;
			}
			// On a component this stores the name on the component itself, and the getter above
			// never reads it there because it returns the owner's name; Unity renames the game
			// object instead.
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// A destroyed object equals null and tests false, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Collections find an object by reference; only null matches a destroyed one besides itself.
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !Host.pendingDestroy.Contains(obj)) Host.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			// An array of the type asked for, as the engine's, so that `as AudioSource[]` holds.
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Host.Clone(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map) Host.RemapFields(pair.Key, pair.Value, map);
			Host.AwakeHierarchy(clone);
			return map[original];
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool inScene;
		internal bool keep;

		/// <summary>
		/// Any string is accepted here, whereas Unity reports an error for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; }
		/// <summary>
		/// Any integer is accepted here, whereas Unity only allows layers 0 to 31 and reports an
		/// error otherwise.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			tag = "Untagged";
			Transform t = new Transform();
			t.owner = this;
			components.Add(t);
			if (inScene) Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return activeSelf && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (inScene && was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// An unknown name logs an error and gives null, as in the engine.
		public Component AddComponent(string className)
		{
			Type type = Host.FindComponentType(className);
			if (type == null)
			{
				Debug.LogError("Can't add component because class '" + className + "' doesn't exist!");
				return null;
			}
			return AddComponent(type);
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.type != null && GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Host.Collect(this, found);
			return found.Count > 0 ? found[0] : null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Host.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			bool received = false;
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			Host.Collect(this, all);
			foreach (MonoBehaviour m in all) received |= Host.Call(m, methodName, null);
			if (!received) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws. Objects
		/// made with the internal constructor and inScene false are not in Host.objects, so this
		/// search skips them.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }

		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }
		public Camera camera { get { return owner.GetComponent<Camera>(); } }
		public Collider collider { get { return owner.GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return owner.GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		// Inactive children left out, as the engine's default.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Host.Collect(owner, found);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		// The engine's own components advance here once a frame (sound, animation).
		internal virtual void EngineUpdate(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken && !destroyed && owner.activeInHierarchy)
					Host.Call(m, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal float resumeAt;
		internal int steppedInFrame = -1;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public MonoBehaviour() { }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Host.FindMethod(GetType(), methodName);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, new object[method.GetParameters().Length]), methodName);
		}

		// As in the engine, stops only the coroutines started by this name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines)
				if (c.owner == this && c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.coroutines)
				if (c.owner == this) c.done = true;
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The world position and rotation stay, as in the engine.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				// Only position and rotation are put back; localScale is left as it was, so the
				// world scale changes under a scaled parent, whereas Unity keeps the world scale
				// as well.
				position = p;
				rotation = r;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { set { localScl = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : parentTransform.rotation.inverse * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = rotation.inverse * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0f ? 0f : local.x / s.x, s.y == 0f ? 0f : local.y / s.y, s.z == 0f ? 0f : local.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return rotation.inverse * d; }

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}
}
