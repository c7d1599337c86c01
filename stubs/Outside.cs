// Stand-ins for the outside code that the scripts call besides the engine: the Steam bridge, and the
// image effects (a renderer is not rebuilt: each effect holds the values that the scripts set).
using UnityEngine;

// The Steam bridge: SteamInterface is null, as when Steam is not running, unless a test's own call
// sets it.
public class Steamworks : MonoBehaviour
{
	public static Steamworks.Interface SteamInterface;

	public class Interface
	{
		public Steamworks.StatsInterface Stats = new Steamworks.StatsInterface();
		public Steamworks.AppsInterface Apps = new Steamworks.AppsInterface();
	}

	public class StatsInterface
	{
		public readonly System.Collections.Generic.List<string> achieved = new System.Collections.Generic.List<string>();
		public int stores;

		public bool SetAchievement(string name)
		{
			if (!achieved.Contains(name)) achieved.Add(name);
			return true;
		}

		public bool StoreStats()
		{
			stores++;
			return true;
		}
	}

	public class AppsInterface
	{
		public string language = "english";

		public string GetCurrentGameLanguage() { return language; }
	}
}

// Image effects: the base checks nothing on this machine and always reports support.
public class PostEffectsBase : MonoBehaviour
{
	public bool isSupported = true;

	public virtual bool CheckResources() { return isSupported; }
	public bool CheckSupport(bool needDepth) { return isSupported; }
	public Material CheckShaderAndCreateMaterial(Shader s, Material m) { return m != null && m.shader == s ? m : new Material(s); }
	public void ReportAutoDisable() { }
}

public class FastBloom : MonoBehaviour
{
	public float threshhold;
}

public class GlowEffect : MonoBehaviour
{
	public Color glowTint;
}

public class CC_FastVignette : MonoBehaviour
{
	public float brightness;
}

public class CC_BrightnessContrastGamma : MonoBehaviour
{
	public float brightness;
}
