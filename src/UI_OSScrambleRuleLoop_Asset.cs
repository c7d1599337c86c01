/*
 * Describes the looping "UI_OSScrambleRuleLoop" clip at volume 1. ReturnClip wraps the static
 * fields in a new WwiseClipInfo, and the getters give fade-in 2, attenuation 500, an empty state
 * group and UI_Bus.
 */
using UnityEngine;

public class UI_OSScrambleRuleLoop_Asset {
	public static string clipName = "UI_OSScrambleRuleLoop";
	public static float volume = 1f;
	public static bool loop = true;

	public static WwiseClipInfo ReturnClip() {
		return new WwiseClipInfo(clipName, volume, 1f, loop, string.Empty);
	}

	public static string ReturnStateGroupName() {
		return string.Empty;
	}

	public static float ReturnFadeInTime() {
		return 2f;
	}

	public static float ReturnAttenuation() {
		return 500f;
	}

	public static AudioBus ReturnBusInstance() {
		return UI_Bus.instance;
	}
}
