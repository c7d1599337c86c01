/*
 * Third scramble one-shot variant, "UI_OSScrambleRuleOneShot_03". ReturnClip returns a new
 * non-looping WwiseClipInfo at volume 1, and its bus getter returns Master_Audio_Bus_Bus.instance,
 * not UI_Bus.
 */
using UnityEngine;

public class UI_OSScrambleRuleOneShot_03_Asset {
	public static string clipName = "UI_OSScrambleRuleOneShot_03";
	public static float volume = 1f;
	public static bool loop;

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
		return Master_Audio_Bus_Bus.instance;
	}
}
