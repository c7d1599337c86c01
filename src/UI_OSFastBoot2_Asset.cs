/*
 * Describes the one-shot "UI_OSFastBoot2" clip at volume 0.5623413. ReturnClip builds a new
 * WwiseClipInfo per call, and the other getters return constants and UI_Bus.instance as the bus.
 */
using UnityEngine;

public class UI_OSFastBoot2_Asset {
	public static string clipName = "UI_OSFastBoot2";
	public static float volume = 0.5623413f;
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
