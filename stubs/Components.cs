// Stand-in for the Unity engine (4.x API): the engine's own components and assets. Sound and
// animation keep real timing; the rest (physics, renderers, materials, cameras, lights, particles,
// movies, text meshes) are plain holders of the values set on them: nothing is drawn, raycasts hit
// nothing and a character controller's Move translates. Only the members that the scripts call.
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
			foreach (AnimationState s in states.ToArray())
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

	public class Collider : Component
	{
		public Collider() { enabled = true; }

		public bool enabled { get; set; }
		public bool isTrigger { set { } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { set { } }
	}

	public class CharacterController : Collider
	{
		Vector3 lastMove;

		// What the controller stands on is set by the host; there is no physics to find it.
		public bool isGrounded { get; set; }
		public CollisionFlags collisionFlags { get { return CollisionFlags.None; } }
		public Vector3 velocity { get { return Time.deltaTime > 0f ? lastMove * (1f / Time.deltaTime) : Vector3.zero; } }
		public Vector3 center { set { } }
		public float height { set { } }

		public CollisionFlags Move(Vector3 motion)
		{
			lastMove = motion;
			transform.position = transform.position + motion;
			return CollisionFlags.None;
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
		public Collider collider { get { return null; } }
		public Vector3 point { get { return Vector3.zero; } }
		public Transform transform { get { return null; } }
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject { get { return null; } }
		public Vector3 normal { get { return Vector3.up; } }
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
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
