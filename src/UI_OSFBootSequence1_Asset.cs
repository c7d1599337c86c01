/*
 * Describes the one-shot "UI_OSFBootSequence1" clip at volume 0.5011872. Each ReturnClip call
 * produces a new WwiseClipInfo, and the getters supply an empty state group, fixed fade and
 * attenuation, and UI_Bus.
 */
using UnityEngine;

public class UI_OSFBootSequence1_Asset {
	public static string clipName = "UI_OSFBootSequence1";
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
