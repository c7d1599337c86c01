/*
 * Describes the non-looping "UI_OSFBootSequence2" clip at volume 0.5011872. ReturnClip copies the
 * static fields into a new WwiseClipInfo, and the remaining getters return constants and
 * UI_Bus.instance.
 */
using UnityEngine;

public class UI_OSFBootSequence2_Asset {
	public static string clipName = "UI_OSFBootSequence2";
	public static float volume = 0.5011872f;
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
		return UI_Bus.instance;
	}
}
