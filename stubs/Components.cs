// Stand-in for the Unity engine (4.x API): the engine's own components and assets. Sound and
// animation keep real timing; rays and spheres meet the colliders of the scene by their extent; the
// rest (renderers, materials, cameras, lights, particles, movies, text meshes) are plain holders of
// the values set on them: nothing is drawn, and a character controller's Move translates, standing
// on the floor while it is grounded. Only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum CollisionFlags { None = 0, Above = 2 }
	public enum FilterMode { Point = 0 }
	public enum RenderTextureFormat { ARGB32 = 0 }

	public sealed class AudioClip : Object
	{
		internal float length;

		// The length is read from a WAV file's header; anything else has none.
		internal AudioClip(byte[] wav)
		{
			if (wav.Length < 44 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF") return;
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
				if (Encoding.ASCII.GetString(wav, i, 4) == "data" && byteRate > 0)
					length = (float)BitConverter.ToInt32(wav, i + 4) / byteRate;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; }

		static AudioListener() { volume = 1f; }
	}

	public class AudioSource : Behaviour
	{
		float vol = 1f;
		float pit = 1f;
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float time { get; set; }
		public float maxDistance { get; set; }
		public float minDistance { get; set; }
		public float spread { get; set; }
		public bool playOnAwake { get; set; }
		public bool bypassReverbZones { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }

		// Kept within the engine's bounds.
		public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0f, 1f); } }
		public float pitch { get { return pit; } set { pit = Mathf.Clamp(value, -3f, 3f); } }

		public bool isPlaying { get { return playing; } }

		// Nothing plays without a clip.
		public void Play()
		{
			time = 0f;
			playing = clip != null;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		// Sound runs on real time, at its pitch.
		internal override void EngineUpdate(float deltaTime)
		{
			if (!playing) return;
			time += Host.frameTime * Math.Abs(pit);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}

	public sealed class AnimationClip : Object
	{
		internal float length;
		internal bool loop;

		internal AnimationClip(float length, bool loop)
		{
			this.length = length;
			this.loop = loop;
		}
	}

	public sealed class AnimationState
	{
		internal string name;
		internal AnimationClip clip;
		internal float time;
		float speedValue = 1f;

		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public bool enabled { get; set; }
		public float weight { get; set; }
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float speed { set { speedValue = value; } }

		public float normalizedTime
		{
			get { return clip.length > 0f ? time / clip.length : 1f; }
			set { time = value * clip.length; }
		}

		public void AddMixingTransform(Transform mix) { }

		internal void Advance(float deltaTime)
		{
			time += deltaTime * speedValue;
			if (clip.loop || time < clip.length && time >= 0f) return;
			enabled = false;
			time = 0f;
		}
	}

	// A state plays for its clip's length, then stops unless the clip loops.
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		public Animation() { playAutomatically = true; }

		public bool playAutomatically { get; set; }

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState(newName, clip));
		}

		// A copy made by Instantiate gets states of its own, for the same clips.
		internal void CopyStates(Animation source) { states = source.states.ConvertAll(s => new AnimationState(s.name, s.clip)); }

		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) s.enabled = false;
			state.enabled = true;
			state.weight = 1f;
			state.time = 0f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in states) s.enabled = false;
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) s.enabled = false;
		}

		internal override void EngineUpdate(float deltaTime)
		{
			foreach (AnimationState s in states)
				if (s.enabled) s.Advance(deltaTime);
		}
	}

	public class Camera : Behaviour
	{
		// Screen pixels per world unit: ten units fill the height, as an orthographic view would.
		static float Scale { get { return Screen.height / 10f; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Rect rect { get; set; }
		public RenderTexture targetTexture { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * Scale + Screen.width / 2f, (p.y - c.y) * Scale + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) / Scale + c.x, (p.y - Screen.height / 2f) / Scale + c.y, p.z + c.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; }
		public float range { get; set; }
	}

	public class Renderer : Component
	{
		Material shared;

		public Renderer() { enabled = true; }

		public bool enabled { get; set; }

		// Nothing is drawn: an enabled renderer counts as in view.
		public bool isVisible { get { return enabled; } }

		public Material material
		{
			get { return shared ?? (shared = new Material((Shader)null)); }
			set { shared = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
		public void SetWidth(float start, float end) { }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; }
		public float startRotation { set { } }
	}

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; private set; }
		public Texture mainTexture { get; set; }
		public int renderQueue { set { } }

		public Color GetColor(string name) { object v; return properties.TryGetValue(name, out v) ? (Color)v : new Color(0f, 0f, 0f, 0f); }
		public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetColor(string name, Color color) { properties[name] = color; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetTexture(string name, Texture texture) { properties[name] = texture; }
		public void SetVector(string name, Vector4 vector) { properties[name] = vector; }
	}

	public class Texture : Object
	{
		internal int w;
		internal int h;

		public int width { get { return w; } }
		public int height { get { return h; } }
		public FilterMode filterMode { set { } }
	}

	public class Texture2D : Texture
	{
		// The size is read from a PNG file's header.
		internal Texture2D(byte[] png)
		{
			if (png.Length < 24) return;
			w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			w = width;
			h = height;
		}

		public static RenderTexture active { get; set; }
		public RenderTextureFormat format { set { } }
	}

	public class MovieTexture : Texture
	{
		public void Play() { }
		public void Stop() { }
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public abstract class Collider : Component
	{
		public Collider() { enabled = true; }

		public bool enabled { get; set; }
		public bool isTrigger { set { } }

		// Its extent in the world: how far along a ray (of unit direction) it is met, infinity when
		// missed or when the ray starts inside it, as in the engine; and how far a point is from it.
		internal abstract float Cast(Vector3 origin, Vector3 direction);
		internal abstract float DistanceFrom(Vector3 point);
	}

	public class BoxCollider : Collider
	{
		Vector3 extent = Vector3.one;

		public Vector3 size { set { extent = value; } }

		// In the box's own space, where it is centred and square to the axes.
		internal override float Cast(Vector3 origin, Vector3 direction)
		{
			Vector3 o = transform.InverseTransformPoint(origin);
			Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Slab(o.x, d.x, extent.x, ref near, ref far);
			Slab(o.y, d.y, extent.y, ref near, ref far);
			Slab(o.z, d.z, extent.z, ref near, ref far);
			return near >= 0f && near <= far ? near : float.PositiveInfinity;
		}

		static void Slab(float o, float d, float size, ref float near, ref float far)
		{
			float a = (-size / 2f - o) / d, b = (size / 2f - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
		}

		internal override float DistanceFrom(Vector3 point)
		{
			Vector3 p = transform.InverseTransformPoint(point);
			Vector3 h = extent * 0.5f;
			Vector3 nearest = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
			return Vector3.Distance(point, transform.TransformPoint(nearest));
		}
	}

	public class CharacterController : Collider
	{
		// The engine's default radius; the scripts set none.
		const float radius = 0.5f;
		Vector3 lastMove;
		Vector3 centre = Vector3.zero;
		float capsuleHeight = 2f;

		// What the controller stands on is set by the host; there is no physics to find it.
		public bool isGrounded { get; set; }
		public CollisionFlags collisionFlags { get { return CollisionFlags.None; } }
		public Vector3 velocity { get { return Time.deltaTime > 0f ? lastMove * (1f / Time.deltaTime) : Vector3.zero; } }
		public Vector3 center { set { centre = value; } }
		public float height { set { capsuleHeight = value; } }

		// A grounded controller stands on the floor: the downward part of the motion is dropped.
		public CollisionFlags Move(Vector3 motion)
		{
			if (isGrounded && motion.y < 0f) motion.y = 0f;
			lastMove = motion;
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}

		// The capsule in the world, scaled as the engine does: the ends of its axis and its radius.
		void Capsule(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			Vector3 half = transform.TransformDirection(Vector3.up) * Math.Max(0f, capsuleHeight * Math.Abs(s.y) / 2f - r);
			Vector3 c = transform.TransformPoint(centre);
			a = c - half;
			b = c + half;
		}

		internal override float DistanceFrom(Vector3 point)
		{
			Vector3 a, b;
			float r;
			Capsule(out a, out b, out r);
			return DistanceFrom(point, a, b, r);
		}

		// From a point to the capsule about the axis from a to b, of radius r.
		static float DistanceFrom(Vector3 point, Vector3 a, Vector3 b, float r)
		{
			float ab = Vector3.Dot(b - a, b - a);
			float t = ab > 0f ? Mathf.Clamp(Vector3.Dot(point - a, b - a) / ab, 0f, 1f) : 0f;
			return Math.Max(0f, Vector3.Distance(point, a + (b - a) * t) - r);
		}

		// The nearest of the two end spheres and the side, where the side is met between the ends.
		internal override float Cast(Vector3 origin, Vector3 direction)
		{
			Vector3 a, b;
			float r;
			Capsule(out a, out b, out r);
			if (DistanceFrom(origin, a, b, r) == 0f) return float.PositiveInfinity;
			float t = Math.Min(Entry(origin - a, direction, r), Entry(origin - b, direction, r));
			Vector3 axis = Vector3.Normalize(b - a);
			float side = Entry(origin - a - axis * Vector3.Dot(origin - a, axis), direction - axis * Vector3.Dot(direction, axis), r);
			float along = Vector3.Dot(origin + direction * side - a, axis);
			return along >= 0f && along <= Vector3.Distance(a, b) ? Math.Min(t, side) : t;
		}

		// How far along d a ray from o, outside the sphere of radius r about zero, meets it.
		static float Entry(Vector3 o, Vector3 d, float r)
		{
			float a = Vector3.Dot(d, d), b = Vector3.Dot(o, d), disc = b * b - a * (Vector3.Dot(o, o) - r * r);
			float t = a > 0f && disc >= 0f ? (-b - Mathf.Sqrt(disc)) / a : -1f;
			return t >= 0f ? t : float.PositiveInfinity;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { set { } }
		public bool useGravity { set { } }
		public void AddForce(Vector3 force) { }
	}

	public struct Ray { }

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal float distance;

		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get { return hitPoint; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
	}

	// The hit that a Move onto a collider gives; the host hands it (Host.ControllerHit).
	public class ControllerColliderHit
	{
		internal Collider collider;
		internal Vector3 hitNormal;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 normal { get { return hitNormal; } }
	}

	// Rays and spheres meet the enabled colliders on active objects, by their extent.
	public static class Physics
	{
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled && c.DistanceFrom(position) <= radius);
		}

		// Without a mask, every layer but the engine's Ignore Raycast (2), with no end.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(origin, direction, out hit, float.PositiveInfinity, ~(1 << 2));
		}

		// The nearest collider met within the distance, on a layer in the mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			hit.distance = distance;
			direction = Vector3.Normalize(direction);
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				float d = c.Cast(origin, direction);
				if (d >= hit.distance) continue;
				hit.hitCollider = c;
				hit.hitPoint = origin + direction * d;
				hit.distance = d;
			}
			return hit.hitCollider != null;
		}
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}
}
